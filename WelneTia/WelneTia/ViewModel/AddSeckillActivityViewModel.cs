/*
 * View model for a page that creates, edits or views a flash-sale activity. OnInit reads the mode
 * from DeliverContext.Key and sets ShowSeckillActivity. In edit and view modes, OnLoaded then
 * reloads the full activity through CouponManager and rebuilds its product list. ChooseProdCmd
 * opens a product picker with the cached list, and the products the user picks become ProdList.
 * Each product holds child price rows that AddProdChildCmd and DelProdCmd edit. SaveCmd validates
 * the input, asks for confirmation, submits, and goes back after a successful save.
 */
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Diaglog;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class AddSeckillActivityViewModel : BaseViewModel
    {
        /// <summary>
        /// This is the exchange object for the picker page: Key and Info go in, and the picker's
        /// result comes back in BackInfo.
        /// </summary>
        private DeliverPostBackModel _ProdPost;

        private ShowSeckillActivityModel _showSeckillActivity;

        public DeliverPostBackModel ProdPost
        {
            get { return _ProdPost; }

            set
            {
                base.Set(() => ProdPost, ref _ProdPost, value);
            }
        }

        public ShowSeckillActivityModel ShowSeckillActivity
        {
            get { return _showSeckillActivity; }

            set
            {
                base.Set(() => ShowSeckillActivity, ref _showSeckillActivity, value);
            }
        }

        private OpType OpType { get; set; }

        public AddSeckillActivityViewModel()
        {

        }

        /// <summary>
        /// Deletes one child row. If it is the last row of its product, the whole product is
        /// removed instead and its cached entry is deselected, so the picker shows it as unselected
        /// next time.
        /// </summary>
        private RelayCommand<object> _delProdCmd;
        public RelayCommand<object> DelProdCmd
        {
            get
            {
                return _delProdCmd ?? (_delProdCmd = new RelayCommand<object>((object data) =>
                {
                    if (data is ShowSelectSeckillProdChildModel)
                    {
                        var prodChild = data as ShowSelectSeckillProdChildModel;
                        var selectedProd = ShowSeckillActivity.ProdList.FirstOrDefault(p => p.Info.prodId == prodChild.ProdId);
                        // A count of 1 means the row being deleted is the product's only row.
                        // ChooseProdCmd gives every product at least one row.
                        if (selectedProd.SelectedProdChildList.Count == 1)
                        {
                            ShowSeckillActivity.ProdList.Remove(selectedProd);
                            if (ShowSeckillActivity.ProdList.Count == 0)
                            {
                                // A null cache makes IsOnLineData true on the next ChooseProdCmd,
                                // so the picker reloads from the server.
                                ShowSeckillActivity.CacheShowProdList = null;
                            }
                            else
                            {
                                //清除选择状态
                                ShowSeckillActivity.CacheShowProdList.FirstOrDefault(p => p.Info.prodId == selectedProd.Info.prodId).IsSelected
                                    = false;
                            }
                        }
                        else
                        {
                            selectedProd.SelectedProdChildList.Remove(prodChild);
                        }
                    }
                }));
            }
        }

        private RelayCommand<object> _addProdChildCmd;
        /// <summary>
        /// Adds another price row for the product, prefilled with its refPrice and Chinese name.
        /// </summary>
        public RelayCommand<object> AddProdChildCmd
        {
            get
            {
                return _addProdChildCmd ?? (_addProdChildCmd = new RelayCommand<object>((object obj) =>
                {
                    if (obj is ShowProdModel)
                    {
                        var prod = obj as ShowProdModel;
                        prod.SelectedProdChildList.Add(new ShowSelectSeckillProdChildModel()
                        {
                            ProdId =prod.Info.prodId,
                            Price=prod.Info.refPrice,
                            ProdName=prod.Info.prodNameZh
                        });
                    }
                }));
            }
        }

        private RelayCommand _chooseProdCmd;
        /// <summary>
        /// 选择商品
        /// </summary>
        public RelayCommand ChooseProdCmd
        {
            get
            {
                return _chooseProdCmd ?? (_chooseProdCmd = new RelayCommand(() =>
                {
                    // The key tells the picker page which selection mode to use.
                    ProdPost = new DeliverPostBackModel() { Key = SelectProdType.SeckillProd_New.ToString() };
                    var priceTypeId = ShowSeckillActivity.SelectedChannel.pricetypeId;
                    var filter = new ShowSelectProdFilterModel
                    {
                        PriceTypeId = priceTypeId,
                        Title = "请选择秒杀商品"
                    };

                    // Passing the cached list back lets the picker keep the user's earlier
                    // IsSelected choices.
                    filter.RetrunShowList = ShowSeckillActivity.CacheShowProdList;

                    //标记:进入选择商品页时是从界面返回的列表还是从服务端获取 
                    //第一次选择时是从服务端获取,以后再进选择页面时是从客户端获取
                    filter.IsOnLineData = ShowSeckillActivity.CacheShowProdList == null || ShowSeckillActivity.CacheShowProdList.Count <= 0;

                    ProdPost.Info = filter;
                    // The continuation runs after the picker closes, and the work is marshalled to
                    // the UI thread because it replaces bound collections.
                    DialogService.ShowSlidePopPage("SelectSecKillProdPage", DialogType.None, ProdPost)
                    .ContinueWith(task => CommonHelper.InvokeOnUI(() =>
                    {
                        // If the picker set no BackInfo, the current selection is left as it is.
                        if (ProdPost.BackInfo != null)
                        {
                            ShowSeckillActivity.CacheShowProdList = ProdPost.BackInfo as System.Collections.Generic.IList<ShowProdModel>;
                            // ProdList is rebuilt from only the items marked IsSelected in the
                            // returned list.
                            ShowSeckillActivity.ProdList = ShowSeckillActivity.CacheShowProdList?.Where(s => s.IsSelected).ToObservableCollection();
                            if (ShowSeckillActivity.ProdList.Count == 0)
                            {
                                //没有选中清空缓存
                                ShowSeckillActivity.CacheShowProdList = null;
                            }
                            else
                            {
                                // Newly picked products with no rows get one default row at
                                // prod.Price, which keeps the at-least-one-row rule that
                                // DelProdCmd relies on.
                                foreach (var prod in ShowSeckillActivity.ProdList.Where(p => p.SelectedProdChildList.Count == 0))
                                {
                                    prod.SelectedProdChildList.Add(new ShowSelectSeckillProdChildModel()
                                    {
                                        ProdId=prod.Info.prodId, Price=prod.Price ,ProdName=prod.Info.prodNameZh});
                                }
                            }
                        }
                    }));
                }));
            }
        }

        private RelayCommand _saveCmd;

        public RelayCommand SaveCmd
        {
            get
            {
                // The order of steps is: CheckInput, then a confirmation dialog, then submit, then
                // a result message. Nothing is sent if validation fails or the user picks the
                // recheck button.
                return _saveCmd ?? (_saveCmd = new RelayCommand(() =>
                {
                    if (CheckInput())
                    {
                        DialogService.ShowMessageOkCancel("活动开始后不可以编辑，到您设置的活动开始时间以后就会自动开启，请您认真仔细检查活动。", "温馨提示", "确认保存", "再检查下")
                             .ContinueOnUI(taskResult =>
                             {
                                 if (taskResult)
                                 {
                                     CouponManager.SubmitSecKillActivity(ShowSeckillActivity, (isSuc, errorMsg, data) =>
                                     {
                                         var msg = isSuc ? "保存成功" : errorMsg;
                                         DialogService.ShowMessage(msg).ContinueOnUI(r =>
                                        {
                                            if (isSuc)
                                            {
                                                // The page navigates back only after the user
                                                // dismisses the success message. On failure the
                                                // error text is shown and the page stays open.
                                                GoBack.Execute(null);
                                            }
                                        });
                                     });
                                 }
                             });
                    }
                }));
            }
        }
        private RelayCommand _goBack;
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    // The inner page navigation is wrapped in InvokeOnUI because GoBack runs from
                    // dialog and service callbacks.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    });
                }));
            }
        }

        /// <summary>
        /// These flags and PageTitle raise no change notification when set. OnLoaded raises
        /// notification for IsView and IsModify explicitly when it changes them.
        /// </summary>
        public bool IsNew { get; private set; }
        public bool IsModify { get; private set; }
        public bool IsView { get; private set; }
        public string PageTitle { get; private set; }
        protected override void OnInit()
        {
            base.OnInit();

            // Enum.TryParse is case-sensitive here. For example, the key "modify" selects edit
            // mode with the model passed in Info, while a key that does not parse falls back to
            // add mode with an empty model.
            if (System.Enum.TryParse(DeliverContext.Key, out QuavoTor.Logic.Manager.OpType opType))
            {
                OpType = opType;
                switch (OpType)
                {
                    case OpType.add:
                        //新增
                        IsNew = true;
                        PageTitle = "新增秒杀活动";
                        ShowSeckillActivity = new ShowSeckillActivityModel();
                        break;
                    case OpType.modify:
                        IsModify = true;
                        PageTitle = "秒杀活动编辑";
                        // Info must hold a ShowSeckillActivityModel, otherwise the cast throws.
                        ShowSeckillActivity = (ShowSeckillActivityModel)DeliverContext.Info;
                        break;
                    case OpType.get:
                        IsView = true;
                        PageTitle = "秒杀活动查看";
                        ShowSeckillActivity = (ShowSeckillActivityModel)DeliverContext.Info;
                        break;
                }
            }
            else
            {
                IsNew = true;
                ShowSeckillActivity = new ShowSeckillActivityModel();
                PageTitle = "新增秒杀活动";
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            //修改 查看  时候查询数据
            if (OpType != OpType.add && ShowSeckillActivity != null)
            {
                // The server detail for the activityId replaces the passed model entirely, and the
                // product list is then rebuilt from it.
                CouponManager.GetActivityDetail(ShowSeckillActivity.PromotionActivity.activityId, (isSuc, errorMsg, result) =>
                {
                    if (isSuc)
                    {
                        // The status is matched against the local SeckillActivityStatus
                        // dictionary, and act stays null when no key matches.
                        var act = BaseManager.GetLocalCommonDict("SeckillActivityStatus").FirstOrDefault(p => p.Key == result.status);

                        ShowSeckillActivity = new ShowSeckillActivityModel(result, act);

                        // Activity entries are grouped by product. For example, entries for
                        // products A, A and B give two products, with A holding two child rows and
                        // B holding one.
                        var groupProds = result.activityProds.GroupBy(p => p.prodId);
                        var items = new System.Collections.ObjectModel.ObservableCollection<ShowSelectSeckillProdChildModel>();
                        ShowProdModel showProd;
                        foreach (var item in groupProds)
                        {
                            // A fresh collection is created for each group, so each product gets
                            // only its own rows.
                            items = new System.Collections.ObjectModel.ObservableCollection<ShowSelectSeckillProdChildModel>();

                            showProd = ShowSeckillActivity.CacheShowProdList.FirstOrDefault(p => p.Info.prodId == item.Key);

                            foreach (var prodChild in item)
                            {
                                // Price and name come from the cached product info, not from the
                                // activity entry.
                                items.Add(new ShowSelectSeckillProdChildModel(prodChild)
                                {
                                    Price = showProd.Info.refPrice,
                                    ProdName = showProd.Info.prodNameZh
                                });
                            }
                            showProd.IsSelected = true;
                            showProd.SelectedProdChildList = items;
                            ShowSeckillActivity.ProdList.Add(showProd);
                        }
                        // An activity that is no longer unopened is switched to read-only, which
                        // matches the save warning that an activity cannot be edited once it has
                        // started.
                        if (!ShowSeckillActivity.IsUnOpen)
                        {
                            IsView = true;
                            IsModify = false;
                            RaisePropertyChanged(nameof(IsView));
                            RaisePropertyChanged(nameof(IsModify));
                        }
                    }
                    else
                        DialogService.ShowMessage(errorMsg);
                });
            }
        }

        /// <summary>
        /// First scans every price row and keeps the first non-empty message. Each row is told
        /// whether it is its product's only row. Then the activity fields are checked in a fixed
        /// order: name, times present, whole-hour times, start after now, start before end, and at
        /// least one product. Only the first failure is shown, and a row message is shown only when
        /// all activity checks pass. A time of 10:00:00 passes the whole-hour check, while 10:30
        /// fails it.
        /// </summary>
        private bool CheckInput()
        {
            bool ret = false;
            var checkCouponProdMsg = string.Empty;
            foreach (var p1 in ShowSeckillActivity.ProdList) {
                foreach (var p2 in p1.SelectedProdChildList) {
                    checkCouponProdMsg = p2.CheckInput(p1.SelectedProdChildList.Count==1);
                    if (!string.IsNullOrEmpty(checkCouponProdMsg))
                        break;
                }
                if (!string.IsNullOrEmpty(checkCouponProdMsg))
                    break;
            }

            if (string.IsNullOrEmpty(ShowSeckillActivity.ActivityName))
                DialogService.ShowMessage("活动名称不能为空", "提示");
            else if ((!ShowSeckillActivity.ActivityStartTime.HasValue) || (!ShowSeckillActivity.ActivityEndTime.HasValue))
                DialogService.ShowMessage("活动时间不能为空", "提示");
            else if (ShowSeckillActivity.ActivityStartTime.Value.Minute > 0 || ShowSeckillActivity.ActivityStartTime.Value.Second > 0)
                DialogService.ShowMessage("活动开始时间必须为整点", "提示");
            else if (ShowSeckillActivity.ActivityEndTime.Value.Minute > 0 || ShowSeckillActivity.ActivityEndTime.Value.Second > 0)
                DialogService.ShowMessage("活动结束时间必须为整点", "提示");
            else if (ShowSeckillActivity.ActivityStartTime.Value.CompareTo(System.DateTime.Now) <= 0)
                DialogService.ShowMessage("活动开始时间必须晚于当前时间", "提示");
            else if (ShowSeckillActivity.ActivityStartTime.Value.CompareTo(ShowSeckillActivity.ActivityEndTime) >= 0)
                DialogService.ShowMessage("活动开始时间必须早于活动结束时间", "提示");
            else if (ShowSeckillActivity.ProdList == null || ShowSeckillActivity.ProdList.Count == 0)
                DialogService.ShowMessage("请选择商品", "提示");
            else if (!string.IsNullOrEmpty(checkCouponProdMsg))
                DialogService.ShowMessage(checkCouponProdMsg, "提示");
            else
                ret = true;
            
            // Returns true only when every check passed and no message was shown.
            return ret;
        }
    }
}
