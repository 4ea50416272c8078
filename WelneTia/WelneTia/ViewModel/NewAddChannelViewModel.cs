/*
 * Collects a channel name in a pop-up and, on confirm, asks SalesChannelManager to add it. The
 * confirm task completes only when the manager's callback runs.
 */
using System.Threading.Tasks;
using WelneTia.Logic.Manager;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class NewAddChannelViewModel : BasePopViewModel
    {
        private string _channelName = string.Empty;
        public NewAddChannelViewModel()
        {
            if (IsInDesignMode) { }
        }

        public string ChannelName
        {
            get { return _channelName; }
            set { Set(() => ChannelName, ref _channelName, value); }
        }

        public override Task<bool> OnConfirm()
        {
            var task = new TaskCompletionSource<bool>();
            SalesChannelManager.NewAddChannel(this.ChannelName, (result, msg) =>
            {
                if (!result)
                {
                    DialogService.ShowMessage(msg, "提示");
                }
                // The result is true whether or not the add succeeded; a failure is reported only
                // through the message shown above.
                task.TrySetResult(true);
            });
            return task.Task;
        }
    }
}
