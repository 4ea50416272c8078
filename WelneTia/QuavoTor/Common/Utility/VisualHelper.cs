/*
 * Searches the WPF visual tree with VisualTreeHelper and reaches DataGrid rows and cells,
 * scrolling them into view when virtualization has not yet created their containers. Descendant
 * search is recursive and depth-first, adding each child before that child's own subtree. The
 * first-child and by-name lookups both filter that full list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 视觉树查找
    /// </summary>
    public static class VisualHelper
    {
        /// <summary>
        /// 由近及远的所有T类型父元素
        /// </summary>
        public static List<T> FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parents = new List<T>();
            // The start element itself is never included, and a null child gives an empty list.
            var parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null)
            {
                if (parent is T)
                    parents.Add((T)parent);
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parents;
        }

        /// <summary>
        /// 所有T类型子孙元素
        /// </summary>
        public static List<T> GetVisualChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            var children = new List<T>();
            // Elements that are not yet loaded or templated have no visual children, so results
            // reflect only what WPF has built.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T)
                    children.Add((T)child);
                // Recursion walks the whole subtree even when the caller needs only the first
                // match.
                children.AddRange(GetVisualChildren<T>(child));
            }
            return children;
        }

        /// <summary>
        /// 第一个T类型子孙元素
        /// </summary>
        public static T GetVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            return GetVisualChildren<T>(parent).FirstOrDefault();
        }

        public static T GetChildByName<T>(DependencyObject parent, string name) where T : FrameworkElement
        {
            return GetVisualChildren<T>(parent).FirstOrDefault(c => c.Name == name);
        }

        public static DataGridRow GetRow(DataGrid grid, int index)
        {
            if (index < 0 || index >= grid.Items.Count)
                return null;
            // With row virtualization, rows outside the viewport have no container, and this
            // returns null for them.
            var row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // 行未生成时先滚动到该行
                grid.UpdateLayout();
                grid.ScrollIntoView(grid.Items[index]);
                // May still be null if the row could not be generated.
                row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        public static DataGridCell GetCell(DataGrid grid, int rowIndex, int column)
        {
            var row = GetRow(grid, rowIndex);
            // Cells live in the row's DataGridCellsPresenter, which exists only once the row
            // template has been applied.
            var presenter = row == null ? null : GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(row);
            if (presenter == null)
                return null;
            var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            if (cell == null)
            {
                // Scrolls the column into view so that a horizontally virtualized cell is created,
                // then retries once.
                grid.ScrollIntoView(row, grid.Columns[column]);
                cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            }
            return cell;
        }
    }
}
