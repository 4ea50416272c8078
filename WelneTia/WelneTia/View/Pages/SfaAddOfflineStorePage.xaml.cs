/*
 * Fills combo boxes on the offline-store form lazily, when the user presses on them. Plain
 * dictionary boxes fetch their items once from StoreManager.GetStoreInfoDict, keyed by the box's
 * Tag. Region boxes sit in a StackPanel as a chain, and each one loads the children of the region
 * selected in the box before it. loadedRegionParents records which parent code each box was last
 * filled from, so a changed parent triggers a reload.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.View.Controls;
using WelneTia.ViewModel;
using QuavoTor;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    public partial class SfaAddOfflineStorePage : BasePage
    {
        /// <summary>
        /// Maps each region combo box to the parent region code its current items were fetched
        /// with; the first box in a panel is stored with an empty code.
        /// </summary>
        private readonly Dictionary<ComboBox, string> loadedRegionParents = new Dictionary<ComboBox, string>();
        public SfaAddOfflineStorePage()
        {
            InitializeComponent();
            this.DataContext = new SfaAddOfflineStoreViewModel();
        }

        private void ComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // A box that already has ItemsSource is never refetched. Tag must be set, because it
            // is dereferenced.
            if (cb.ItemsSource == null)
            {
                StoreManager.GetStoreInfoDict(cb.Tag.ToString(), (result) => {
                    if (result.Ok)
                    {
                        cb.ItemsSource = result.JData.items;
                    }
                });
            }
        }

        private void LocationComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            StackPanel parent = cb.Parent as StackPanel;
            if (parent != null)
            {
                int index = parent.Children.IndexOf(cb);
                string previousRegionCode = string.Empty;
                // The first box has no predecessor, so it queries with an empty code.
                if (index != 0)
                {
                    previousRegionCode = ((parent.Children [index - 1] as ComboBox).SelectedItem as Region399)?.regionCode ?? string.Empty;
                }
                string loadedCode;
                // Example: the city list was loaded for province A and the user now picks B, so
                // the stored code differs and the list is fetched again. A box that has items but
                // no dictionary entry is not reloaded.
                if(cb.ItemsSource == null || (loadedRegionParents.TryGetValue(cb, out loadedCode) && loadedCode != previousRegionCode))
                {
                    // A later box whose predecessor has nothing selected is left unloaded.
                    if(index == 0 || !string.IsNullOrEmpty(previousRegionCode))
                        StoreManager.GetRegion(previousRegionCode, (result) => {
                            if (result.Ok)
                            {
                                // The code is recorded only on success, so a failed request leaves
                                // the box eligible for another try on the next press.
                                loadedRegionParents[cb] = previousRegionCode;
                                cb.ItemsSource = result.JData.list;
                            }
                        });
                }
            }
        }


    }
}
