using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract.Share;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 经营许可证行：类型与编号，与原资质比较判断是否修改
    /// </summary>
    public class ShowLicenseInfoModel : BaseDataGridModel
    {
        private KeyValuePair<string, string> _selectedLicense;
        private string _licenseCode;

        /// <summary>
        /// 新增的许可证
        /// </summary>
        public ShowLicenseInfoModel()
        {
        }

        /// <summary>
        /// 已有的资质
        /// </summary>
        public ShowLicenseInfoModel(Quali quali)
        {
            LicenseInfo = quali;
            ResetData();
        }

        /// <summary>
        /// 原资质，新增的为null
        /// </summary>
        public Quali LicenseInfo { get; set; }

        /// <summary>
        /// 许可证类型
        /// </summary>
        public KeyValuePair<string, string> SelectedLicense
        {
            get { return _selectedLicense; }
            set
            {
                Set(() => SelectedLicense, ref _selectedLicense, value);
                CheckChanged();
            }
        }

        /// <summary>
        /// 许可证编号
        /// </summary>
        public string LicenseCode
        {
            get { return _licenseCode; }
            set
            {
                Set(() => LicenseCode, ref _licenseCode, value);
                CheckChanged();
            }
        }

        public override void CheckChanged(bool fromVm = false)
        {
            DataChanged = LicenseInfo != null && (SelectedLicense.Key != LicenseInfo.type || LicenseCode != LicenseInfo.code);
            base.CheckChanged(fromVm);
        }

        public override void ResetData()
        {
            Set(() => SelectedLicense, ref _selectedLicense, BaseManager.GetCommonDict("quatificationTypes").FirstOrDefault(p => p.Key == LicenseInfo.type));
            Set(() => LicenseCode, ref _licenseCode, LicenseInfo.code);
            CheckChanged();
        }
    }
}
