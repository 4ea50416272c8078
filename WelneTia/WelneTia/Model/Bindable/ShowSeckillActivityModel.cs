/*
 * Models a seckill activity in several shapes, chosen by constructor: an empty one for adding, a
 * row from either of two list responses, or a detail from either of two detail responses. Each
 * non-empty constructor keeps the raw response in its own property, records the status, and writes
 * the name and times straight into the backing fields. The detail constructors also resolve the
 * channel from BaseManager.ChannelList. The seckill detail then fills ProdList, while the
 * promotion detail builds CacheShowProdList from its product IDs. IsUnOpen derives editability
 * from the start time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 秒杀活动：列表行（227016、229009）与新增、编辑、查看的活动（227015、229010）
    /// </summary>
    public class ShowSeckillActivityModel : BaseDataGridModel
    {
        private string _activityName;
        private DateTime? _activityStartTime;
        private DateTime? _activityEndTime;
        private Channel _selectedChannel;
        /// <summary>
        /// Starts as an empty collection, so ProdList is not null for the add and list-row
        /// constructors. Of the constructors, only the seckill-detail one replaces it.
        /// </summary>
        private ObservableCollection<ShowProdModel> _prodList = new ObservableCollection<ShowProdModel>();
        private bool _isShowOpButton;

        /// <summary>
        /// 新增活动
        /// </summary>
        public ShowSeckillActivityModel()
        {
        }

        /// <summary>
        /// 秒杀活动列表行
        /// </summary>
        public ShowSeckillActivityModel(R227016SeckillActivityList item, KeyValuePair<string, string> status, int sortIndex)
        {
            SeckillActivity = item;
            ActivityStatus = status;
            SortIndex = sortIndex;
            _activityName = item.ActivityName;
            _activityStartTime = item.StartTime.GetDateTime();
            _activityEndTime = item.EndTime.GetDateTime();
        }

        /// <summary>
        /// 活动管理列表里的活动
        /// </summary>
        public ShowSeckillActivityModel(R229009PromotionActivityList item, KeyValuePair<string, string> status, int sortIndex)
        {
            PromotionActivity = item;
            ActivityStatus = status;
            SortIndex = sortIndex;
            // Only this constructor sets the template; the others leave SeckillTemplate at its
            // enum default.
            SeckillTemplate = SeckillActivityEnum.ShowActivity;
            _activityName = item.activityName;
            _activityStartTime = item.startTime.GetDateTime();
            _activityEndTime = item.endTime.GetDateTime();
        }

        /// <summary>
        /// 秒杀活动详情
        /// </summary>
        public ShowSeckillActivityModel(R227015GetSeckillActivity detail, KeyValuePair<string, string> status)
        {
            SeckillActivityDetail = detail;
            ActivityStatus = status;
            _activityName = detail.ActivityName;
            _activityStartTime = detail.StartTime.GetDateTime();
            _activityEndTime = detail.EndTime.GetDateTime();
            // Matches the channel by name. When ChannelList is null or has no match, a placeholder
            // Channel holding only that name is used, so SelectedChannel is not left null.
            _selectedChannel = BaseManager.ChannelList?.FirstOrDefault(c => c.pricetypeName == detail.ChannelType) ?? new Channel { pricetypeName = detail.ChannelType };
            // A null detail list becomes an empty collection, and each entry is wrapped in a
            // ShowProdModel in its original order.
            _prodList = new ObservableCollection<ShowProdModel>((detail.List ?? new SeckillActivityDetail[0]).Select(p => new ShowProdModel(p)));
        }

        /// <summary>
        /// 活动管理中活动的详情；CacheShowProdList为活动里的商品（未选中），由页面按活动商品选中
        /// </summary>
        public ShowSeckillActivityModel(R229010GetPromotionActivityDetail detail, KeyValuePair<string, string> status)
        {
            PromotionActivityDetail = detail;
            ActivityStatus = status;
            _activityName = detail.activityName;
            _activityStartTime = detail.startTime.GetDateTime();
            _activityEndTime = detail.endTime.GetDateTime();
            // Here the channel is matched by pricetype ID instead of name, with the same fallback
            // to a placeholder that holds only the ID.
            _selectedChannel = BaseManager.ChannelList?.FirstOrDefault(c => c.pricetypeId == detail.pricetype) ?? new Channel { pricetypeId = detail.pricetype };
            // Distinct collapses repeated product IDs, so products with IDs A, A and B give two
            // models. Each ID is looked up in BaseManager.FullProdList, falling back to a Prod931
            // with only prodId set. ProdList is not filled here.
            CacheShowProdList = (detail.activityProds ?? new List<Activityprod>()).Select(p => p.prodId).Distinct()
                .Select(id => new ShowProdModel(BaseManager.FullProdList?.FirstOrDefault(p => p.prodId == id) ?? new Prod931 { prodId = id }))
                .ToList();
        }

        /// <summary>
        /// Whichever of these four is non-null shows which constructor built the model; the add
        /// constructor leaves all four null.
        /// </summary>
        public R227016SeckillActivityList SeckillActivity { get; private set; }
        public R227015GetSeckillActivity SeckillActivityDetail { get; private set; }
        public R229009PromotionActivityList PromotionActivity { get; private set; }
        public R229010GetPromotionActivityDetail PromotionActivityDetail { get; private set; }

        /// <summary>
        /// 活动状态
        /// </summary>
        public KeyValuePair<string, string> ActivityStatus { get; private set; }

        /// <summary>
        /// 列表中显示的模板（加活动、活动）
        /// </summary>
        public SeckillActivityEnum SeckillTemplate { get; set; }

        public string ActivityName
        {
            get { return _activityName; }
            set { Set(() => ActivityName, ref _activityName, value); }
        }

        public DateTime? ActivityStartTime
        {
            get { return _activityStartTime; }
            set { Set(() => ActivityStartTime, ref _activityStartTime, value); }
        }

        public DateTime? ActivityEndTime
        {
            get { return _activityEndTime; }
            set { Set(() => ActivityEndTime, ref _activityEndTime, value); }
        }

        /// <summary>
        /// 活动渠道
        /// </summary>
        public Channel SelectedChannel
        {
            get { return _selectedChannel; }
            set { Set(() => SelectedChannel, ref _selectedChannel, value); }
        }

        /// <summary>
        /// 活动商品
        /// </summary>
        public ObservableCollection<ShowProdModel> ProdList
        {
            get { return _prodList; }
            set { Set(() => ProdList, ref _prodList, value); }
        }

        /// <summary>
        /// 选择商品页面返回的商品列表，再次选择时带回
        /// </summary>
        public IList<ShowProdModel> CacheShowProdList { get; set; }

        /// <summary>
        /// 未开始的活动（开始时间未到）才可编辑
        /// </summary>
        public bool IsUnOpen
        {
            // Recomputed from DateTime.Now on every read. A null start time gives false, and a
            // start one minute ahead gives true until that minute passes.
            get { return ActivityStartTime.HasValue && ActivityStartTime.Value > DateTime.Now; }
        }

        /// <summary>
        /// 显示活动卡片上的操作按钮
        /// </summary>
        public bool IsShowOpButton
        {
            get { return _isShowOpButton; }
            set { Set(() => IsShowOpButton, ref _isShowOpButton, value); }
        }
    }
}
