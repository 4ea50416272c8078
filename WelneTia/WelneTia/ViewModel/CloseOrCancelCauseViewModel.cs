/*
 * Collects a reason and a remark for changed order lines and submits them with the order. OnInit
 * takes the order from DeliverContext.Info into Deliver, requests the reason list from
 * OrderManager, and puts a placeholder with a null Key first in CauseList, then selects it.
 * OnConfirm refuses to go on while that placeholder is selected. It then turns each product in
 * Deliver.ShowList that is flagged DataChanged into a List915 entry stamped with the chosen reason
 * and remark, and calls SubmitOrderChanges. The Task it returns completes from that call's success
 * or failure callback.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using WelneTia.Logic.Manager;
using WelneTia.Model;
using WelneTia.Model.Bindable;
using QuavoTor.Model.Bindable;
using QuavoTor.ViewModel;
using QuavoTor.Logic.Manager;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 取消整单/修改原因类
    /// </summary>
    public class CloseOrCancelCauseViewModel : BasePopViewModel
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public CloseOrCancelCauseViewModel()
        {
            if (IsInDesignModeStatic)
            {

            }
        }

        /// <summary>
        /// 修改/取消原因列表
        /// </summary>
        private List<KeyValuePair<string, string>> _causeList;

        /// <summary>
        /// 添加备注
        /// </summary>
        private string _description;

        /// <summary>
        /// 未选择修改/取消原因
        /// </summary>
        private bool _notSelectedCause;

        /// <summary>
        /// 选择修改/取消原因
        /// </summary>
        private KeyValuePair<string, string> _selectedCause;

        /// <summary>
        /// 订单详情数据
        /// </summary>
        private DeliverProductsModel Deliver;

        /// <summary>
        /// 修改/取消原因列表
        /// </summary>
        public List<KeyValuePair<string, string>> CauseList
        {
            get { return _causeList; }
            set { Set(() => CauseList, ref _causeList, value); }
        }

        /// <summary>
        /// 设置添加备注
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        /// <summary>
        /// 设置未选择修改/取消原因
        /// </summary>
        public bool NotSelectedCause
        {
            get { return _notSelectedCause; }
            set { Set(() => NotSelectedCause, ref _notSelectedCause, value); }
        }

        /// <summary>
        /// 设置选择修改/取消原因
        /// </summary>
        public KeyValuePair<string, string> SelectedCause
        {
            get { return _selectedCause; }
            set
            {
                Set(() => SelectedCause, ref _selectedCause, value);
                // Any pair with a non-null Value clears the flag, including the placeholder, whose
                // Value is the prompt text; writing the backing field raises no change
                // notification for NotSelectedCause.
                if (value.Value != null)
                {
                    _notSelectedCause = false;
                }
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <returns></returns>
        public override Task<bool> OnCacnel()
        {
            return base.OnCacnel();
        }

        /// <summary>
        /// 确定
        /// </summary>
        /// <returns></returns>
        public override Task<bool> OnConfirm()
        {
            // The Task returned below stays pending until SubmitOrderChanges calls one of its two
            // callbacks, unless the reason check fails first.
            TaskCompletionSource<bool> taskSource = new TaskCompletionSource<bool>();

            //检查修改原因
            if (!CheckData())
            {
                DialogService.ShowMessage("请选择修改原因！", "提示");
                taskSource.TrySetResult(false);
                return taskSource.Task;
            }

            //拼接修改过的商品信息
            List<Model.Contract.List915> changes = new List<Model.Contract.List915>();
            // Only rows marked DataChanged are sent. For example, three products with one edited
            // produce a single entry, and with none edited an empty list is still submitted.
            foreach (ShowOrderProductModel product in Deliver.ShowList)
            {
                if (product.DataChanged == true)
                {
                    Model.Contract.List915 item = new Model.Contract.List915();
                    item.orderItemId = product.OrderProduct.orderItemId;
                    item.price = product.Price;
                    item.productId = product.OrderProduct.productId;
                    item.quantity = product.Quantity;
                    // Every entry carries the same reason Key and remark, taken from the pop-up
                    // and not from each product.
                    item.reasonCode = SelectedCause.Key;
                    item.reasonRemark = Description;
                    changes.Add(item);
                }
            }

            //调用修改接口
            OrderManager.SubmitOrderChanges(Deliver.OrderId, Deliver.Address, changes,
            (object onSuccess) =>
            {
                //修改成功，返回true
                taskSource.TrySetResult(true);
            },
            (string onFailed) =>
            {
                //修改失败，弹警告
                DialogService.ShowMessage(onFailed, "提示");
                // The failure path returns false, so the pop-up host can tell it apart from
                // success.
                taskSource.TrySetResult(false);
            });

            return taskSource.Task;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            // Uses a plain as-cast on DeliverContext.Info, so DeliverContext must be set, and
            // OnConfirm then iterates Deliver.ShowList.
            Deliver = DeliverContext.Info as DeliverProductsModel;
            CauseList = new List<KeyValuePair<string, string>>();
            // The callback appends every returned pair to CauseList without looking at IsSucess.
            OrderManager.GetCloseOrCancelCauseList((bool IsSucess, string ErrorMsg, List<KeyValuePair<string, string>> causeList) =>
            {
                foreach (KeyValuePair<string, string> item in causeList)
                {
                    CauseList.Add(item);
                }
            });
            // A null Key marks the placeholder. CheckData treats a null Key as no cause chosen, so
            // confirming with the placeholder selected shows the prompt and yields false.
            KeyValuePair<string, string> firstCause = new KeyValuePair<string, string>(null, "请选择修改原因");
            // Inserting at index 0 keeps the placeholder first, whether the reason callback has
            // already added its items or adds them later.
            CauseList.Insert(0, firstCause);
            SelectedCause = firstCause;
        }

        /// <summary>
        /// 加载
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            // When OnInit has already created the list, this branch is skipped and the dictionary
            // lookup never runs.
            if (_causeList == null)
            {
                _causeList = BaseManager.CommonDicts["updateReason"];
            }
        }

        #region 逻辑方法
        /// <summary>
        /// 检查是否已经选择修改/取消原因
        /// </summary>
        /// <returns>是/否</returns>
        private bool CheckData()
        {
            if (SelectedCause.Key == null)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
