/*
 * Runs a two-level MainMenu/SubMenu tree as an accordion and runs the bound SelectedCommand on
 * each selection change. Selecting a main item toggles its expansion and collapses every other
 * container. The last selected SubMenu is remembered, so reopening a collapsed main item that
 * holds it selects that sub item again. PageNavigating events from the home inner page service
 * move the expansion and selection to match the page. Whenever selection is set from code,
 * SelectedCommand is cleared around the change, so the nested OnSelectedItemChanged finds no
 * command to run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuavoTor.ViewModel;
using QuavoTor.Common.Utility;

namespace QuavoTor.View.Controls
{
    public class MyTreeView : TreeView
    {
        public static readonly DependencyProperty SelectedCommandProperty =
            DependencyProperty.Register("SelectedCommand", typeof(ICommand), typeof(MyTreeView), new PropertyMetadata(null));

        public MyTreeView()
        {
            // ViewModelLocator.Common is reached statically, so each instance subscribes when it
            // is constructed.
            ViewModelLocator.Common.HomeInnerPageService.PageNavigating += HomeInnerPageService_PageNavigating;
            this.Loaded += MyTreeView_Loaded;
        }
        public ICommand SelectedCommand
        {
            get
            {
                return (ICommand)GetValue(SelectedCommandProperty);
            }
            set
            {
                SetValue(SelectedCommandProperty, value);
            }
        }
        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // Expands every TreeViewItem found in the visual tree when the source is replaced,
            // then forces a layout pass.
            VisualHelper.GetVisualChildren<TreeViewItem>(this).ForEach(it => { it.IsExpanded = true; });
            UpdateLayout();
        }
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
        }

        /// <summary>
        /// Most recently selected SubMenu; it is kept while main items are selected and cleared
        /// when the selection is neither type.
        /// </summary>
        private SubMenu lastSubMenu;
        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue is MainMenu)
            {
                var selectedMain = e.NewValue as MainMenu;
                var items = QuavoTor.Common.Utility.VisualHelper.GetVisualChildren<TreeViewItem>(this);
                var newMainCtn = items.FirstOrDefault(i => i.DataContext == selectedMain);
                var oldSubCtn = items.FirstOrDefault(i => i.DataContext == lastSubMenu);

                // Example: the user picks sub S under main A, then picks main B, which collapses
                // A; picking A again finds A collapsed and holding S, so S is selected instead of
                // only expanding A.
                if (oldSubCtn != null && newMainCtn != null && !newMainCtn.IsExpanded && selectedMain.Items.Contains(lastSubMenu))
                {
                    var temp = SelectedCommand;
                    SelectedCommand = null;
                    // Raises a nested selection change that sets lastSubMenu; the outer call then
                    // still toggles A and runs the command for the main item.
                    oldSubCtn.IsSelected = true;
                    this.SelectedCommand = temp;
                }

                // The selected main container flips its expansion; every other container, main or
                // sub, is collapsed.
                foreach (var child in items)
                {

                    if (child.DataContext == e.NewValue)
                    {
                        child.IsExpanded = !child.IsExpanded;
                    }
                    else
                    {
                        child.IsExpanded = false;
                    }
                }
            }
            else if (e.NewValue is SubMenu)
            {

                lastSubMenu = e.NewValue as SubMenu;
            }
            else
            {
                lastSubMenu = null;
            }
            // Runs with the raw event args as its parameter, and is skipped while the command is
            // cleared.
            SelectedCommand?.Execute(e);
        }
        void HomeInnerPageService_PageNavigating(MainMenu main, SubMenu sub)
        {
            // Nothing to do when the navigated sub item is already selected.
            if (SelectedItem == sub) return;

            foreach (var item in VisualHelper.GetVisualChildren<TreeViewItem>(this))
            {

                if (item.DataContext == main)
                {
                    item.IsExpanded = true;
                }
                else
                {
                    item.IsExpanded = false;
                }

                // Only the matching sub container ends up selected; the other containers are
                // deselected as the loop passes them.
                if (item.DataContext == sub)
                {
                    var temp = SelectedCommand;
                    SelectedCommand = null;
                    item.IsSelected = true;
                    this.SelectedCommand = temp;
                }
                else
                {
                    item.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Handles clicks on a main item that is already the SelectedItem, where
        /// OnSelectedItemChanged does not run. Only MainMenu containers present at load whose
        /// template has an "itemGrid" Grid get the handler.
        /// </summary>
        private void MyTreeView_Loaded(object sender, RoutedEventArgs e)
        {
            var items = VisualHelper.GetVisualChildren<TreeViewItem>(this);
            foreach (var item in items)
            {
                if (item.DataContext is MainMenu)
                {
                    var itemMain = item.Template.FindName("itemGrid", item) as Grid;
                    if (itemMain != null)
                    {
                        itemMain.MouseDown += (s, ee) =>
                        {
                            var current = item.DataContext as MainMenu;

                            // Searched in the current tree, so items created after load are also
                            // found.
                            var oldSubCtn = VisualHelper.GetVisualChildren<TreeViewItem>(this).FirstOrDefault(i => i.DataContext == lastSubMenu);
                            if (item.DataContext == SelectedItem)
                            {
                                // Same redirect rule as in OnSelectedItemChanged: a collapsed main
                                // item holding the last sub item selects that sub item; otherwise
                                // the click toggles expansion.
                                if (oldSubCtn != null && !item.IsExpanded && current.Items.Contains(this.lastSubMenu))
                                {
                                    var temp = SelectedCommand;
                                    SelectedCommand = null;
                                    oldSubCtn.IsSelected = true;
                                    this.SelectedCommand = temp;
                                }
                                else
                                {

                                    item.IsExpanded = !item.IsExpanded;
                                }
                            }
                        };
                    }
                }
            }
        }
    }
}
