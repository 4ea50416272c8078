/*
 * A popup that edits an SR's profit-sharing setting. OnInit takes the ShowSrModel from the
 * delivered context, navigating back if it is missing, and builds a fixed list of six sharing
 * types with ids 0 to 5; OnLoaded then preselects the saved type and ratio. CheckedChanged tracks
 * the user's choice and clears the ratio. OnConfirm validates the ratio, submits the setting and
 * resolves its task true only when the server returns data. Id 0 means no sharing: IsNoShared
 * mirrors it, and the ratio is then skipped.
 */
using System.Collections.ObjectModel;
using System.Data.OleDb;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GMap.NET;
using GMap.NET.WindowsPresentation;
using CommonServiceLocator;
using Newtonsoft.Json;
using WelneTia.Logic;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Service.CefNotify;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.Service;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class SrSharedProfitViewModel : BasePopViewModel
    {
        private ShowSrModel _showSr;

        public ShowSrModel ShowSr
        {
            get { return _showSr; }
            set { Set(() => ShowSr, ref _showSr, value); }
        }


        private ObservableCollection<SharedProfitType> _sharedProfitTypes;

        public ObservableCollection<SharedProfitType> SharedProfitTypes
        {
            get { return _sharedProfitTypes; }
            set { Set(() => SharedProfitTypes, ref _sharedProfitTypes, value); }
        }

        /// <summary>
        /// Bound input text, parsed only in OnConfirm and only when sharing is on.
        /// </summary>
        private string _sharedProfitRatio = "0";

        public string SharedProfitRatio
        {
            get { return _sharedProfitRatio; }
            set { Set(() => SharedProfitRatio, ref _sharedProfitRatio, value); }
        }

        /// <summary>
        /// Starts true to match type 0, the type preselected when nothing is saved.
        /// </summary>
        private bool _isNoShared = true;

        public bool IsNoShared
        {
            get { return _isNoShared; }
            set { Set(() => IsNoShared, ref _isNoShared, value); }
        }

        private SharedProfitType _selectedSharedProfitType;

        public SharedProfitType SelectedSharedProfitType
        {
            get { return _selectedSharedProfitType; }
            set { Set(() => SelectedSharedProfitType, ref _selectedSharedProfitType, value); }
        }

        #region Life

        public SrSharedProfitViewModel()
        {
            if (IsInDesignModeStatic)
            {

            }
        }


        protected override void OnInit()
        {
            base.OnInit();
            // Any other context navigates back, but the type list below is still built.
            if (DeliverContext.Info is ShowSrModel)
            {
                ShowSr = (ShowSrModel)DeliverContext.Info;
            }
            else
            {
                GoBack.Execute(null);
            }

            // 初始化分润类型
            LoadSharedProfitTypes();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            //  加载已设置 分润类型及分润比例
            if (_showSr.SrData.ShareStatus == "1")
            {
                // A ShareStatus of "1" means a setting is saved. The type is found by comparing
                // each Id's text with ShareType (Id 3 matches "3"), and the saved percent is
                // restored.
                SelectedSharedProfitType = SharedProfitTypes.FirstOrDefault(p => p.Id.ToString() == _showSr.SrData.ShareType);
                SelectedSharedProfitType.IsSelected = true;
                SharedProfitRatio = _showSr.SrData.SharePercent;
            }
            else
            {
                // With no saved setting, the first entry, id 0, is selected.
                SelectedSharedProfitType = SharedProfitTypes.FirstOrDefault();
                SelectedSharedProfitType.IsSelected = true;
            }
            // Only type 0 turns the ratio input off.
            IsNoShared = SelectedSharedProfitType.IsSelected && SelectedSharedProfitType.Id == 0;
        }

        #endregion

        #region b初始化 and确认
        /// <summary>
        /// b 初始化分润类型列表
        /// </summary>
        private void LoadSharedProfitTypes()
        {
            // Each Id is sent as text on submit and compared with the saved ShareType, so ids and
            // titles must stay paired.
            SharedProfitTypes = new ObservableCollection<SharedProfitType>();
            SharedProfitTypes.Add(new SharedProfitType { Id = 0, Title = "不分润", IsSelected = false });
            SharedProfitTypes.Add(new SharedProfitType { Id = 1, Title = "跨经销商任务包分润", IsSelected = false });
            SharedProfitTypes.Add(new SharedProfitType { Id = 2, Title = "全部任务包分润", IsSelected = false });
            SharedProfitTypes.Add(new SharedProfitType { Id = 3, Title = "大转盘抽奖分润", IsSelected = false });
            SharedProfitTypes.Add(new SharedProfitType { Id = 4, Title = "大转盘及跨经销商任务包分润", IsSelected = false });
            SharedProfitTypes.Add(new SharedProfitType { Id = 5, Title = "大转盘及全部任务包分润", IsSelected = false });
        }

        #endregion
        #region 确认保存设置

        public override Task<bool> OnConfirm()
        {
            // The task is completed from the submit callback, so callers await the server's
            // answer; every path sets the result exactly once.
            TaskCompletionSource<bool> taskSrc = new TaskCompletionSource<bool>();

            // 保存 分润设置
            string sharedRatio = null;
            if (!IsNoShared)
            {
                // The ratio must be a whole number from 1 to 100. "50" passes, while "0", "101"
                // and "12.5" fail and resolve false without a submit.
                if (!int.TryParse(SharedProfitRatio, out var temp) || temp > 100 || temp < 1)
                {
                    DialogService.ShowMessage("分润比例必须为1-100以内的有效数字", "提示");
                    taskSrc.SetResult(false);
                    return taskSrc.Task;
                }

                sharedRatio = temp.ToString();
            }


            // With no sharing the ratio is sent as null; BusCustomerId is parsed as an int and the
            // type id is sent as text.
            EmployeeManager.SubmitSrShardProfit(int.Parse(ShowSr.SrData.BusCustomerId), ShowSr.SrData.Mobile, ShowSr.SrData.BusName, SelectedSharedProfitType.Id.ToString(), sharedRatio, result =>
            {
                if (result.GotData())
                {
                    taskSrc.SetResult(true);
                }
                else
                {
                    DialogService.ShowMessage(result.subMessage, "提示");
                    taskSrc.SetResult(false);
                }
            });

            return taskSrc.Task;
        }
        #endregion

        #region tools

        private RelayCommand _goBack;

        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(delegate
                {
                    CommonHelper.InvokeOnUI(() => ViewModelLocator.Common.HomeInnerPageService.GoBack());
                }));
            }
        }

        private RelayCommand<SharedProfitType> _checkedChanged;

        public RelayCommand<SharedProfitType> CheckedChanged
        {
            get
            {
                return _checkedChanged ?? (_checkedChanged = new RelayCommand<SharedProfitType>(data =>
                {
                    // The clicked item becomes the selection, and IsNoShared is true only when
                    // that item is checked and has id 0. The ratio is cleared on every change so a
                    // value typed for another type is not kept.
                    SelectedSharedProfitType = data;
                    if (data.IsSelected && data.Id == 0)
                    {
                        IsNoShared = true;
                    }
                    else
                    {
                        IsNoShared = false;
                    }
                    SharedProfitRatio = string.Empty;
                }));
            }
        }

        #endregion
    }

    /// <summary>
    /// Bindable entry in the sharing-type list, holding its id, label and checked state.
    /// </summary>
    public class SharedProfitType : BaseModel
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }

        private string _title;

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }
    }

}
