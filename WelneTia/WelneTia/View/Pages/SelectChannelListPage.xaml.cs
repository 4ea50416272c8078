/*
 * Pop-up page for picking channels whose XAML binds to a ChanelEditeViewModel created with true,
 * and confirming always completes with true. When its Loaded handler runs, it wraps each entry of
 * BaseManager.ChannelList in a ShowChannelModel and shows the rows in the grid. For a
 * DeliverPostBackModel context, it hands the same list back through BackInfo so the caller sees
 * the grid's rows.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.ViewModel;
using QuavoTor.Logic.Manager;
using QuavoTor.View;
using System.Linq;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SelectChannelListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SelectChannelListPage : BasePopPage
    {
        public SelectChannelListPage()
        {
            InitializeComponent();
            this.DataContext = new ChanelEditeViewModel(true);
        }
        public override Task<bool> OnConfirm()
        {
            return Task.Factory.StartNew(() => {
                return true;
            });
        }
        private void SelectChannelListPage_Loaded(object sender, RoutedEventArgs e)
        {
            // A null ChannelList yields a null list for both the grid and BackInfo.
            List<ShowChannelModel> list = BaseManager.ChannelList?.Select(b => {
                ShowChannelModel model = new ShowChannelModel(b);
                return model;
            }).ToList();
            channelListDataGrid.ItemsSource = list;
            if (DeliverContext is DeliverPostBackModel)
            {
                (DeliverContext as DeliverPostBackModel).BackInfo = list;
            }
        }
    }
}
