/*
 * Loads and submits qualification records through one API client used in either query or submit
 * mode. GetInfos returns the entries, the authority name and the code of the type "1" entry, which
 * is shown apart from the others. SubmitInfos compares the edited rows with the originally loaded
 * list and builds a change list: rows with no loaded record get optype "0", edited rows get "1",
 * and loaded records missing from the rows get "2". The type "1" entry is handled last, from the
 * separate yyzzCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract.Share;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 资质管理
    /// </summary>
    public static class QualifiManager
    {
        /// <summary>
        /// 获取资质信息
        /// </summary>
        /// <param name="resultAction"></param>
        public static void GetInfos(Action<bool,string,string,List<Quali>> resultAction)
        {
            var apiClient = new W905QualificationApiClient() { IsQuery=true};
            apiClient.ExecuteAsync((res) =>
            {
                if (res.GotData())
                {
                    //获取营业执照
                    var yyzzCode = res.JData.qualifications.FirstOrDefault(q => q.type == "1")?.code;
                    // The type "1" code is picked out separately (null if no such entry) so the
                    // caller can show it apart; the returned list still includes that entry.
                    resultAction.Invoke(true, yyzzCode, res.JData.authority, res.JData.qualifications.ToList());
                }
                else
                {
                    // On failure every data argument is null, so callers must check the first flag
                    // before using them.
                    resultAction.Invoke(false,null,null,null);
                }
            });
        }

        /// <summary>
        /// 资质信息提交
        /// </summary>
        /// <param name="yyzzCode"></param>
        /// <param name="jianguanName"></param>
        /// <param name="showModels"></param>
        /// <param name="baseData"></param>
        /// <param name="resultAction"></param>
        public static void SubmitInfos(string yyzzCode,string jianguanName,  List<ShowLicenseInfoModel> showModels, List<Quali> baseData,Action<bool,string> resultAction)
        {
            try
            {
                //最终提交给接口的数据
                var changes = new List<Quali>();
                // Rows whose LicenseInfo has type "1" are skipped here, because that entry is
                // handled after the loops from yyzzCode. A row without LicenseInfo is sent with
                // optype "0", its selected type and code. A row with LicenseInfo is sent with
                // optype "1" and its id, but only when DataChanged is set, so unchanged rows add
                // nothing.
                showModels.ForEach((m) =>
                {
                    //大类不做处理，单独处理
                    if(m.LicenseInfo?.type!= "1")
                    {
                        if(m.LicenseInfo==null)
                        {
                            changes.Add(new Quali()
                            {
                                optype = "0",
                                type = m.SelectedLicense.Key,
                                code = m.LicenseCode,
                            });
                        }
                        else
                        {
                            //对初始数据做出了改变
                            if (m.DataChanged)
                            {
                                changes.Add(new Quali()
                                {
                                    optype = "1",
                                    id = m.LicenseInfo.id,
                                    type = m.SelectedLicense.Key,               
                                    code = m.LicenseCode,
                                });
                            }
                        }
                    }                    
                });
                //查出管理之前有，之后删了的资质影响列表
                if(baseData?.Count>0)
                {
                    // Example: rows {one without LicenseInfo, loaded id 5 changed, loaded id 6
                    // unchanged} and baseData ids 5, 6 and 7 (none of type "1") give "0" for the
                    // first row, "1" for id 5, nothing for id 6 and "2" for id 7.
                    foreach (var item in baseData)
                    {
                        //大类不在之前的删除中处理
                        if (item.type != "1" && !showModels.Any(s=>s.LicenseInfo!=null && s.LicenseInfo.id==item.id))
                        {
                            changes.Add(new Quali()
                            {
                                optype = "2",
                                type = item.type,
                                id = item.id
                            });
                        }
                    }
                }
                //营业执照特殊化处理，外面一个字段来上传
                var yyzz = baseData?.FirstOrDefault(s => s.type == "1");
                // With no loaded type "1" record, one is added with optype "0" only if yyzzCode is
                // non-empty. If one was loaded, an optype "1" entry with its id and the current
                // yyzzCode is added whether or not the code changed.
                if(yyzz==null&&!string.IsNullOrEmpty(yyzzCode))
                {
                    changes.Add(new Quali()
                    {
                        optype = "0",
                        type = "1",
                        code = yyzzCode
                    });
                }
                else if(yyzz!=null )
                {
                    //整体进行-slGszl-营业执照处理   值改变状态设置议为 五种修改
                        changes.Add(new Quali()
                        {
                            optype = "1",
                            id = yyzz.id,
                            type = "1",
                            code = yyzzCode
                        });
                }
                // Same client type as GetInfos, switched to submit mode by IsQuery=false.
                // jianguanName is passed as Authority together with the change list.
                var apiClient = new W905QualificationApiClient() { IsQuery=false, Authority = jianguanName, Qualis = changes };
                apiClient.ExecuteAsync(res =>
                {
                    resultAction?.Invoke(res.GotData(), res.Msg);
                });
            }
            catch(Exception ex)
            {
                // Exceptions while building the list, such as a null showModels, are only logged.
                // resultAction is not called in that case, so the caller gets no reply.
                Logger.Log(LogType.Exception, "SubmitInfos Error:",ex);
            }
        }
    }

}
