/*
 * A TreeView of MainMenu groups and SubMenu entries that keeps only the chosen group expanded,
 * remembers the last selected SubMenu and passes each selection change to SelectedCommand.
 * Selection changes come from user clicks, from the home page service's PageNavigating event, and
 * from mouse-downs on group headers wired up at Loaded. When the control selects an item itself,
 * it clears SelectedCommand around the IsSelected assignment. The nested OnSelectedItemChanged
 * then updates lastSubMenu without running the command.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Collections.Specialized;
using QuavoTor.Common.Utility;
using QuavoTor;

namespace WelneTia.View.Controls
{
    public class MyTreeView :TreeView
    {
        public static readonly DependencyProperty SelectedCommandProperty =
                DependencyProperty.Register("SelectedCommand", typeof(ICommand),
                typeof(MyTreeView), new PropertyMetadata(null));

        /// <summary>
        /// The SubMenu chosen most recently, kept so that reopening its collapsed group can select
        /// it again; it is cleared when the selection is neither a MainMenu nor a SubMenu.
        /// </summary>
        private SubMenu lastSubMenu ;
        public MyTreeView()
        {
            // Page navigation raised elsewhere is reflected in the tree through this handler, so
            // the highlighted entry follows the shown page.
            ViewModel.ViewModelLocator.Common.HomeInnerPageService.PageNavigating += HomeInnerPageService_PageNavigating;
            Loaded += MyTreeView_Loaded;
        }
      
        public ICommand SelectedCommand
        {
            get { return (ICommand)GetValue(SelectedCommandProperty); }
            set { SetValue(SelectedCommandProperty, value); }
        }

       

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // Expands every TreeViewItem that VisualHelper finds in the visual tree after a new
            // source is bound; UpdateLayout then forces a layout pass so the expanded children are
            // generated.
            VisualHelper.GetVisualChildren<TreeViewItem>(this).ForEach(it =>
            {
                it.IsExpanded = true;
            });
            this.UpdateLayout();
        }
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
        }
        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            var main = e.NewValue as MainMenu;
            if (main != null)
            {
                var items = VisualHelper.GetVisualChildren<TreeViewItem>(this);
                var item = items.FirstOrDefault(i => i.DataContext == main);
                var lastItem = items.FirstOrDefault(i => i.DataContext == lastSubMenu);
                // Example: the user picked SubMenu S in group G, then selected another group,
                // which collapsed G; selecting G again finds it collapsed with S inside, so S is
                // selected again.
                if (lastItem != null && item != null && !item.IsExpanded&&main.Items.Contains(lastSubMenu))
                {
                    var command = SelectedCommand;
                    // Without the null, the nested selection change would run the command for S as
                    // well as for G.
                    SelectedCommand = null;
                    lastItem.IsSelected = true;
                    SelectedCommand = command;
                }

                // Toggles the chosen group and collapses all others, so clicking an open group
                // closes it.
                foreach (var tvi in items)
                {
                    if (tvi.DataContext == e.NewValue)
                    {
                        tvi.IsExpanded = !tvi.IsExpanded;
                    }
                    else
                    {
                        tvi.IsExpanded = false;
                    }
                }
            }
            else if(e.NewValue is SubMenu)
            {
                lastSubMenu = e.NewValue as SubMenu;
            }
            else
            {
                lastSubMenu = null;
            }
            // Runs for every selection change, with the event arguments as the parameter, unless
            // the command is cleared.
            SelectedCommand?.Execute(e);

        }

        private void HomeInnerPageService_PageNavigating(MainMenu main, SubMenu sub)
        {
            // When the target entry is already selected, the tree is left as it is.
            if (SelectedItem == sub)
            {
                return;
            }
            // Expands only the target group and selects only the target entry, with the command
            // cleared so navigation does not re-trigger itself.
            foreach (var node in VisualHelper.GetVisualChildren<TreeViewItem>(this))
            {
                if (node.DataContext == main)
                {
                    node.IsExpanded = true;
                }
                else
                {
                    node.IsExpanded = false;
                }
                if (node.DataContext == sub)
                {

                    var command = SelectedCommand;
                    SelectedCommand = null;
                    node.IsSelected = true;
                    SelectedCommand = command;
                }
                else
                {
                    node.IsSelected = false;
                }
            }
        }


        /// <summary>
        /// Wires a MouseDown handler to each group header's "itemGrid" template part, because
        /// clicking an already selected item raises no SelectedItemChanged. The items list is
        /// captured once, here, so later containers are not covered.
        /// </summary>
        private void MyTreeView_Loaded(object sender, RoutedEventArgs e)
        {
            var items = VisualHelper.GetVisualChildren<TreeViewItem>(this);
            foreach (var item in items)
            {
                if (item.DataContext is MainMenu)
                {
                    var grid = item.Template.FindName("itemGrid", item) as Grid;
                    if (grid != null)
                    {
                        grid.MouseDown += (s, ee) =>
                        {
                            var main = item.DataContext as MainMenu;
                            var lastItem = items.FirstOrDefault(i => i.DataContext == lastSubMenu);

                            // lastItem is read only when it was found among the loaded items and
                            // lastSubMenu is one of the group's items.
                            if (lastItem != null && item.DataContext == SelectedItem && !item.IsExpanded && main.Items.Contains(lastSubMenu))
                            {
                                var command = SelectedCommand;
                                SelectedCommand = null;
                                lastItem.IsSelected = true;
                                SelectedCommand = command;
                            }
                            else if (item.DataContext == SelectedItem)
                            {
                                // Clicking the selected group otherwise just toggles it open or
                                // closed.
                                item.IsExpanded = !item.IsExpanded;
                            }
                        };
                    }
                }
            }

        }
    }
}
