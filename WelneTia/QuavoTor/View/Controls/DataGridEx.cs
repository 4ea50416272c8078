/*
 * Attached properties that, when set to true on a DataGrid, wait for its Loaded event and then
 * wire the grid to its data context, which must be a BaseViewModel. Each column's DisplayIndex is
 * bound two-way to the matching ColumnIndexSource entry, so column order in the grid and in the
 * view model follow each other. The context's ValidationRules are then added as row validation
 * rules.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using QuavoTor.ViewModel;

namespace QuavoTor.View.Controls
{
    public class DataGridEx
    {
        public static DependencyProperty IsBindingSortProperty = DependencyProperty.RegisterAttached("IsBindingSort",
            typeof (bool), typeof (DataGridEx), new FrameworkPropertyMetadata(ValueChanged));

        public static DependencyProperty IsRuleVerifyProperty = DependencyProperty.RegisterAttached("IsRuleVerify",
            typeof (bool), typeof (DataGridEx), new FrameworkPropertyMetadata(ValueChanged));

        /// <summary>
        /// Both properties share this callback, so either one set to true schedules the full setup;
        /// setting false subscribes nothing and undoes nothing.
        /// </summary>
        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dg = (DataGrid) d;
            if ((bool) e.NewValue)
            {
                dg.Loaded += Dg_Loaded;
            }
        }

        private static void Dg_Loaded(object sender, RoutedEventArgs e)
        {
            var dg = (DataGrid) sender;
            // Unsubscribing at once makes the setup run once per subscription, even if the grid is
            // loaded again after re-entering the visual tree.
            dg.Loaded -= Dg_Loaded;
            if (dg.DataContext != null)
            {
                var context = (BaseViewModel) dg.DataContext;
                // Binding needs an entry for every column: with 3 columns and 5 entries, columns 0
                // to 2 bind to entries 0 to 2; with only 2 entries, no column is bound.
                if (context.ColumnIndexSource.Count >= dg.Columns.Count)
                {
                    try
                    {
                        for (int x = 0; x < dg.Columns.Count; x++)
                        {
                            var displayIndex = new Binding("ColumnIndex");
                            displayIndex.Source = context.ColumnIndexSource[x];
                            displayIndex.Mode = BindingMode.TwoWay;
                            BindingOperations.SetBinding(dg.Columns[x], DataGridColumn.DisplayIndexProperty,
                                displayIndex);
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure empties the source, while bindings already set on earlier
                        // columns stay in place.
                        context.ColumnIndexSource.Clear();
                    }
                }

                if (context.ValidationRules?.Count > 0)
                {
                    foreach (var item in context.ValidationRules)
                    {
                        dg.RowValidationRules.Add(item);
                    }
                }
            }
        }

        public static void SetIsBindingSort(DependencyObject target, bool value)
        {
            target.SetValue(IsBindingSortProperty, value);
        }

        public static bool GetIsBindingSort(DependencyObject target)
        {
            return (bool) target.GetValue(IsBindingSortProperty);
        }

        public static void SetIsRuleVerify(DependencyObject target, bool value)
        {
            target.SetValue(IsRuleVerifyProperty, value);
        }

        public static bool GetIsRuleVerify(DependencyObject target)
        {
            return (bool) target.GetValue(IsRuleVerifyProperty);
        }
    }
}
