/*
 * Gathers the filter inputs for the store list: source channel, offline store type, name, mobile,
 * city, county, village and street address, salesperson name or code, owning channel and status.
 * Every property stores through the base Set call. Text fields start null, while the pairs start
 * as default KeyValuePair values with a null Key and Value.
 */
using System.Collections.Generic;
using QuavoTor.Model;
using WelneTia.Model.Contract;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 门店列表筛选条件
    /// </summary>
    public class ShowStoreFilterModel : BaseModel
    {
        private KeyValuePair<string, string> _sourceChannel;
        /// <summary>
        /// 门店来源，Key为"0"时不按线下类型筛选
        /// </summary>
        public KeyValuePair<string, string> SourceChannel { get { return _sourceChannel; } set { Set(() => SourceChannel, ref _sourceChannel, value); } }

        private KeyValuePair<string, string> _salerType;
        /// <summary>
        /// 线下门店类型
        /// </summary>
        public KeyValuePair<string, string> SalerType { get { return _salerType; } set { Set(() => SalerType, ref _salerType, value); } }

        private string _storeName;
        public string StoreName { get { return _storeName; } set { Set(() => StoreName, ref _storeName, value); } }

        private string _storeMobile;
        public string StoreMobile { get { return _storeMobile; } set { Set(() => StoreMobile, ref _storeMobile, value); } }

        private string _city;
        public string City { get { return _city; } set { Set(() => City, ref _city, value); } }

        private string _county;
        public string County { get { return _county; } set { Set(() => County, ref _county, value); } }

        private string _village;
        public string Village { get { return _village; } set { Set(() => Village, ref _village, value); } }

        private string _storeAddr;
        public string StoreAddr { get { return _storeAddr; } set { Set(() => StoreAddr, ref _storeAddr, value); } }

        private string _srName;
        public string SrName { get { return _srName; } set { Set(() => SrName, ref _srName, value); } }

        private string _srCode;
        public string SrCode { get { return _srCode; } set { Set(() => SrCode, ref _srCode, value); } }

        /// <summary>
        /// Unlike the other fields, the channel starts as an empty Channel instance. Reading
        /// SelectedChannel's members therefore meets no null reference until something assigns
        /// null.
        /// </summary>
        private Channel _selectedChannel = new Channel();
        /// <summary>
        /// 所属渠道
        /// </summary>
        public Channel SelectedChannel { get { return _selectedChannel; } set { Set(() => SelectedChannel, ref _selectedChannel, value); } }

        private KeyValuePair<string, string> _selectedStatus;
        /// <summary>
        /// Unpicked, this is the default pair with a null Key and Value.
        /// </summary>
        public KeyValuePair<string, string> SelectedStatus { get { return _selectedStatus; } set { Set(() => SelectedStatus, ref _selectedStatus, value); } }
    }
}
