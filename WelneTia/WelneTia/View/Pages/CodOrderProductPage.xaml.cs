/*
 * Page that builds its own view model and lets the Return key trigger that view model's confirm
 * command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    public partial class CodOrderProductPage : BasePage
    {
        public CodOrderProductPage()
        {
            InitializeComponent();
            DataContext = new CodOrderProductViewModel();
        }
        /// <summary>
        /// Casts DataContext back to the view model set in the constructor and executes ConfirmCmd
        /// with no parameter.
        /// </summary>
        private void Button_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ((CodOrderProductViewModel)this.DataContext).ConfirmCmd.Execute(null);
            }
        }
    }
}
