/*
 * Pop-up update dialog: loads its XAML, then binds a new UpdateDialogViewModel as its data
 * context.
 */
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// UpdateDialogPage 的交互逻辑
    /// </summary>
    public partial class UpdateDialogPage : BasePopPage
    {
        public UpdateDialogPage()
        {
            InitializeComponent();
            DataContext = new UpdateDialogViewModel();
        }
    }
}
