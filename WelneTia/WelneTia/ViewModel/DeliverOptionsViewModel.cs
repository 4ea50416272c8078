/*
 * Drives the delivery-options popup for one or more orders. OnInit takes a single R917 order from
 * a detail page, or a list of order rows, fills the driver and day-interval choices, and restores
 * the interval and driver saved last time. OnConfirm turns callback-based manager calls into a
 * Task<bool> through a TaskCompletionSource. When every order has status "6" it confirms shipment.
 * Otherwise it requires a delivery date, saves the chosen interval and driver as defaults, and
 * confirms the orders with that date and driver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 订单配送选项：待确认订单选送货日期和司机后确认（7623），待发货订单确认发货（914）
    /// </summary>
    public class DeliverOptionsViewModel : BasePopViewModel
    {
        /// <summary>
        /// 待发货订单状态
        /// </summary>
        private const string WaittingSend = "6";

        /// <summary>
        /// Starts empty so OrderNos and IsDeliverConfirm can be evaluated before OnInit sets any
        /// orders.
        /// </summary>
        private List<R7911findPcOrderList> _orders = new List<R7911findPcOrderList>();
        private List<KeyValuePair<string, string>> _daysIntervalList;
        private KeyValuePair<string, string> _selectedDaysInterval;
        private DateTime? _deliverDate;
        private List<Employee> _deliverManList;
        private Employee _selectedDeliverMan;

        /// <summary>
        /// 要确认的订单
        /// </summary>
        public List<R7911findPcOrderList> Orders
        {
            get { return _orders; }
            set
            {
                Set(() => Orders, ref _orders, value);
                // OrderNos and IsDeliverConfirm are computed from Orders, so bindings on them are
                // notified whenever the list is replaced.
                RaisePropertyChanged(() => OrderNos);
                RaisePropertyChanged(() => IsDeliverConfirm);
            }
        }

        /// <summary>
        /// 订单编码，逗号分隔
        /// </summary>
        public string OrderNos
        {
            get { return string.Join(",", Orders.Select(p => p.orderNo)); }
        }

        /// <summary>
        /// 全部为待发货订单时确认发货，否则确认订单
        /// </summary>
        public bool IsDeliverConfirm
        {
            // An empty list gives false, and a single order with any other status switches the
            // whole batch to the order-confirm path.
            get { return Orders.Count > 0 && Orders.All(p => p.orderStatus == WaittingSend); }
        }

        /// <summary>
        /// 送货间隔天数
        /// </summary>
        public List<KeyValuePair<string, string>> DaysIntervalList
        {
            get { return _daysIntervalList; }
            set { Set(() => DaysIntervalList, ref _daysIntervalList, value); }
        }

        /// <summary>
        /// 选中的间隔天数，送货日期随之改为今天加这些天
        /// </summary>
        public KeyValuePair<string, string> SelectedDaysInterval
        {
            get { return _selectedDaysInterval; }
            set
            {
                Set(() => SelectedDaysInterval, ref _selectedDaysInterval, value);
                int days;
                // The key is a whole number of days, so key "2" moves the date to today plus 2. A
                // key that is not a number, or the null key of a default pair, leaves the date
                // unchanged.
                if (int.TryParse(value.Key, out days))
                {
                    DeliverDate = DateTime.Today.AddDays(days);
                }
            }
        }

        /// <summary>
        /// 送货日期
        /// </summary>
        public DateTime? DeliverDate
        {
            get { return _deliverDate; }
            set { Set(() => DeliverDate, ref _deliverDate, value); }
        }

        /// <summary>
        /// 送货司机
        /// </summary>
        public List<Employee> DeliverManList
        {
            get { return _deliverManList; }
            set { Set(() => DeliverManList, ref _deliverManList, value); }
        }

        public Employee SelectedDeliverMan
        {
            get { return _selectedDeliverMan; }
            set { Set(() => SelectedDeliverMan, ref _selectedDeliverMan, value); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // 订单详情页传来一个订单，订单列表传来选中的订单
            var detail = DeliverContext?.Info as R917;
            if (detail != null)
            {
                Orders = new List<R7911findPcOrderList>
                {
                    new R7911findPcOrderList { orderId = detail.orderId, orderNo = detail.orderNo, orderStatus = detail.orderStatus, printStatus = detail.printStatus, payStatus = detail.payStatus }
                };
            }
            else if (DeliverContext?.Info is IEnumerable<R7911findPcOrderList>)
            {
                Orders = (DeliverContext.Info as IEnumerable<R7911findPcOrderList>).ToList();
            }

            DeliverManList = BaseManager.DeliverManlist;
            DaysIntervalList = BaseManager.GetCommonDict(Consts.OrderDeliverDefaultDaysInterval);

            // 上次选的间隔天数和司机作为默认值
            var days = Config.LocalConfig.GetConfigValue(Consts.OrderDeliverDefaultDaysInterval);
            // When there is no saved value or it matches no entry, FirstOrDefault returns a
            // default pair whose key is null, the setter leaves the date alone, and the next check
            // falls back to today.
            SelectedDaysInterval = DaysIntervalList.FirstOrDefault(p => p.Key == days);
            if (DeliverDate == null)
            {
                DeliverDate = DateTime.Today;
            }
            var driver = Config.LocalConfig.GetConfigValue(Consts.OrderDeliverDefaultDriver);
            // The driver is matched by comparing custEmpId as a string with the saved value; with
            // no match, no driver is selected.
            SelectedDeliverMan = DeliverManList.FirstOrDefault(p => p.custEmpId?.ToString() == driver);
        }

        public override Task<bool> OnConfirm()
        {
            // Every path sets the result once. The returned task completes only when the manager
            // calls back, which is what lets the popup wait for the server.
            var tcs = new TaskCompletionSource<bool>();
            if (Orders.Count == 0)
            {
                DialogService.ShowMessage("请选择订单！", "提示");
                tcs.TrySetResult(false);
                return tcs.Task;
            }

            // Shipment confirmation skips the date check and does not save the interval and driver
            // defaults.
            if (IsDeliverConfirm)
            {
                OrderManager.DeliverConfirm(Orders.Select(p => new ShowOrderModel(p)).ToList(), onSuccess =>
                {
                    tcs.TrySetResult(true);
                }, onFailed =>
                {
                    DialogService.ShowMessage(onFailed, "提示");
                    tcs.TrySetResult(false);
                });
                return tcs.Task;
            }

            if (DeliverDate == null)
            {
                DialogService.ShowMessage("请选择送货日期！", "提示");
                tcs.TrySetResult(false);
                return tcs.Task;
            }

            // The defaults are saved before the request is sent, so they are kept even if the
            // confirmation fails.
            Config.LocalConfig.AddOrSetConfigValue(Consts.OrderDeliverDefaultDaysInterval, SelectedDaysInterval.Key ?? string.Empty);
            Config.LocalConfig.AddOrSetConfigValue(Consts.OrderDeliverDefaultDriver, SelectedDeliverMan?.custEmpId?.ToString() ?? string.Empty);

            // One timestamp taken on this machine is used for every order in the batch.
            var confirmDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            var orderNos = Orders.Select(p => new DealerConfirmOrderInfo { orderNo = p.orderNo, confirmDate = confirmDate }).ToList();
            // The driver id can be null when no driver is selected; the result of the callback
            // becomes the popup's result.
            OrderManager.OrderConfirm(DeliverDate.Value.ToTodayString(), SelectedDeliverMan?.custEmpId?.ToString(), Consts.Param_DeliverType_Pst, orderNos, (isSucc, msg, result) =>
            {
                if (!isSucc)
                {
                    DialogService.ShowMessage(msg, "提示");
                }
                tcs.TrySetResult(isSucc);
            });
            return tcs.Task;
        }
    }
}
