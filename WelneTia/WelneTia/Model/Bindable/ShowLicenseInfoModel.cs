/*
 * Represents one editable license row in a qualification list, with a type and a code. Built from
 * a saved Quali, it keeps that record and copies its type and code into the backing fields. Built
 * empty, LicenseInfo stays null. Each setter calls CheckChanged after Set, and CheckChanged
 * compares the current values with the saved record to set DataChanged.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract.Share;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 资质声明里的一条经营许可证：类型与编号；LicenseInfo 为已保存的资质，新加的为 null
    /// </summary>
    public class ShowLicenseInfoModel : BaseDataGridModel
    {
        private KeyValuePair<string, string> _selectedLicense;
        private string _licenseCode;

        public ShowLicenseInfoModel()
        {
        }

        public ShowLicenseInfoModel(Quali info)
        {
            // The fields are written directly rather than through the setters, so CheckChanged
            // does not run during construction.
            LicenseInfo = info;
            // If no dictionary entry has this key, FirstOrDefault yields a default pair with a
            // null Key. CheckChanged then counts the row as changed whenever info.type is not
            // null.
            _selectedLicense = BaseManager.GetCommonDict("quatificationTypes").FirstOrDefault(p => p.Key == info.type);
            _licenseCode = info.code;
        }

        public Quali LicenseInfo { get; private set; }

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
            // A new row, where LicenseInfo is null, never counts as changed. Editing a saved code
            // from A1 to A2 gives true, and setting it back to A1 gives false again.
            DataChanged = LicenseInfo != null && (LicenseInfo.type != SelectedLicense.Key || LicenseInfo.code != LicenseCode);
        }
    }
}
