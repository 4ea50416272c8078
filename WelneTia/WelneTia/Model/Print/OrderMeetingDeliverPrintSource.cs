/*
 * Print source for order-meeting deliveries. Each OrderMeetingPrintModel in orderList becomes one
 * OrderMeetingDeliverModel page, and it uses the "OrderMeeting" templates with no dealer
 * declaration and no header. PrintComplate raises OnPrintComplated only after a successful print
 * and then clears it. SubmitPrintStatusChanges sends the first order's id to
 * OrderMeetingManager.UpdatePrintStatusForDistribution and raises the same handler when that call
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;
using WelneTia.Model.Print;
using QuavoTor.Service.Printer;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Print
{
    public class OrderMeetingDeliverPrintSource : BasePrintSource
    {
        /// <summary>
        /// 所有打印订单集合
        /// </summary>
        public List<OrderMeetingPrintModel> orderList { get; set; }

        public override void GetData(Action<bool, string, IList<BasePrintData>> successAction)
        {
            // When orderList or successAction is null, nothing is invoked, so the caller gets no
            // response at all.
            if (orderList != null && successAction != null)
                successAction(true, "", LoadPrintData());
        }

        private List<BasePrintData> LoadPrintData()
        {
            List<BasePrintData> listPrintDatas = new List<BasePrintData>();
            // There is one page per list entry, in list order.
            foreach (var group in orderList)
            {
                OrderMeetingDeliverModel printData = new OrderMeetingDeliverModel(group);
                listPrintDatas.Add(printData);
            }
            return listPrintDatas;
        }

        public override List<PrintTemplateModel> GetPrintTemplates()
        {
            return PrintTemplateManager.GetTemplateList("OrderMeeting");
        }

        public override bool GetIsHasDealerDeclaration()
        {
            return false;
        }

        public override bool GetIsHasHeader()
        {
            return false;
        }

        /// <summary>
        /// 打印事件
        /// </summary>
        /// <param name="isPrinted"></param>
        public override void PrintComplate(bool isPrinted)
        {
            // A failed print does nothing here: the handler is neither called nor cleared.
            if (isPrinted)
            {
                OnPrintComplated?.Invoke(true);
                OnPrintComplated = null;
            }

        }

        public void SubmitPrintStatusChanges()
        {
            // Only the first entry's orderId is sent. An empty list, or a null or empty id, skips
            // the update entirely.
            if (!String.IsNullOrEmpty(orderList.FirstOrDefault()?.deliverOrder?.orderId))
            {
                OrderMeetingManager.UpdatePrintStatusForDistribution(
                    orderList.FirstOrDefault()?.deliverOrder?.orderId,
                     (isSucess, errorMsg, result) =>
                     {
                         // The handler fires only when the flag is true and errorMsg is null; any
                         // other reply leaves it set.
                         if (isSucess && errorMsg == null)
                         {
                             OnPrintComplated?.Invoke(true);
                             OnPrintComplated = null;
                         }
                     });
            }

        }


    }
}
