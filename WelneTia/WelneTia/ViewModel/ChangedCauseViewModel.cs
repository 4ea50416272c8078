/*
 * A popup view model that asks the user why delivered product lines were edited, then submits
 * those lines. OnInit must run before OnConfirm: it reads the delivery model from
 * DeliverContext.Info and builds the reason list from the "updateReason" dictionary, with a
 * placeholder entry first. OnConfirm refuses while the placeholder, whose key is null, is
 * selected. Otherwise it gathers each ShowList row marked DataChanged, stamps every row with the
 * chosen reason key and Description, and passes them to OrderManager.SubmitOrderChanges. The
 * returned task completes from the success or failure callback.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.Logic.Manager;
using QuavoTor.ViewModel;
using QuavoTor.Logic.Manager;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 修改送货清单
    /// </summary>
    public class ChangedCauseViewModel : BasePopViewModel
    {
        #region init

        public ChangedCauseViewModel()
        {
        }

        /// <summary>
        /// Assigned only in OnInit through an `as` cast; OnConfirm reads its ShowList, OrderId and
        /// Address.
        /// </summary>
        DeliverProductsModel Deliver;

        #endregion

        #region 绑定属性

        private List<KeyValuePair<string, string>> _causeList;

        public List<KeyValuePair<string, string>> CauseList
        {
            get { return _causeList; }
            set
            {
                this.Set(() => CauseList, ref _causeList,value);
            }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            set
            {
                this.Set(() => Description, ref _description, value);
            }
        }

        private bool _notSelectedCause;

        public bool NotSelectedCause
        {
            get { return _notSelectedCause; }
            set
            {
                this.Set(() => NotSelectedCause, ref _notSelectedCause, value);
            }
        }

        private KeyValuePair<string, string> _selectedCause;
        /// <summary>
        /// 已选中的修改原因
        /// </summary>
        public KeyValuePair<string, string> SelectedCause
        {
            get { return _selectedCause; }
            set
            {
                this.Set(() => SelectedCause, ref _selectedCause, value);

                // Writes the field directly, so bound views get no change notification for
                // NotSelectedCause. The placeholder's Value is non-null, so selecting it also
                // clears the flag.
                if (value.Value != null)
                {
                    _notSelectedCause = false;
                }
                
            }
        }

       
        #endregion

        #region 确认,取消 逻辑

        public override Task<bool> OnCacnel()
        {
            return base.OnCacnel();
        }

        public override Task<bool> OnConfirm()
        {
            // Bridges the callback-based submit to the Task the popup awaits; the result is set on
            // validation failure, success or failure.
            var tcs = new TaskCompletionSource<bool>();

            if (!CheckData())
            {
                DialogService.ShowMessage("请选择修改原因！", "提示");
                tcs.TrySetResult(false);
                return tcs.Task;
            }

            // Only edited rows are sent. For example, if 3 of 5 rows changed, three List915 items
            // go out, all with the same reasonCode and reasonRemark.
            var changedData = new List<List915>();
            foreach (var orderProduct in Deliver.ShowList)
            {
                if (orderProduct.DataChanged)
                {
                    changedData.Add(new List915()
                    {
                        orderItemId = orderProduct.OrderProduct.orderItemId,
                        price = orderProduct.Price,
                        productId = orderProduct.OrderProduct.productId,
                        quantity = orderProduct.Quantity,
                        reasonCode = SelectedCause.Key,
                        reasonRemark = Description
                    });
                }
            }

            OrderManager.SubmitOrderChanges(Deliver.OrderId, Deliver.Address, changedData,
                (object onSuccess) =>
                {
                    tcs.TrySetResult(true);
                },
                (string onFailed) =>
                {
                    DialogService.ShowMessage(onFailed, "提示");
                    tcs.TrySetResult(false);
                });

            return tcs.Task;
        }

        protected override void OnInit()
        {
            base.OnInit();


            Deliver = DeliverContext.Info as DeliverProductsModel;

            // Copies the dictionary entries into a new list, so inserting the placeholder at index
            // 0 leaves the shared BaseManager.CommonDicts list unchanged.
            CauseList = new List<KeyValuePair<string, string>>();

            KeyValuePair<string, string> defaultVal;

            foreach (var dict in BaseManager.CommonDicts["updateReason"])
            {
                CauseList.Add(dict);
            }

            // The null key is what CheckData treats as no selection, so confirming on this entry
            // shows the prompt and returns false.
            defaultVal = new KeyValuePair<string, string>(null, "请选择修改原因！");
            this.CauseList.Insert(0, defaultVal);


            SelectedCause = defaultVal;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Fallback that reuses the shared dictionary list directly. It has no placeholder and
            // is assigned to the field, so no change notification is raised.
            if (_causeList == null)
            {
                _causeList = BaseManager.CommonDicts["updateReason"];
            }
        }

        #endregion

        #region 逻辑处理

        /// <summary>
        /// 检验数据
        /// </summary>
        /// <returns></returns>
        private bool CheckData()
        {
            //是否选中修改原因
            if(_selectedCause.Key==null)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
