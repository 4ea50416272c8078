/*
 * Loads and shows one offline order's details in a pop-up page: Init takes the order id from the
 * delivered summary, shows progress while it is requested, then binds a detail model or reports
 * the failure message.
 */
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using QuavoTor.View;

namespace WelneTia.View.Pages {
    public partial class OfflineOrderDetailPage : BasePopPage {
        public OfflineOrderDetailPage() {
            InitializeComponent();
        }

        public override void Init(QuavoTor.Model.Bindable.DeliverModel deliver) {
            base.Init(deliver);
            // Any other Info type leaves the page unbound and sends no request.
            if (deliver.Info is WelneTia.Model.Bindable.ShowOfflineOrderModel) {
                progress.Visibility = System.Windows.Visibility.Visible;
                Logic.Manager.WarehouseManager.GetOfflineOrderDetail((deliver.Info as WelneTia.Model.Bindable.ShowOfflineOrderModel).Info.id, (result) => {
                    if (result.GotData()) {
                        this.DataContext = new Model.Bindable.ShowOfflineOrderDetailModel(result.data);
                    }
                    else {
                        DialogServiceInDeliver?.ShowMessage(result.subMessage, "提示");
                    }
                    // Runs after either branch, so progress is hidden whether or not data arrived.
                    progress.Visibility = System.Windows.Visibility.Collapsed;
                });
            }
        }
    }
}
