/*
 * Copies a sales rep's visit plan in a popup. Init builds a ShowSrCopyVisitPlanModel holding the
 * rep code taken from the delivered value. OnConfirm checks the model's input and then asks
 * SfaSrManager to copy the plan, completing the returned task from the API callback. If no rep
 * code was delivered, nothing is bound and confirming reports an error without calling the server.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using QuavoTor.Common.Utility;
using WelneTia.Logic;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SrCopyVisitTaskPage.xaml 的交互逻辑
    /// </summary>
    public partial class SrCopyVisitTaskPage : BasePopPage
    {
        public ShowSrCopyVisitPlanModel vm { get; set; }

        public SrCopyVisitTaskPage()
        {
            InitializeComponent();
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            if(DeliverContext.Info != null)
            {
                // The rep code is the delivered object's string form. Any non-null value is
                // accepted here.
                string srCode = DeliverContext.Info.ToString();
                vm = new ShowSrCopyVisitPlanModel
                {
                    SrCode = srCode
                };
                this.DataContext = vm;
            }
            else
            {
                // Without a rep code vm stays unset, so OnConfirm's null guard below rejects
                // confirmation.
                deliver.DiaLogService.ShowMessage("业代信息异常","提示");
            } 
        }

        public override Task<bool> OnConfirm()
        {
            TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();
            // This guard returns a finished false task straight away, before any validation or
            // network call.
            if (vm == null)
            {
                DeliverContext.DiaLogService.ShowMessage("业代信息异常", "提示");
                task.SetResult(false);
                return task.Task;
            }
            // An input failure is always reported as a date problem, whatever CheckInputData
            // actually checked.
            if(vm.CheckInputData())
            { 
                // 进行业代计划复制
                 SfaSrManager.SrCopyVisitPlan(vm, delegate (bool succ, string msg)
                 {
                     task.SetResult(succ);
                     CommonHelper.InvokeOnUI(() =>
                     {
                         if (succ)
                         {
                             DeliverContext.DiaLogService.ShowMessage("修改成功", "提示");
                         }
                         else
                         {
                             // An empty failure message from the server is replaced with a generic
                             // fallback, so the dialog never shows blank text.
                             if (string.IsNullOrEmpty(msg))
                             {
                                 msg = "保存失败";
                             }
                             DeliverContext.DiaLogService.ShowMessage(msg, "提示");
                         }
                     });
                 });
            }
            else
            {
                DeliverContext.DiaLogService.ShowMessage("请先选择正确的日期", "提示");
                task.SetResult(false);
            }
            return task.Task;
        }
    }
}
