/*
 * Holds billing details as change-notifying string properties, together with a three-level
 * province, city and county picker. Picking a province or a city through its setter empties the
 * lists below it, seeds the list with a "-1" placeholder that it selects, and starts an
 * asynchronous region lookup whose results are appended to that list. The "-1" key ends the
 * cascade, so selecting a placeholder never starts a lookup. The two SetBillinginfo overloads copy
 * values from response objects into the properties: one copies mailing, invoice-type and company
 * data, the other only company and tax data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Model;
using QuavoTor.Logic.ApiClient;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using System.Collections.ObjectModel;

namespace WelneTia.Model.Bindable
{
    public class ShowBillinginfoModel : BaseModel
    {
        #region 成员变量
        private string _billingAmount;
        private string _addresser;
        private string _mailingArea;
        private string _addresserPhone;
        private string _mailingAddress;
        private string _billingItem;
        private string _regionCode;
        private string _billingType;
        private string _auditId;

        /// <summary>
        /// Starts as an empty list rather than null; no method here adds to it or reads it.
        /// </summary>
        private List<string> _ids = new List<string>();

        #endregion

        #region 属性

        public string BillingAmount { get { return _billingAmount; } set { Set(() => BillingAmount, ref _billingAmount, value); } }
        public string Addresser { get { return _addresser; } set { Set(() => Addresser, ref _addresser, value); } }
  
        public string AddresserPhone { get { return _addresserPhone; } set { Set(() => AddresserPhone, ref _addresserPhone, value); } }
         
        public string MailingArea { get { return _mailingArea; } set { Set(() => MailingArea, ref _mailingArea, value); } }
       
        public string MailingAddress { get { return _mailingAddress; } set { Set(() => MailingAddress, ref _mailingAddress, value); } }
        public string RegionCode { get { return _regionCode; } set { Set(() => RegionCode, ref _regionCode, value); } }
         
        public string BillingItem { get { return _billingItem; } set { Set(() => BillingItem, ref _billingItem, value); } }
           
        public string BillingType { get { return _billingType; } set { Set(() => BillingType, ref _billingType, value); } }
        public string AuditId { get { return _auditId; } set { Set(() => AuditId, ref _auditId, value); } }
          
        public List<string> Ids { get { return _ids; } set { Set(() => Ids, ref _ids, value); } }

        private string _companyName;
        /// <summary>
        /// 单位名称
        /// </summary>
        public string CompanyName { get { return _companyName; } set { Set(() => CompanyName, ref _companyName, value); } }
           
        private string _businessName;
        /// <summary>
        /// 营业执照名称
        /// </summary>
        public string BusinessName { get { return _businessName; } set { Set(() => BusinessName, ref _businessName, value); } }
        private string _taxNo;
        /// <summary>
        /// 税号
        /// </summary>
        public string TaxNo { get { return _taxNo; } set { Set(() => TaxNo, ref _taxNo, value); } }
        private string _openBank;
        /// <summary>
        /// 开户行
        /// </summary>
        public string OpenBank { get { return _openBank; } set { Set(() => OpenBank, ref _openBank, value); } }
        private string _accountNo;
        /// <summary>
        /// 开户账号
        /// </summary>
        public string AccountNo { get { return _accountNo; } set { Set(() => AccountNo, ref _accountNo, value); } }
        private string _businessRegAddress;
        /// <summary>
        /// 工商注册地址
        /// </summary>
        public string BusinessRegAddress { get { return _businessRegAddress; } set { Set(() => BusinessRegAddress, ref _businessRegAddress, value); } }
        private string _businessRegTel;
        /// <summary>
        /// 工商注册电话
        /// </summary>
        public string BusinessRegTel { get { return _businessRegTel; } set { Set(() => BusinessRegTel, ref _businessRegTel, value); } }

        /// <summary>
        /// These lists are cleared and refilled in place by GetAllRegionByCode rather than
        /// replaced, so anything bound to them keeps the same collection instance.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, string>> _provinceList = new ObservableCollection<KeyValuePair<string, string>>();
        public ObservableCollection<KeyValuePair<string, string>> ProvinceList { get { return _provinceList; } set { Set(() => ProvinceList, ref _provinceList, value); } }

        private ObservableCollection<KeyValuePair<string, string>> _cityList = new ObservableCollection<KeyValuePair<string, string>>();
        public ObservableCollection<KeyValuePair<string, string>> CityList { get { return _cityList; } set { Set(() => CityList, ref _cityList, value); } }

        private ObservableCollection<KeyValuePair<string, string>> _countyList = new ObservableCollection<KeyValuePair<string, string>>();
        public ObservableCollection<KeyValuePair<string, string>> CountyList { get { return _countyList; } set { Set(() => CountyList, ref _countyList, value); } }

        /// <summary>
        /// Null means no province is selected; a selection is a code-to-name pair taken from
        /// ProvinceList.
        /// </summary>
        private KeyValuePair<string, string>? _province;
        public KeyValuePair<string, string>? Province
        {
            get { return _province; }
            set
            {
                // Only keys are compared, so selecting the same region again does nothing and does
                // not reload the cities.
                if (value?.Key != _province?.Key)
                {
                    Set(() => Province, ref _province, value);
                    // Loads the cities under the new province's key. For the placeholder key "-1"
                    // the lookup returns at once, and a null selection still goes on with a null
                    // code.
                    GetAllRegionByCode(_province?.Key, RegionType.City);
                }
            }
        }

        private KeyValuePair<string, string>? _city;
        public KeyValuePair<string, string>? City
        {
            get { return _city; }
            set
            {
                if (value?.Key != _city?.Key)
                {
                    Set(() => City, ref _city, value);
                    // Loads the counties under the new city's key, with the same "-1" short-cut as
                    // the province setter.
                    GetAllRegionByCode(_city?.Key, RegionType.County);
                }
            }
        }

        private KeyValuePair<string, string>? _county;
        public KeyValuePair<string, string>? County
        {
            get { return _county; }
            set
            {
                // County is the lowest level, so a change is only stored and nothing is reloaded.
                if (value?.Key != _county?.Key)
                    Set(() => County, ref _county, value);
            }
        }
        /// <summary>
        /// Each placeholder uses the key "-1", which GetAllRegionByCode treats as the signal to
        /// stop.
        /// </summary>
        KeyValuePair<string, string> defaultProvince = new KeyValuePair<string, string>("-1", "所有省份");
        KeyValuePair<string, string> defaultCity = new KeyValuePair<string, string>("-1", "所有城市");
        KeyValuePair<string, string> defaultCounty = new KeyValuePair<string, string>("-1", "所有区县");

        /// <summary>
        /// Refills the list named by regionType with the children of regionCode. For example,
        /// ("11", City) clears CityList and CountyList, sets County to null, adds and selects the
        /// city placeholder, then asks the API for the regions under "11".
        /// </summary>
        public void GetAllRegionByCode(string regionCode, RegionType regionType)
        {
            ObservableCollection<KeyValuePair<string, string>> regionList;
            // Selecting a placeholder lands here, which stops the cascade from starting a lookup
            // for "-1".
            if (regionCode == "-1") return;
            switch (regionType)
            {
                case RegionType.Province:
                    regionList = ProvinceList;
                    regionList.Clear();
                    regionList.Add(defaultProvince);
                    // If the key changes, this re-enters the Province setter, which calls this
                    // method again with "-1" and returns at once.
                    Province = regionList.FirstOrDefault();
                    break;
                case RegionType.City:
                    regionList = CityList;
                    CityList.Clear();
                    // The county list gets no placeholder at this point, so after a province
                    // change it stays empty and County stays null until a city with a real key is
                    // chosen.
                    CountyList.Clear();
                    County = null;
                    regionList.Add(defaultCity);
                    // Selecting the city placeholder re-enters the City setter with key "-1", so
                    // no county lookup starts here.
                    City = regionList.FirstOrDefault();
                    break;
                case RegionType.County:
                    regionList = CountyList;
                    CountyList.Clear();
                    regionList.Add(defaultCounty);
                    County = regionList.FirstOrDefault();
                    break;
                default:
                    regionList = new ObservableCollection<KeyValuePair<string, string>>();
                    break;
            }
            // The API client receives the parent code whose child regions are to be listed.
            var apiClient = new W399RegionListApiClient
            {
                Code = regionCode
            };
            // The callback runs after the list has been reset, so fetched regions come after the
            // placeholder, which stays first. When GotData is false, the list holds only the
            // placeholder.
            apiClient.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    var resultValue = result.JData.list;
                    for (var i = 0; i < resultValue.Count(); i++)
                    {
                        // Each entry maps the region code to its display name, matching the key
                        // and value order used by the placeholders.
                        regionList.Add(new KeyValuePair<string, string>(resultValue[i].regionCode, resultValue[i].regionName));
                    }
                }
            }, true);
        }

        #endregion

        #region 方法

        /// <summary>
        /// 初始化实例
        /// </summary>
        public ShowBillinginfoModel()
        {

        }


        /// <summary>
        /// Fills the mailing, invoice and company fields from a billing record. BillingAmount, Ids
        /// and the region selections keep their current values.
        /// </summary>
        public void SetBillinginfo(R1003BillingInfo info)
        {
            Addresser = info.addresser;
            AddresserPhone = info.addresserPhone;
            MailingArea = info.mailingArea;
            MailingAddress = info.mailingAddress;
            RegionCode = info.regionCode;
            BillingItem = info.billingItem;
            // Any value other than "1", including null, gives 普票. For example, "1" gives 专票 and
            // "2" gives 普票.
            BillingType = info.billingType == "1" ? "专票" : "普票";
            AuditId = info.auditId;
            CompanyName = info.companyName;
            BusinessName = info.businessName;
            TaxNo = info.taxNo;
            OpenBank = info.openBank;
            AccountNo = info.accountNo;
            BusinessRegAddress = info.businessRegAddress;
            BusinessRegTel = info.businessRegTel;
        }


        /// <summary>
        /// Copies only the company, tax and bank fields, so the mailing, billing item and type
        /// fields keep whatever they held before.
        /// </summary>
        public void SetBillinginfo(List987 info)
        {
            CompanyName = info.companyName;
            BusinessName = info.businessName;
            TaxNo = info.taxNo;
            OpenBank = info.openBank;
            AccountNo = info.accountNo;
            BusinessRegAddress = info.businessRegAddress;
            BusinessRegTel = info.businessRegTel;
        }
        #endregion
    }
}
