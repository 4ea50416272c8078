/*
 * Backs a popup for editing qualification details and a list of business licenses. When the popup
 * loads, LoadData fetches the stored code, authority and license entries through QualifiManager,
 * then turns the entries not of type "1" into editable rows in ShowList. The add and delete
 * commands change ShowList in place. On confirm, CheckData validates the fields and rows first.
 * Only if it passes are the rows and the loaded LoadList submitted, and the returned task
 * completes with the submit outcome.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.Model.Contract.Share;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class LicenseInfoViewModel : BasePopViewModel
    {
        List<KeyValuePair<string, string>> _licenseTypeList = null;
        public List<KeyValuePair<string, string>> LicenseTypeList
        {
            get
            {
                // Fetched once, on first read, from the shared dictionary under the key shown,
                // then cached; assigning a list replaces the cache and raises change notification.
                if (_licenseTypeList == null)
                {
                    _licenseTypeList = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("quatificationTypes");
                }
                return _licenseTypeList;
            }
            set { Set(() => LicenseTypeList, ref _licenseTypeList, value); }
        }

        string _errorMsg = string.Empty;
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { Set(() => ErrorMsg, ref _errorMsg, value); }
        }

        bool _isDataChanged;
        public bool IsDataChanged
        {
            get { return _isDataChanged; }
            set { Set(() => IsDataChanged, ref _isDataChanged, value); }
        }

        string _qualificationInfo;
        public string QualificationInfo
        {
            get { return _qualificationInfo; }
            set { Set(() => QualificationInfo, ref _qualificationInfo, value); }
        }

        string _authority;
        public string Authority
        {
            get { return _authority; }
            set { Set(() => Authority, ref _authority, value); }
        }

        R905Quali _r905Data;
        public R905Quali R905Data
        {
            get { return _r905Data; }
            set { Set(() => R905Data, ref _r905Data, value); }
        }

        /// <summary>
        /// Holds every entry from the last load, including type "1" entries that never get a row,
        /// so they still go back with the submit; the getter never returns null.
        /// </summary>
        List<Quali> _loadList;
        public List<Quali> LoadList
        {
            get
            {
                if (_loadList == null)
                {
                    _loadList = new List<Quali>();
                }
                return _loadList;
            }
            set { Set(() => LoadList, ref _loadList, value); }
        }

        ObservableCollection<ShowLicenseInfoModel> _showList;
        public ObservableCollection<ShowLicenseInfoModel> ShowList
        {
            get
            {
                if (_showList == null)
                {
                    _showList = new ObservableCollection<ShowLicenseInfoModel>();
                }
                return _showList;
            }
            set { Set(() => ShowList, ref _showList, value); }
        }
        RelayCommand _newLicenseCmd;
        public RelayCommand NewLicenseCmd
        {
            get
            {
                return _newLicenseCmd ?? (_newLicenseCmd = new RelayCommand(() =>
                {
                    AddLicense();
                }));
            }
        }
        RelayCommand<ShowLicenseInfoModel> _delLicenseCmd;
        public RelayCommand<ShowLicenseInfoModel> DelLicenseCmd
        {
            get
            {
                return _delLicenseCmd ?? (_delLicenseCmd = new RelayCommand<ShowLicenseInfoModel>(license =>
                {
                    DeleteLicense(license);
                }));
            }
        }

        /// <summary>
        /// Removes the given row instance; deleting the last row leaves ShowList empty, and
        /// CheckData then rejects confirm until a row is added.
        /// </summary>
        void DeleteLicense(ShowLicenseInfoModel license)
        {
            ShowList.Remove(license);
        }

        /// <summary>
        /// The new row is blank, so it fails CheckData until it has a license code and a selected
        /// license type.
        /// </summary>
        void AddLicense()
        {
            ShowLicenseInfoModel newLicense = new ShowLicenseInfoModel();
            ShowList.Add(newLicense);
        }

        public LicenseInfoViewModel()
        {
            if (IsInDesignModeStatic)
            {
            }
            else
            {
            }
        }

        public override Task<bool> OnConfirm()
        {

            // The submit reports through a callback, so this source turns that callback into the
            // task the popup awaits; the early return and both callback branches each complete it.
            TaskCompletionSource<bool> result = new TaskCompletionSource<bool>();

            if (!CheckData())
            {
                result.SetResult(false);
                return result.Task;
            }

                // ToList passes a copy of the current rows, and the failure branch sets ErrorMsg
                // so the popup can show why it stayed open.
                QualifiManager.SubmitInfos(QualificationInfo, Authority, ShowList.ToList(), LoadList,
             (r, p) =>
            {
                if (r)
                {
                    result.SetResult(true);
                }
                else
                {
                    ErrorMsg = "提交失败";
                    result.SetResult(false);
                }
            });

            return result.Task;
        }

        protected override void OnInit()
        {
            base.OnInit();
        }
        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadData();
        }

        public bool CheckData()
        {
            // Checks run in order and stop at the first failure, so ErrorMsg holds only that
            // message. For example, with both text fields filled and rows [code "A", type chosen]
            // and [empty code], the third check fails because of the second row.
            bool result = true;

            if (string.IsNullOrEmpty(Authority))
            {
                ErrorMsg = "请输入完整的资质信息";
                result = false;
            }
            else if (string.IsNullOrEmpty(QualificationInfo))
            {
                ErrorMsg = "请输入完整的资质信息";
                result = false;
            }
            else if (ShowList.Count < 1 || ShowList.Any(p => string.IsNullOrEmpty(p.LicenseCode) || p.SelectedLicense.Key == null))
            {
                ErrorMsg = "请至少添加一个经营许可证（如：食品流通许可证）";
                result = false;
            }

            return result;
        }
        void LoadData()
        {
            QualifiManager.GetInfos((result, code, authority, data) =>
           {
               QualificationInfo = code;
               Authority = authority;
               LoadList = data;
               // The rows are built in a separate collection and assigned in one step, so the view
               // gets a single ShowList change notification instead of one per row.
               ObservableCollection<ShowLicenseInfoModel> showlist = new ObservableCollection<ShowLicenseInfoModel>();
               foreach (var quali in LoadList)
               {
                    // Entries of type "1" stay in LoadList but get no editable row here.
                    if (quali.type != "1")
                   {
                       ShowLicenseInfoModel model = new ShowLicenseInfoModel(quali);
                       showlist.Add(model);
                   }
                }
               ShowList = showlist;

               // A blank row is added when nothing was shown, so the user starts with one row to
               // fill in.
               if (ShowList.Count == 0)
               {
                   ShowLicenseInfoModel newLicense = new ShowLicenseInfoModel();
                   ShowList.Add(newLicense);
               }
           });
        }
    }
}
