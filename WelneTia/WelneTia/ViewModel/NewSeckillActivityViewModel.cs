/*
 * Drives the page for creating, editing or viewing one seckill activity. OnInit parses
 * DeliverContext.Key as an OpType to choose the title, mode flags and model: a new empty model for
 * add, or the model passed in DeliverContext.Info for modify and get. OnLoaded then reloads full
 * details from CouponManager when the mode is not add, and forces read-only mode once the activity
 * is no longer unopened. ChooseProdCmd opens a product picker filtered by the selected channel's
 * price type. It checks the picked products on the server and merges them into ProdList, with
 * IsBusy blocking a second pick until that check ends. SaveCmd runs CheckInput, asks for
 * confirmation, saves, and navigates back on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using WelneTia.Model.Bindable;
using WelneTia.Model.Comparer;
using WelneTia.Model.DataRules;
using WelneTia.Logic.Manager;

using QuavoTor;
using QuavoTor.Logic.Manager;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.ViewModel;
using QuavoTor.Common.Utility;

namespace WelneTia.ViewModel
{
    public class NewSeckillActivityViewModel : BaseViewModel
    {
        #region Property
        private string _pageTitle;
        private DeliverPostBackModel _ProdPost;
        private ShowSeckillActivityModel _showSeckillActivity;

        /// <summary>
        /// Set only when DeliverContext.Key parses. OnLoaded reads it to skip the detail reload for
        /// add mode.
        /// </summary>
        private OpType OpType { get; set; }

        /// <summary>
        /// Set to true when the picker closes. It is cleared on every path after the product check,
        /// so ChooseProdCmd refuses to reopen the picker until the previous selection has been
        /// checked.
        /// </summary>
        private bool IsBusy { get; set; }
        /// <summary>
        /// These three mode flags are auto-properties and raise no change notification. OnInit sets
        /// them, and OnLoaded may switch IsModify off and IsView on.
        /// </summary>
        public bool IsView { get; set; }
        public bool IsModify { get; set; }
        public bool IsNew { get; set; }

        public string PageTitle
        {
            get { return _pageTitle; }
            set { Set(() => PageTitle, ref _pageTitle, value); }
        }

        /// <summary>
        /// Round-trip object for the picker popup: Info carries the filter in, and BackInfo carries
        /// the picked list back.
        /// </summary>
        public DeliverPostBackModel ProdPost
        {
            get { return _ProdPost; }
            set { Set(() => ProdPost, ref _ProdPost, value); }
        }

        public ShowSeckillActivityModel ShowSeckillActivity
        {
            get { return _showSeckillActivity; }
            set { Set(() => ShowSeckillActivity, ref _showSeckillActivity, value); }
        }
        #endregion

        #region Command
        private RelayCommand _goBack;
        public RelayCommand GoBack
        {
            get
            {
                // Created on first access and cached, so every binding shares one command
                // instance.
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    // Navigation is pushed onto the UI thread because this command is also
                    // executed from the save callback.
                    CommonHelper.InvokeOnUI(() => ViewModelLocator.Common.HomeInnerPageService.GoBack());
                }));
            }
        }

        private RelayCommand _saveCmd;
        public RelayCommand SaveCmd
        {
            get
            {
                return _saveCmd ?? (_saveCmd = new RelayCommand(() =>
                {
                    // CheckInput has already shown a message for the first failed rule, so a false
                    // result just stops here.
                    if (CheckInput())
                    {
                        DialogService.ShowMessageOkCancel("活动开始后不可以编辑，到您设置的活动开始时间以后就会自动开启，请您认真仔细检查活动。", "温馨提示", "确认保存", "再检查下").ContinueOnUI<bool>(taskResult =>
                        {
                            if (taskResult)
                            {
                                // Sends the whole bound model. On success it shows a message and
                                // leaves the page. On failure it stays on the page and shows the
                                // server's error text.
                                CouponManager.SaveOrEditSeckillActivity(ShowSeckillActivity, (isSuc, errorMsg, result) =>
                                {
                                    string msg = isSuc ? "保存成功" : errorMsg;
                                    DialogService.ShowMessage(msg, "提示");
                                    if (isSuc)
                                    {
                                        GoBack.Execute(null);
                                    }
                                });
                            }
                        });
                    }
                }));
            }
        }

        /// <summary>
        /// Checks the rules in order and stops at the first failure, showing exactly one message.
        /// It returns true only when every rule passes, and ProdList must hold at least one
        /// product.
        /// </summary>
        private bool CheckInput()
        {
            bool res = false;
            if (string.IsNullOrEmpty(ShowSeckillActivity.ActivityName))
            {
                DialogService.ShowMessage("活动名称不能为空", "提示");
            }
            else if (!ShowSeckillActivity.ActivityStartTime.HasValue || !ShowSeckillActivity.ActivityEndTime.HasValue)
            {
                DialogService.ShowMessage("活动时间不能为空", "提示");
            }
            else if (ShowSeckillActivity.ActivityStartTime.Value.CompareTo(DateTime.Now) <= 0)
            {
                DialogService.ShowMessage("活动开始时间必须晚于当前时间", "提示");
            }
            else if (ShowSeckillActivity.ActivityStartTime.Value.CompareTo(ShowSeckillActivity.ActivityEndTime) >= 0)
            {
                DialogService.ShowMessage("活动开始时间必须早于活动结束时间", "提示");
            }
            else if (ShowSeckillActivity.SelectedChannel == null)
            {
                DialogService.ShowMessage("活动渠道不能为空", "提示");
            }
            else if (ShowSeckillActivity.ProdList == null || ShowSeckillActivity.ProdList.Count == 0)
            {
                DialogService.ShowMessage("请选择商品", "提示");
            }
            else
            {
                res = true;
            }
            return res;
        }


        private RelayCommand<ShowProdModel> _delProdCmd;
        public RelayCommand<ShowProdModel> DelProdCmd
        {
            get
            {
                return _delProdCmd ?? (_delProdCmd = new RelayCommand<ShowProdModel>(data =>
                {
                    // Removes the exact row instance passed by the view.
                    ShowSeckillActivity.ProdList.Remove(data);
                }));
            }
        }

        private RelayCommand _chooseProdCmd;
        public RelayCommand ChooseProdCmd
        {
            get
            {
                return _chooseProdCmd ?? (_chooseProdCmd = new RelayCommand(() =>
                 {
                     if (IsBusy)
                     {
                         DialogService.ShowMessage("正在校验商品信息,请稍后", "提示");
                         return;
                     }
                     // The channel must be chosen first, because its pricetypeId filters the
                     // picker and is used for the product check.
                     if (ShowSeckillActivity.SelectedChannel == null)
                     {
                         DialogService.ShowMessage("请先选择活动渠道", "提示");
                         return;
                     }
                     // The key marks the popup request as a seckill product selection.
                     ProdPost = new DeliverPostBackModel { Key = SelectProdType.SeckillProd.ToString() };

                     // The price type is captured before the popup opens. The later server check
                     // therefore uses the channel that was active when the picker was opened.
                     string priceTypeId = ShowSeckillActivity.SelectedChannel.pricetypeId;
                     ProdPost.Info = new ShowSelectProdFilterModel
                     {
                         PriceTypeId = priceTypeId,
                         Title = "请选择秒杀商品（只可选择仓库内上架商品）",
                         IsOnLineData = true,
                         OnSale="1"
                     };
                     // Runs after the popup closes. BackInfo is null when the picker returned
                     // nothing, and in that case IsBusy is simply cleared.
                     DialogService.ShowSlidePopPage("SelectProdListPage", DialogType.None, ProdPost, true).ContinueWith(task =>
                     {
                         IsBusy = true;
                         if (ProdPost.BackInfo != null)
                         {
                             // Only entries marked IsSelected are kept. Their prodId values are
                             // sent for checking.
                             ObservableCollection<ShowProdModel> selectedList = (ProdPost.BackInfo as IList<ShowProdModel>)?.Where(s => s.IsSelected).ToObservableCollection();
                             string[] ids = selectedList.Select(p => p.Info.prodId).ToArray();
                             // An empty selection skips the server call.
                             if (ids.Count() > 0)
                             {
                                 // The selected products are added only if the server accepts the
                                 // ids for this price type. Otherwise the server's message is
                                 // shown and ProdList is left unchanged.
                                 CouponManager.CheckSeckillProduct(priceTypeId, ids, (isSuc, errMsg, result) =>
                                  {
                                      if (isSuc)
                                      {
                                          // A first pick replaces the empty list. Later picks are
                                          // merged with Union using ProductInfoComparer, which
                                          // keeps existing rows first and drops duplicates. For
                                          // example, existing A,B plus picked B,C gives A,B,C.
                                          if (ShowSeckillActivity.ProdList == null || ShowSeckillActivity.ProdList.Count == 0)
                                          {
                                              ShowSeckillActivity.ProdList = selectedList;
                                          }
                                          else
                                          {
                                              ShowSeckillActivity.ProdList = ShowSeckillActivity.ProdList.Union(selectedList, new ProductInfoComparer()).ToObservableCollection();
                                          }
                                      }
                                      else
                                      {
                                          DialogService.ShowMessage(errMsg, "提示");
                                      }
                                      IsBusy = false;
                                  });
                             }
                             else
                             {
                                 IsBusy = false;
                             }
                         }
                         else
                         {
                             IsBusy = false;
                         }
                     });
                 }));
            }
        }
        #endregion

        protected override void OnInit()
        {
            base.OnInit();
            // The rule's error changes are shown as dialogs through Rule_OnErrorChanged.
            SeckillActivityRule rule = new SeckillActivityRule();
            rule.OnErrorChanged += Rule_OnErrorChanged;
            ValidationRules.Add(rule);

            // The key comes from the navigating page, such as add, modify or get. In the stop case
            // no model is assigned, so OnLoaded's null check skips the reload.
            if (Enum.TryParse(DeliverContext.Key, out OpType opType))
            {
                OpType = opType;
                switch (OpType)
                {
                    case OpType.stop:
                        break;
                    case OpType.add:
                        IsNew = true;
                        PageTitle = "新增秒杀活动";
                        ShowSeckillActivity = new ShowSeckillActivityModel();
                        break;
                    case OpType.modify:
                        IsModify = true;
                        PageTitle = "秒杀活动编辑";
                        // In modify and get modes, Info must be a ShowSeckillActivityModel; the
                        // list page passes its row model. It is shown at once and then replaced by
                        // OnLoaded's fetched details.
                        ShowSeckillActivity = (ShowSeckillActivityModel)DeliverContext.Info;
                        break;
                    case OpType.get:
                        IsView = true;
                        PageTitle = "秒杀活动查看";
                        ShowSeckillActivity = (ShowSeckillActivityModel)DeliverContext.Info;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // A key that does not parse as an OpType falls back to new-activity mode.
                IsNew = true;
                ShowSeckillActivity = new ShowSeckillActivityModel();
                PageTitle = "新增秒杀活动";
            }
        }

        private void Rule_OnErrorChanged(string errorMsg)
        {
            DialogService.ShowMessage(errorMsg, "提示");
        }

        protected override void OnLoaded()
        {
            if (OpType != OpType.add && ShowSeckillActivity != null)
            {
                // Fetches by the activity's Id and replaces the bound model completely. The status
                // label is taken from the local SeckillActivityStatus dictionary by key, and a
                // missing key gives a default pair with a null key and value.
                CouponManager.GetSeckillActivityDetail(ShowSeckillActivity.SeckillActivity.Id, (isSuc, errorMsg, result) =>
                {
                    if (isSuc)
                    {
                        var dict = BaseManager.GetLocalCommonDict("SeckillActivityStatus");
                        KeyValuePair<string, string> status = dict.FirstOrDefault(p => p.Key == result.ActivityStatus);
                        ShowSeckillActivity = new ShowSeckillActivityModel(result, status);

                        // An activity that is no longer unopened is forced into view mode, even
                        // when the page was opened for editing.
                        if (!ShowSeckillActivity.IsUnOpen)
                        {
                            IsView = true;
                            IsModify = false;
                        }
                    }
                    else
                    {
                        DialogService.ShowMessage(errorMsg, "提示");
                    }
                });
            }

        }
    }
}
