/*
 * Code-behind that loads the page's XAML controls, then makes a newly created
 * OrderMeetingStoreViewModel, one per page instance, the source of its data bindings.
 */
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    ///     Interaction logic for OrderMeetingStorePage.xaml
    /// </summary>
    public partial class OrderMeetingStorePage
    {
        public OrderMeetingStorePage()
        {
            InitializeComponent();

            DataContext = new OrderMeetingStoreViewModel();
        }
    }
}
