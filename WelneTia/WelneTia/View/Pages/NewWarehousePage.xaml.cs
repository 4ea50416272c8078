/*
 * Shows a popup form for adding or editing a warehouse and returns whether the save succeeded.
 * Init decides the mode from the delivered object: an existing ShowWarehouseModel is edited in
 * place, and anything else produces a fresh model. It then fills the driver list from the cached
 * employees and fetches car types asynchronously. Only that fetch's callback binds the model as
 * DataContext, so the form is bound after both lists are filled. OnConfirm runs the model's checks
 * in a fixed order, then calls the edit or add API according to the same mode test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using QuavoTor.Common;
using QuavoTor.Common.Utility;
using WelneTia.Logic;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Common;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    public partial class NewWarehousePage : BasePopPage
    {
        public ShowWarehouseModel Info { get; set; }

        public NewWarehousePage()
        {
            InitializeComponent(); 
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            // The popup header is used both as the window title and, further down, as the model's
            // Header.
            Title = deliver.Header;
            if (deliver.Info is ShowWarehouseModel)
            {
                Info = deliver.Info as ShowWarehouseModel;
            }
            else
            {
                // For a new warehouse, the delivered value is compared as a string with "3". On a
                // match, IsMain is set and the name is prefilled with a fixed label; otherwise the
                // name starts empty.
                Info = new ShowWarehouseModel()
                {
                    IsMain = deliver.Info?.ToString() == "3",
                    Name = deliver.Info?.ToString() == "3" ? "主仓库" : ""
                };
            }
            Info.Header = deliver.Header;
            // Only employees whose custTitle is one of two driver titles and whose custStatus is
            // "1" are kept. If the employee cache is null, the ?? falls back to an empty list, so
            // the Insert below still has a list to work on.
            Info.DriverList = (BaseManager.Employeelist?.Where(p => (p.custTitle == "送货司机" || p.custTitle == "车销司机") && p.custStatus == "1").ToList()) ?? new List<Employee>();
            // A placeholder Employee with only a nickName is put at index 0, so it is always the
            // first driver choice, even when no drivers matched.
            Info.DriverList.Insert(0, new Employee() { nickName = "请选择" });

            //获取仓库车型
            WarehouseManager.FetchWarehouseCarTypeList(delegate (R_Rest_InfoResult<List<WarehouseCarType>> result)
            {
                // Any failed or empty result still leaves a non-null, empty CarTypeList, so
                // bindings never see null. The server's subMessage is shown to the user.
                if (result.GotData() && result.data != null)
                {
                    Info.CarTypeList = result.data;
                }
                else
                {
                    Info.CarTypeList = new List<WarehouseCarType>();
                    DialogServiceInDeliver.ShowMessage(result.subMessage, "提示");
                }
                progress.Visibility = Visibility.Visible;
                // Info.Init runs only after both DriverList and CarTypeList are set.
                Info.Init(Info.Info);
                this.DataContext = this.Info;
                progress.Visibility = Visibility.Collapsed;

            });
        }

        public override Task<bool> OnConfirm()
        {
            TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();
            // Only the first failing check's message is shown, in this order: completeness, name,
            // code, car capacity. For example, an over-long name with a bad capacity reports only
            // the name rule.
            if (!Info.CheckInput())
            {
                DeliverContext.DiaLogService.ShowMessage("请先完善仓库信息", "提示");
                task.SetResult(false);
            }
            else if (!Info.CheckName())
            {
                DeliverContext.DiaLogService.ShowMessage("仓库名称不能超过12个字，并且不可包含特殊字符", "提示");
                task.SetResult(false);
            }
            else if (!Info.CheckCode())
            {
                DeliverContext.DiaLogService.ShowMessage("仓库编码不能超过10个字，并且不可包含特殊字符", "提示");
                task.SetResult(false);
            }
            else if (!Info.CheckCarCapacity())
            {
                DeliverContext.DiaLogService.ShowMessage("车辆容量只能输入1-100的整数", "提示");
                task.SetResult(false);
            }
            else
            {
                // The mode test matches Init's: an incoming ShowWarehouseModel means edit,
                // anything else means add.
                if (DeliverContext.Info is ShowWarehouseModel)
                {
                    WarehouseManager.EditWarehouse(Info, delegate (R_Rest_InfoResult<object> result)
                    {
                        if (result.GotData())
                        {
                            // The task finishes only inside the API callback, so the caller waits
                            // for the server's answer before learning the outcome.
                            task.SetResult(true);
                            DeliverContext.DiaLogService.ShowMessage("修改成功", "提示");
                        }
                        else
                        {
                            task.SetResult(false);
                            DeliverContext.DiaLogService.ShowMessage(result.subMessage, "提示");
                        }
                    }); 
                }
                else
                {
                    WarehouseManager.AddWarehouse(Info, delegate (R_Rest_InfoResult<object> result)
                    {
                        if (result.GotData())
                        {
                            task.SetResult(true);
                            DeliverContext.DiaLogService.ShowMessage("添加成功", "提示");
                        }
                        else
                        {
                            task.SetResult(false);
                            DeliverContext.DiaLogService.ShowMessage(result.subMessage, "提示");
                        }
                    }); 
                }
            }

            return task.Task;
        }
    }
}
