/*
 * Fills a pop-up data grid with one row per brand from BaseManager.BrandList, numbered from 1, and
 * lets a header check box select or clear every row at once. When the caller passes a
 * DeliverPostBackModel, the same list object is handed back through BackInfo, so the selections
 * made in the grid are what the caller reads. Confirming always completes with true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SelectBrandListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SelectBrandListPage : BasePopPage
    {
        public SelectBrandListPage()
        {
            InitializeComponent();
            this.Loaded += SelectBrandListPage_Loaded;

        }
        public override Task<bool> OnConfirm()
        {
            return Task.Factory.StartNew(() => {
                return true;
            });
        }
        private void SelectBrandListPage_Loaded(object sender, RoutedEventArgs e)
        {
            List<ShowBrandModel> list = new List<ShowBrandModel>();
            int index = 0;
            // If BrandList is null the result is null and replaces the empty list above, so the
            // grid and BackInfo both get null. SortIndex is pre-incremented, so three brands get
            // 1, 2 and 3.
            list = BaseManager.BrandList?.Select(b => {
                ShowBrandModel model = new ShowBrandModel(b);
                model.SortIndex = ++index;
                model.OnSelectedAction = OnBrandSelected;
                return model;
            }).ToList();
            brandListDataGrid.ItemsSource = list;
            if (DeliverContext is DeliverPostBackModel)
            {
                (DeliverContext as DeliverPostBackModel).BackInfo = list;
            }
        }

        private void OnBrandSelected(ShowBrandModel brand)
        {
           
        }

        private void AllCheck_Checked(object sender, RoutedEventArgs e)
        {
            var brandsShowList = brandListDataGrid.ItemsSource as List<ShowBrandModel>;
            var checkBox = sender as CheckBox;
            if (brandsShowList != null && checkBox != null)
            {
                // An indeterminate (null) IsChecked counts as false and clears every row.
                brandsShowList.ForEach((b) => { b.IsSelected= checkBox.IsChecked == true; });
            }
        }
    }
}
