/*
 * Builds the page, binds it to a new OrderProductViewModel, and lets the Return key on a button
 * run the view model's confirm command.
 */
using System.Windows.Input;
using WelneTia.ViewModel;
using QuavoTor.View;
using QuavoTor.View.Controls;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// OrderProductPage.xaml 的交互逻辑
    /// </summary>
    public partial class OrderProductPage : BasePage
    {
        public OrderProductPage()
        {
            this.InitializeComponent();
            DataContext = new OrderProductViewModel();
        }

        /// <summary>
        /// Uses the preview key event, so Return is caught before the button processes the key
        /// itself; the command gets a null parameter.
        /// </summary>
        private void Button_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                (DataContext as OrderProductViewModel).ConfirmCmd.Execute(null);
            }
        }
    }
}
