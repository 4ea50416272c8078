/*
 * Drives a page that creates or shows one coupon. OnInit reads the navigation context in one of
 * two ways. A ShowCouponRefactorModel opens an existing coupon, which is then reloaded from the
 * server by its id. Any other value is taken as the type code of a new coupon, and that code picks
 * which IsShowing flag the view uses to switch sections. The preview command and the save command
 * both work on the same ShowCouponModel and call FillDetail on it first. Saving hands the built
 * template to CouponManager and goes back only when the server accepts it, while isRequesting
 * blocks a second save as long as one is pending.
 */
using System.ComponentModel;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Diaglog;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class NewCouponRefactorViewModel : BaseViewModel
    {
        /// <summary>
        /// Set just before CreateCoupon and cleared first thing in its callback, on success and
        /// failure alike, so clicks in between send nothing.
        /// </summary>
        bool isRequesting;

        /// <summary>
        /// OnInit sets at most one of the four IsShowing flags, chosen by CouponType; read-only
        /// mode comes only from a context key of "readonly".
        /// </summary>
        private bool _isReadOnly, _isShowingFullReduction, _isShowingFullPresent, _isShowingPartReduction,_isShowingPartPresent;

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }

            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        public bool IsShowingFullReduction
        {
            get
            {
                return _isShowingFullReduction;
            }

            set
            {
                Set(() => IsShowingFullReduction, ref _isShowingFullReduction, value);
            }
        }

        public bool IsShowingFullPresent
        {
            get
            {
                return _isShowingFullPresent;
            }

            set
            {
                Set(() => IsShowingFullPresent, ref _isShowingFullPresent, value);
            }
        }

        public bool IsShowingPartReduction
        {
            get
            {
                return _isShowingPartReduction;
            }

            set
            {
                Set(() => IsShowingPartReduction, ref _isShowingPartReduction, value);
            }
        }

        public bool IsShowingPartPresent
        {
            get
            {
                return _isShowingPartPresent;
            }

            set
            {
                Set(() => IsShowingPartPresent, ref _isShowingPartPresent, value);
            }
        }

        private ShowCouponRefactorModel _showCouponModel;
        public ShowCouponRefactorModel ShowCouponModel
        {
            get
            {
                return _showCouponModel;
            }

            set
            {
                Set(() => ShowCouponModel, ref _showCouponModel, value);
            }
        }

        private string _couponType;
        public string CouponType
        {
            get
            {
                return _couponType;
            }

            set
            {
                Set(() => CouponType, ref _couponType, value);
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // A ShowCouponRefactorModel in Info opens an existing coupon, and its own CouponType
            // key drives the section switch below.
            if (DeliverContext.Info is ShowCouponRefactorModel)
            {
                ShowCouponModel = DeliverContext.Info as ShowCouponRefactorModel;
                CouponType = ShowCouponModel.CouponType.Key;
                // IsReadOnly is set before GetCouponInfo because that method's callback passes it
                // into the rebuilt model.
                if (DeliverContext.Key == "readonly")
                    IsReadOnly = true;
                GetCouponInfo();
            }
            else
            {
                // A null Info leaves CouponType null, the new model is built with null, and the
                // switch below sets no flag.
                CouponType = DeliverContext.Info?.ToString();
                if (ShowCouponModel == null)
                {
                    ShowCouponModel = new ShowCouponRefactorModel(CouponType);
                }
            }
            // Example: "3" and "4" both show the part-reduction section and "6" the part-present
            // one; any other value, null included, sets no flag.
            switch (CouponType)
            {
                case "1":
                    IsShowingFullReduction = true;
                    break;
                case "2":
                    IsShowingFullPresent = true;
                    break;
                case "3":
                case "4":
                    IsShowingPartReduction = true;
                    break;
                case "5":
                case "6":
                    IsShowingPartPresent = true;
                    break;
                default:
                    break;
            }
        }

        private RelayCommand _goBack;
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ??
                    (_goBack = new RelayCommand(() =>
                        {
                            // An editable page goes back only when the confirmation dialog returns
                            // true; a read-only page goes back at once without asking.
                            if (!IsReadOnly)
                            {
                                DialogService.ShowMessageOkCancel("是否返回上一页", "提示", "是", "否").ContinueOnUI((taskResult) =>
                                {
                                    if (taskResult)
                                    {
                                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                                    }
                                });
                            }
                            else
                            {
                                ViewModelLocator.Common.HomeInnerPageService.GoBack();
                            }
                        }));
            }
        }

        private RelayCommand _overviewCmd;
        public RelayCommand OverviewCmd
        {
            get
            {
                return _overviewCmd ??
                    (_overviewCmd = new RelayCommand(() =>
                    {
                        if (ShowCouponModel!= null)
                        {
                            //进入新增优惠券页面就初始化数据，因此进来之后ShowCouponModel已经初始化
                            if (!IsReadOnly)
                            {
                                ShowCouponModel.FillDetail();
                            }

                            ShowCouponModel.InitVisbleCouponType();
                            // The preview page receives this same ShowCouponModel reference as its
                            // Info, after InitVisbleCouponType has run on it.
                            DialogService.ShowSlidePopPage("OverviewCouponPage", DialogType.None, new QuavoTor.Model.Bindable.DeliverModel()
                            {
                                Info = ShowCouponModel
                            }, true);
                        }
                    }));
            }
        }

        private RelayCommand _saveCmd;
        public RelayCommand SaveCmd
        {
            get
            {
                return _saveCmd ??
                    (_saveCmd = new RelayCommand(() =>
                      {
                          if (!isRequesting)
                          {
                              // FillDetail runs before GetCouponTemplateData, the same order the
                              // preview command uses.
                              ShowCouponModel.FillDetail();
                              BradanexCouponTemplate couponData = ShowCouponModel.GetCouponTemplateData();

                              // A null template sends nothing and shows no message, and
                              // isRequesting stays false so the command can be run again.
                              if (couponData != null)
                              {
                                  isRequesting = true;
                                  CouponManager.CreateCoupon(couponData, (isCallBackCoupon, str, respond) =>
                                      {
                                          isRequesting = false;
                                          // On success a message is shown and the page goes back;
                                          // on failure the server's text is shown and the page
                                          // stays open.
                                          if (isCallBackCoupon)
                                          {
                                              DialogService.ShowMessage("新增优惠券成功！", "提示");
                                              ViewModelLocator.Common.HomeInnerPageService.GoBack();
                                          }
                                          else
                                          {
                                              DialogService.ShowMessage(str, "提示");
                                          }
                                      });
                              }
                          }
                      }));
            }
        }

        // 获取当前优惠券的信息
        private void GetCouponInfo()
        {
            // Requests a list holding only the current model's coupon id; the reply replaces
            // ShowCouponModel rather than updating it.
            CouponManager.GetCouponsInfo(new System.Collections.Generic.List<string>() { ShowCouponModel.CouponId }, (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    // A successful call with a null result shows the data-error message and keeps
                    // the current model.
                    if (result != null)
                    {
                        // Each result overwrites ShowCouponModel, so with two results the page
                        // ends on result[1] built with index 2; an empty list keeps the model from
                        // the context.
                        for (int i = 0; i < result.Count; i++)
                        {
                            ShowCouponModel = new ShowCouponRefactorModel(result[i], i + 1,IsReadOnly);
                        }
                    }
                    else
                    {
                        DialogService.ShowMessage("优惠券数据异常", "提示");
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
