/*
 * Wraps one store-related row for an editable data grid. It is built from one of several service
 * records, and the constructor used decides which record the row keeps. The Store950 path loads
 * the channel, driver, delivery-interval and store-tag lists, then ResetData copies the stored
 * values into the bound selections. Each editable setter calls CheckChanged, which compares the
 * current selections with the kept record and sets DataChanged. GetChangedModel,
 * GetDistributorModel and GetContractDriverModel turn the edits into request objects, so each
 * needs the matching record to have been supplied.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    public class ShowStoreModel : BaseDataGridModel
    {
        /// <summary>
        /// Constructors and ResetData write this field straight through Set, so loading initial
        /// values does not run CheckChanged; only the BelongChannel setter does.
        /// </summary>
        private Channel _belongChannel;
        private List<Channel> _channelSource;

        private Employee _selectedDriver;

        // 配送说明
        private string _dealerSalerAddress;

        public Store950 Info { get; set; }
        public SrBindStore BindingStore { get; set; }
        public DistributorInfo Distributor { get; set; }
        public R98001dealerFindBindStores sfaStore { get; set; }
        // 合同配送
        public R13004ContractDriverInfo ContractDriver { get; set; }

        // 配送频率
        private KeyValuePair<string, string> _selectedDaysInterval = new KeyValuePair<string, string>(string.Empty, string.Empty);
        /// <summary>
        /// Filled from the orderDeliverDefaultDaysInterval common dictionary in the Store950
        /// constructor; GetDaysInterval searches it by Key.
        /// </summary>
        private List<KeyValuePair<string, string>> _daysIntervalSource;

        // 门店标签
        private List<KeyValuePair<string, string>> _storeTagSource = new List<KeyValuePair<string, string>>();

        private string _salerPoiName;
        private string _salerName;
        private string _salerMobile;
        private string _salerPoiCode;

        public ShowStoreModel() { }

        /// <summary>
        /// Only this constructor sets Info and calls ResetData, so it is the only path that fills
        /// the edit selections; the other constructors leave Info null, and CheckChanged then
        /// compares nothing beyond the channel.
        /// </summary>
        public ShowStoreModel(Store950 info, List<Channel> channelList, List<Employee> deliverManList)
        {
            Info = info;

            StoreCode = info.salerPoiCode.ToString();
            StoreName = info.salerPoiName;
            SalerName = info.salerName;
            StoreMobile = info.salerMobile;

            ChannelSource = channelList;
            // Inserts a blank Employee at index 0 of the caller's own list before the shared
            // BaseManager.DeliverManlist is appended, so the caller's list is changed too;
            // GetDefaultDriver falls back to this first entry.
            deliverManList.Insert(0, new Employee());
            if (deliverManList != null)
            {
                deliverManList.AddRange(BaseManager.DeliverManlist);
            }
            DeliverManSource = deliverManList;

            DaysIntervalSource = BaseManager.CommonDicts["orderDeliverDefaultDaysInterval"];
            StoreTagSource = BaseManager.CommonDicts["storeTag"];

            IsWhiteList = "1" == Info?.relationStatus ? true : false;
            // Runs last because it reads ChannelSource, DeliverManSource, DaysIntervalSource and
            // StoreTagSource, all assigned above.
            ResetData();
        }

        /// <summary>
        /// Display-only row: copies the four text fields and sets no source lists, Info or
        /// selections.
        /// </summary>
        public ShowStoreModel(Store1113 info)
        {
            StoreCode = info.storeCode;
            StoreName = info.storeName;
            SalerName = info.salerName;
            StoreMobile = info.storeMobile;
        }

        public ShowStoreModel(R98001dealerFindBindStores info,int sortIndex)
        {
            this.sfaStore = info;
            this.SortIndex = sortIndex;

            // FirstOrDefault on a KeyValuePair list yields a pair with a null Key when nothing
            // matches, so an unknown offline value leaves IsOffLineStore false.
            this.OfflineStoreType = BaseManager.GetCommonDict("offlineSalerType").FirstOrDefault(p=>p.Key==info.offlineSalerType);
            this.OfflineType = BaseManager.GetCommonDict("offline").FirstOrDefault(p => p.Key == info.offline);
            this.IsOffLineStore = OfflineType.Key == "1";
        }
        
        /// <summary>
        /// Keeps only the record and its sort position; no text fields or selections are filled.
        /// </summary>
        public ShowStoreModel(SrBindStore item,int sortIndex)
        {
            this.BindingStore = item;
            this.SortIndex = sortIndex;
        }

        public ShowStoreModel(DistributorInfo info, int sortIndex, List<Channel> channelList)
        {
            this.SortIndex = sortIndex;
            this.Distributor = info;

            ChannelSource = channelList;
            // Selects the channel whose pricetypeId equals the distributor's; with no match, or a
            // null ChannelSource, BelongChannel stays null.
            Set(() => BelongChannel, ref _belongChannel, ChannelSource?.FirstOrDefault(c => c.pricetypeId == info.pricetypeId));
        }

        public ShowStoreModel(R13004ContractDriverInfo info, int sortIndex, List<Channel> channelList)
        {
            this.SortIndex = sortIndex;
            this.ContractDriver = info;

            ChannelSource = channelList;
            Set(() => BelongChannel, ref _belongChannel, ChannelSource?.FirstOrDefault(c => c.pricetypeId == info.pricetypeId));
        }

        /// <summary>
        /// Looks up the stored interval code in DaysIntervalSource by Key; when the stored code is
        /// null or empty, or the source list is missing, it returns the empty pair, the same value
        /// the field starts with.
        /// </summary>
        private KeyValuePair<string, string> GetDaysInterval(Store950 info)
        {
            // 不做编辑时，选中的SelectDaysInterval和上次数据一样
            if (!string.IsNullOrEmpty(info.orderDeliverDefaultDaysInterval) && DaysIntervalSource != null)
            {
                KeyValuePair<string, string>? match = DaysIntervalSource.FirstOrDefault(kv => kv.Key == info.orderDeliverDefaultDaysInterval);
                if (match.HasValue)
                {
                    return match.Value;
                }
            }
            return new KeyValuePair<string, string>(string.Empty, string.Empty);
        }

        /// <summary>
        /// Matches the stored driver id against each employee's custEmpId as a string, e.g. a
        /// stored "1024" picks the employee whose custEmpId is 1024; an unmatched id is logged and,
        /// like an empty id, falls back to the first entry, which in the Store950 path is the blank
        /// Employee.
        /// </summary>
        private Employee GetDefaultDriver(Store950 info)
        {
            Employee defaultDriver = null;
            if (!string.IsNullOrEmpty(info.orderDeliverDefaultDriver))
            {
                defaultDriver = DeliverManSource.FirstOrDefault(d => d.custEmpId?.ToString() == info.orderDeliverDefaultDriver);
                if (defaultDriver == null)
                {
                    QuavoTor.Common.Logging.Logger.LogError("Not found orderDeliverDefaultDriver :" + info.orderDeliverDefaultDriver);
                }
            }

            // 回退数据
            if (defaultDriver == null)
            {
                defaultDriver = DeliverManSource.FirstOrDefault();
            }

            return defaultDriver;
        }

        /// <summary>
        /// Set once in the Store950 constructor, true when relationStatus is "1"; ResetData does
        /// not recompute it.
        /// </summary>
        public bool IsWhiteList { get; set; }

        /// <summary>
        /// Grid edits go through this setter, which runs CheckChanged after storing so DataChanged
        /// follows every edit; SelectedDriver, SelectedStoreTag, SelectedDaysInterval and
        /// DealerSalerAddress work the same way.
        /// </summary>
        public Channel BelongChannel
        {
            get => _belongChannel;
            set
            {
                Set(() => BelongChannel, ref _belongChannel, value);
                CheckChanged();
            }
        }

        /// <summary>
        /// StoreCode through StoreMobile are display text and do not call CheckChanged.
        /// </summary>
        public string StoreCode
        {
            get => _salerPoiCode;
            set => Set(() => StoreCode, ref _salerPoiCode, value);
        }

        public string StoreName
        {
            get => _salerPoiName;
            set => Set(() => StoreName, ref _salerPoiName, value);
        }

        public string SalerName
        {
            get => _salerName;
            set => Set(() => SalerName, ref _salerName, value);
        }

        public string StoreMobile
        {
            get => _salerMobile;
            set => Set(() => StoreMobile, ref _salerMobile, value);
        }

        public List<Channel> ChannelSource
        {
            get => _channelSource;
            set => Set(() => ChannelSource, ref _channelSource, value);
        }

        public Employee SelectedDriver
        {
            get => _selectedDriver;
            set
            {
                Set(() => SelectedDriver, ref _selectedDriver, value);
                CheckChanged();
            }
        }

        /// <summary>
        /// Callback that OnSelected invokes when the row becomes selected, not when it is
        /// deselected.
        /// </summary>
        public System.Action<ShowStoreModel> OnSelectedAction;

        private bool _isOffLineStore;
        /// <summary>
        /// Stored flag set only in the R98001dealerFindBindStores constructor; IsOfflineStore below
        /// derives the same test from OfflineType on every read, so only that one follows later
        /// OfflineType changes.
        /// </summary>
        public bool IsOffLineStore
        {
            get { return _isOffLineStore; }
            set { Set(() => IsOffLineStore, ref _isOffLineStore, value); }
        }

        private KeyValuePair<string, string> _selectedStoreTag;
        public KeyValuePair<string, string> SelectedStoreTag
        {
            get { return _selectedStoreTag; }
            set
            {
                Set(() => SelectedStoreTag, ref _selectedStoreTag, value);
                CheckChanged();
            }
        }

        private KeyValuePair<string, string> _offlineStoreType;
        public KeyValuePair<string, string> OfflineStoreType
        {
            get { return _offlineStoreType; }
            set { Set(() => OfflineStoreType, ref _offlineStoreType, value); }
        }

        private KeyValuePair<string, string> _offlineType;
        public KeyValuePair<string, string> OfflineType
        {
            get { return _offlineType; }
            set { Set(() => OfflineType, ref _offlineType, value); }
        }
        public bool IsOfflineStore
        {
            get { return OfflineType.Key == "1"; }
        }
        // 配送员列表
        private List<Employee> _deliverManSource;
        /// <summary>
        /// GetDefaultDriver reads this list, so it must be assigned before ResetData runs.
        /// </summary>
        public List<Employee> DeliverManSource
        {
            get => _deliverManSource;
            set => Set(() => DeliverManSource, ref _deliverManSource, value);
        }

        public KeyValuePair<string, string> SelectedDaysInterval
        {
            get => _selectedDaysInterval;
            set
            {
                Set(() => SelectedDaysInterval, ref _selectedDaysInterval, value);
                CheckChanged();
            }
        }

        public List<KeyValuePair<string, string>> DaysIntervalSource
        {
            get => _daysIntervalSource;
            set => Set(() => DaysIntervalSource, ref _daysIntervalSource, value);
        }

        public List<KeyValuePair<string, string>> StoreTagSource
        {
            get => _storeTagSource;
            set => Set(() => StoreTagSource, ref _storeTagSource, value);
        }

        public string DealerSalerAddress
        {
            get => _dealerSalerAddress;
            set
            {
                Set(() => DealerSalerAddress, ref _dealerSalerAddress, value);
                CheckChanged();
            }
        }

        /// <summary>
        /// Sets DataChanged through a chain of comparisons that stops at the first difference, then
        /// hands fromVm to the base class. The channel test runs for every row kind; the address,
        /// driver, interval and tag tests run only when Info is present.
        /// </summary>
        public override void CheckChanged(bool fromVm = false)
        {

            // The channel is compared against the row's own source: Info, else Distributor, else
            // ContractDriver. Distributor and contract-driver rows edit only the channel.
            if (BelongChannel?.pricetypeId != (Info != null ? Info.pricetypeId : Distributor != null ? Distributor.pricetypeId : ContractDriver?.pricetypeId))
            {
                DataChanged = true;
            }
            else if (Info == null)
            {
                DataChanged = false;
            }
            else if (DealerSalerAddress != Info?.dealerSalerAddress)
            {
                DataChanged = true;
            }
            else if (SelectedDriver.custEmpId?.ToString() != Info?.orderDeliverDefaultDriver)
            {
                DataChanged = true;
            }
            else if (SelectedDaysInterval.Key != (Info?.orderDeliverDefaultDaysInterval == null ? string.Empty : Info?.orderDeliverDefaultDaysInterval))
            {
                // A null stored interval is treated as empty, so the empty pair that
                // GetDaysInterval returns for it counts as unchanged.
                DataChanged = true;
            }
            else if (SelectedStoreTag.Key != Info?.storeTag.ToString())
            {
                DataChanged = true;
            }
            else
            {
                DataChanged = false;
            }
            base.CheckChanged(fromVm);
        }

        /// <summary>
        /// Builds a request carrying salerPoiCode plus only the fields that differ from Info,
        /// following the same tests as CheckChanged; unchanged fields are left unassigned. Requires
        /// Info, which only the Store950 constructor sets.
        /// </summary>
        public StoreChannelModify GetChangedModel()
        {
            var result = new StoreChannelModify();
            result.salerPoiCode = $"{Info.salerPoiCode}";
            if (BelongChannel != null && BelongChannel.pricetypeId != Info.pricetypeId)
            {
                result.pricetypeId = BelongChannel.pricetypeId;
            }
            if (DealerSalerAddress != Info.dealerSalerAddress)
            {
                result.dealerSalerAddress = DealerSalerAddress;
            }
            if (SelectedDriver.custEmpId?.ToString() != Info.orderDeliverDefaultDriver)
            {
                // A driver with no custEmpId is sent as an empty string rather than skipped, so
                // clearing the driver is still reported.
                if (SelectedDriver.custEmpId == null)
                {
                    result.orderDeliverDefaultDriver = string.Empty;
                }
                else
                {
                    result.orderDeliverDefaultDriver = $"{SelectedDriver.custEmpId}";
                }
            }
            if (SelectedDaysInterval.Key != (Info.orderDeliverDefaultDaysInterval == null ? string.Empty : Info.orderDeliverDefaultDaysInterval))
            {
                result.orderDeliverDefaultDaysInterval = SelectedDaysInterval.Key;
            }
            // The tag is sent only when its Key parses as an integer, e.g. Key "3" against a
            // stored storeTag of 1 sets storeTag to 3; a non-numeric Key adds no storeTag.
            if (SelectedStoreTag.Key != $"{Info.storeTag}")
            {
                if (int.TryParse(SelectedStoreTag.Key, out int value))
                {
                    result.storeTag = value;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the edited channel onto a new DistributorInfo keyed by the original id and
        /// storeId; needs both BelongChannel and Distributor to be set.
        /// </summary>
        public DistributorInfo GetDistributorModel()
        {
            var result = new DistributorInfo()
            {
                pricetypeId = BelongChannel.pricetypeId,
                pricetypeName = BelongChannel.pricetypeName,
                id = Distributor.id,
                storeId = Distributor.storeId
            };
            return result;
        }

        /// <summary>
        /// Same as GetDistributorModel for a contract driver, keyed by the original mobile and
        /// storeId; needs BelongChannel and ContractDriver.
        /// </summary>
        public R13004ContractDriverInfo GetContractDriverModel()
        {
            var result = new R13004ContractDriverInfo()
            {
                pricetypeId = BelongChannel.pricetypeId,
                pricetypeName = BelongChannel.pricetypeName,
                mobile = ContractDriver.mobile,
                storeId = ContractDriver.storeId
            };
            return result;
        }

        /// <summary>
        /// Restores every selection from Info by writing the backing fields through Set, which
        /// bypasses the property setters, so none of their CheckChanged calls run. Needs Info and
        /// StoreTagSource to be non-null.
        /// </summary>
        public override void ResetData()
        {
            Set(() => BelongChannel, ref _belongChannel, ChannelSource?.FirstOrDefault(c => c.pricetypeId == Info.pricetypeId));

            Set(() => DealerSalerAddress, ref _dealerSalerAddress, Info.dealerSalerAddress);
            Set(() => SelectedDaysInterval, ref _selectedDaysInterval, GetDaysInterval(Info));
            Set(() => SelectedDriver, ref _selectedDriver, GetDefaultDriver(Info));
            // An unmatched tag yields a pair with a null Key.
            Set(() => SelectedStoreTag, ref _selectedStoreTag, StoreTagSource.FirstOrDefault(kv => kv.Key == Info.storeTag.ToString()));
        }


        /// <summary>
        /// Base selection handling runs first, then the callback fires for selection only.
        /// </summary>
        public override void OnSelected(bool value)
        {
            base.OnSelected(value);
            if (value)
            {
                OnSelectedAction?.Invoke(this);
            }
        }
    }
}
