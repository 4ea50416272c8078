/*
 * Code-behind for a user control that only loads its XAML layout and holds no state or logic.
 */
namespace WelneTia.View.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DataGridCellDetailControl.xaml
    /// </summary>
    public partial class DataGridCellDetailControl : UserControl
    {
        public DataGridCellDetailControl()
        {
            InitializeComponent();
        }
    }
}
