/*
 * Pop-up page for picking rows from a list bound to a SfaSrListViewModel, in single or multiple
 * selection mode. The mode flag starts false and can be turned on on load or on navigation. In
 * single mode, checking a box clears the others. On confirm, the selected rows are collected and
 * written to the caller's BackInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using QuavoTor.View;
using WelneTia.ViewModel;
using WelneTia.Model.Bindable;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SelectSrListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SelectSrListPage : BasePopPage
    {
        /// <summary>
        /// Read by the confirm and check handlers; false means only one row may be chosen or
        /// returned.
        /// </summary>
        bool SelectMult = false;//是否多选
        public SelectSrListPage()
        {
            InitializeComponent();
            DataContext = new SfaSrListViewModel(true);

            this.Loaded += new RoutedEventHandler(SelectSrListPage_Loaded);
        }

        void SelectSrListPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a DeliverPostBackSrModel context carries IsMultiple; any other context leaves
            // the flag unchanged.
            DeliverPostBackSrModel m = DeliverContext as DeliverPostBackSrModel;
            if (m != null)
            {
                SelectMult = m.IsMultiple;
            }
        }

        public override void OnNavigatedTo(object parameter)
        {
            base.OnNavigatedTo(parameter);
            // A true bool in Info turns multi-select on; any other value leaves the flag alone, so
            // this method never switches it back off.
            if (DeliverContext.Info is bool && (bool)DeliverContext.Info)
            {
                SelectMult = true;
            }
        }

        public override System.Threading.Tasks.Task<bool> OnConfirm()
        {
            bool result = false;

            List<ShowSrModel> backList = new List<ShowSrModel>();

            //取得选择的集合
            foreach (var m in ((SfaSrListViewModel)DataContext).ShowList)
            {
                if (m.IsSelected)
                {
                    backList.Add(m);

                    // In single mode the loop stops at the first selected row in list order, so
                    // with rows 2 and 5 checked only row 2 is returned.
                    if (!SelectMult)
                    {
                        break;
                    }
                }
            }

            if (backList.Count == 0)
            {
                DeliverContext.DiaLogService.ShowMessage("请先选择业代", "提示");
            }
            else
            {
                //传值回去
                if (DeliverContext is DeliverPostBackModel)
                {
                    // Multi mode returns the whole list and single mode just one item, so the
                    // runtime type of BackInfo depends on the mode.
                    if (SelectMult)
                    {
                        ((DeliverPostBackModel)DeliverContext).BackInfo = backList;
                    }
                    else
                    {
                        ((DeliverPostBackModel)DeliverContext).BackInfo = backList.First();
                    }
                }

                result = true;
            }


            // The result is already computed before the task starts; the task only wraps it,
            // giving false when nothing was selected.
            return System.Threading.Tasks.Task.Factory.StartNew(delegate()
            {
                return result;
            });
        }

        public override System.Threading.Tasks.Task<bool> OnCancle()
        {
            return base.OnCancle();
        }

        private void OnBrandSelected(ShowBrandModel brand)
        {
            // Acts only when ItemsSource is a List<ShowBrandModel>; otherwise nothing changes.
            var ds = srListDataGrid.ItemsSource as List<ShowBrandModel>;

            if (ds != null && brand != null)
            {
                //只选中一个
                ds.ForEach(b =>
                {
                    if (b != brand)
                    {
                        b.IsSelected = false;
                    }
                    else
                    {
                        //传回去
                        var p = DeliverContext as DeliverPostBackModel;
                        if (p != null)
                        {
                            p.BackInfo = brand;
                        }
                    }
                });
            }
        }

        //处理单选
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            var cb = (sender as CheckBox).DataContext as ShowSrModel;

            // Runs only for a checked ShowSrModel in single mode; every other selected row is
            // unchecked so just one stays selected.
            if (cb != null && cb.IsSelected && !SelectMult)
            {
                foreach (var m in ((SfaSrListViewModel)DataContext).ShowList)
                {
                    if (m.IsSelected && m != cb)
                    {
                        m.IsSelected = false;
                    }
                }
            }
        }
    }
}
