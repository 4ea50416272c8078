/*
 * Code-behind that loads the page's XAML controls, then makes a newly created
 * OrderMeetingDeliverViewModel, one per page instance, the source of its data bindings.
 */
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    ///     Interaction logic for OrderMeetingDeliverPage.xaml
    /// </summary>
    public partial class OrderMeetingDeliverPage
    {
        public OrderMeetingDeliverPage()
        {
            InitializeComponent();

            DataContext = new OrderMeetingDeliverViewModel();
        }
    }
}
