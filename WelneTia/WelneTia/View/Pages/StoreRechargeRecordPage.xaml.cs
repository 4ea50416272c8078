/*
 * Store recharge record page. The code-behind only initialises the XAML and sets a fresh
 * StoreRechargeRecordViewModel as its data context.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    public partial class StoreRechargeRecordPage : BasePage
    {
        public StoreRechargeRecordPage()
        {
            InitializeComponent();
            this.DataContext = new StoreRechargeRecordViewModel();
        }
    }
}
