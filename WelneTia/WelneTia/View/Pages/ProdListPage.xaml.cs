/*
 * Shows a product grid bound to a new ProdListViewModel, with buttons that scroll a ScrollViewer
 * found inside lv. Selecting a row opens three of its cells for editing.
 */
using QuavoTor.Common;
using QuavoTor.Common.Utility;
using QuavoTor.View;
using WelneTia.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// ProdListPage.xaml 的交互逻辑
    /// </summary>
    public partial class ProdListPage : BasePage
    {
        /// <summary>
        /// Filled by the Loaded handler; while it is null, both scroll buttons do nothing.
        /// </summary>
        ScrollViewer sv;

        public ProdListPage()
        {
            InitializeComponent();
            DataContext = new ProdListViewModel();
            Loaded += ProdListPage_Loaded;
        }

        /// <summary>
        /// Moves left by 2 units and clamps at 0, so an offset of 1.5 becomes 0.
        /// </summary>
        private void Button_GoLeft(object sender, RoutedEventArgs e)
        {
            if (sv == null) return;
            double off = -2 + sv.HorizontalOffset;
            if (off < 0) { off = 0; }
            sv.ScrollToHorizontalOffset(off);
        }
        private void Button_GoRight(object sender, RoutedEventArgs e)
        {
            if (sv == null) return;
            double off = 2 + sv.HorizontalOffset;
            sv.ScrollToHorizontalOffset(off);
        }
        
        /// <summary>
        /// Does nothing when there is no selection (index below 0); otherwise puts columns 3, 6 and
        /// 8 of the selected row into edit mode, skipping any null cell.
        /// </summary>
        private void ProdDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((sender as DataGrid).SelectedIndex < 0) return;
            VisualHelper.GetRow(sender as DataGrid, (sender as DataGrid).SelectedIndex);

            var cell3 = VisualHelper.GetCell(sender as DataGrid, (sender as DataGrid).SelectedIndex, 3);
            if (cell3 != null) cell3.IsEditing = true;
            var cell6 = VisualHelper.GetCell(sender as DataGrid, (sender as DataGrid).SelectedIndex, 6);
            if (cell6 != null) cell6.IsEditing = true;
            var cell8 = VisualHelper.GetCell(sender as DataGrid, (sender as DataGrid).SelectedIndex, 8);
            if (cell8 != null) cell8.IsEditing = true;
        }

        /// <summary>
        /// Runs after loading, once lv's visual tree exists; sv keeps the result of the last
        /// lookup.
        /// </summary>
        void ProdListPage_Loaded(object sender, RoutedEventArgs e)
        {
            //查找控件
            sv = lv.FindName("sv") as ScrollViewer;
            sv = VisualHelper.GetChildByName<ScrollViewer>(lv, "sv");

            //查找视觉树不可以用FindName
            sv = VisualHelper.GetVisualChild<ScrollViewer>(lv);
        }
    }
}
