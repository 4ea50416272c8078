/*
 * Holds the filter values for a statistics query as bindable properties, each setter passing the
 * property, its backing field and the new value to the base class's Set helper. The constructor
 * fills the channel list with two fixed entries and selects the first. ResetData puts the channel
 * back on the list's first entry and clears brand, product, both dates and both sale amounts. It
 * writes the backing fields through Set directly rather than through the setters.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable.Filter
{
    public class ShowDstStatisticsFilterModel : BaseModel
    {

        /// <summary>
        /// This initial empty collection is replaced by the constructor's new list before any item
        /// is added.
        /// </summary>
        private ObservableCollection<Channel> _channelList = new ObservableCollection<Channel>();
        private Channel _selectedChannel;
        private string _brandName;
        private string _prodName;
        private DateTime? _showBeginDate;
        private DateTime? _showEndDate;

        /// <summary>
        /// Null means no bound is given, and ResetData puts both amount bounds back to null.
        /// </summary>
        private double? _saleTotalAmountStart;
        private double? _saleTotalAmountEnd;

        /// <summary>
        /// StoreId has no counterpart in ResetData, so a store chosen once keeps its value across a
        /// reset.
        /// </summary>
        private string _storeId;

        /// <summary>
        /// Seeds two channels with pricetypeId "1" and "2" and selects the one with "1", so a new
        /// filter and a reset filter start from the same channel.
        /// </summary>
        public ShowDstStatisticsFilterModel()
        {
            ChannelList = new ObservableCollection<Channel>();
            ChannelList.Add(new Channel() { pricetypeId = "1", pricetypeName = "默认渠道" });
            ChannelList.Add(new Channel() { pricetypeId = "2", pricetypeName = "其他渠道" });
            SelectedChannel = ChannelList[0];
        }
        public string BrandName
        {
            get
            {
                return this._brandName;
            }
            set
            {
                base.Set(() => BrandName, ref _brandName, value);
            }
        }

        public string ProdName
        {
            get
            {
                return this._prodName;
            }
            set
            {
                base.Set(() => ProdName, ref _prodName, value);
            }
        }

        public string StoreId
        {
            get
            {
                return this._storeId;
            }
            set
            {
                base.Set(() => StoreId, ref _storeId, value);
            }
        }

        public DateTime? ShowBeginDate
        {
            get
            {
                return _showBeginDate;
            }
            set
            {
                base.Set(() => ShowBeginDate, ref _showBeginDate, value);
            }
        }

        public DateTime? ShowEndDate
        {
            get
            {
                return _showEndDate;
            }
            set
            {
                base.Set(() => ShowEndDate, ref _showEndDate, value);
            }
        }

        /// <summary>
        /// Replacing the list does not touch SelectedChannel, which keeps pointing at its old item
        /// until ResetData runs or a new selection is made.
        /// </summary>
        public ObservableCollection<Channel> ChannelList
        {
            get
            {
                return _channelList;
            }
            set
            {
                base.Set(() => ChannelList, ref _channelList, value);
            }
        }
        public Channel SelectedChannel
        {
            get
            {
                return _selectedChannel;
            }
            set
            {
                base.Set(() => SelectedChannel, ref _selectedChannel, value);
            }
        }

        public double? SaleTotalAmountStart
        {
            get
            {
                return _saleTotalAmountStart;
            }
            set
            {
                base.Set(() => SaleTotalAmountStart, ref _saleTotalAmountStart, value);
            }
        }

        public double? SaleTotalAmountEnd
        {
            get
            {
                return _saleTotalAmountEnd;
            }
            set
            {
                base.Set(() => SaleTotalAmountEnd, ref _saleTotalAmountEnd, value);
            }
        }

        /// <summary>
        /// FirstOrDefault gives null if ChannelList has been replaced with an empty collection,
        /// which leaves no channel selected.
        /// </summary>
        public void ResetData()
        {
            this.Set(() => SelectedChannel, ref _selectedChannel, ChannelList.FirstOrDefault());
            this.Set(() => BrandName, ref _brandName, null);
            this.Set(() => ProdName, ref _prodName, null);
            this.Set(() => ShowBeginDate, ref _showBeginDate, null);
            this.Set(() => ShowEndDate, ref _showEndDate, null);
            this.Set(() => SaleTotalAmountStart, ref _saleTotalAmountStart, null);
            this.Set(() => SaleTotalAmountEnd, ref _saleTotalAmountEnd, null);
        }
    }
}
