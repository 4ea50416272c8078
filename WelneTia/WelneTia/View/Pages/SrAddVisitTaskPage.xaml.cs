/*
 * Adds or edits a visit task for a set of sales reps in a popup. Init binds either the delivered
 * ShowVisitTaskModel or a new one. OnConfirm validates it and then calls the edit API or the save
 * API, depending on which of the two Init received. ChooseSr_Click opens a nested multi-select
 * popup and copies the chosen reps back into the model, giving the task its target list. In each
 * API callback the returned task is completed first, and any message is then shown through
 * CommonHelper.InvokeOnUI.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using QuavoTor.Common.Utility;
using WelneTia.Logic;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SrAddVisitTaskPage.xaml 的交互逻辑
    /// </summary>
    public partial class SrAddVisitTaskPage : BasePopPage
    {
        public ShowVisitTaskModel vm { get; set; }

        public SrAddVisitTaskPage()
        {
            InitializeComponent();
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            // A null or non-ShowVisitTaskModel Info means "create"; in that case a fresh empty
            // model is bound.
            vm = DeliverContext.Info as ShowVisitTaskModel;
            if (vm == null)
            {
                vm = new ShowVisitTaskModel();
            }
            else
            {
                // An existing task arrives with IsEdit forced to false.
                vm.IsEdit = false;
            }
            this.DataContext = vm;
        }

        public override Task<bool> OnConfirm()
        {
            TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();
            string message = null;
            // CheckInput reports its reason through the ref parameter. That text is shown as-is
            // when validation fails.
            if (vm.CheckInput(ref message))
            {
                if (DeliverContext.Info is ShowVisitTaskModel)
                {
                    SfaSrManager.EditSrTaskList(vm, delegate (bool succ, string msg, object result)
                    {
                        // The result is set before the UI message is queued, so the caller is not
                        // held up by the dialog.
                        task.SetResult(succ);
                        CommonHelper.InvokeOnUI(() =>
                        {
                            if (succ)
                            {
                                DeliverContext.DiaLogService.ShowMessage("修改成功", "提示");
                            }
                            else
                            {
                                DeliverContext.DiaLogService.ShowMessage(msg, "提示");
                            }
                        });
                    }); 
                }
                else
                { 
                    // A successful create shows no message; only failures surface msg.
                    SfaSrManager.SaveSrTaskList(vm, delegate (bool succ, string msg, object obj)
                    {
                        task.SetResult(succ);
                        if (!succ)
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                DeliverContext.DiaLogService.ShowMessage(msg, "提示");
                            });
                        }
                    });
                }
            }
            else
            {
                task.SetResult(false);
                DeliverContext.DiaLogService.ShowMessage(message, "提示");
            }
            return task.Task;
        }

        private void ChooseSr_Click(object sender, RoutedEventArgs e)
        {
            // The current selection is passed as a new list from ToList, or null when the task has
            // no codes yet. IsMultiple lets the selection page return several reps.
            var deliver = new DeliverPostBackSrModel
            {
                DiaLogService = DialogServiceInDeliver,
                IsMultiple = true,
                SrCodeList = vm.Info?.srCodeList?.ToList()
            };
            DialogServiceInDeliver.ShowPopPage("SelectSrListPage", DialogType.OkCancle, deliver, true, "确定", "取消", true).ContinueWith(t =>
            {
                // A cancelled popup leaves SrNames and SrList unchanged.
                if (t.Result)
                {
                    if (deliver.BackInfo is IEnumerable<ShowSrModel>)
                    {
                        IEnumerable<ShowSrModel> list = deliver.BackInfo as IEnumerable<ShowSrModel>;
                        // The names come from each ShowSrModel's string form joined with commas.
                        // Two reps whose ToString gives "A" and "B" become "A,B".
                        vm.SrNames = string.Join(",", list);
                        vm.SrList = list;
                    }
                }
            });
        }
    }
}
