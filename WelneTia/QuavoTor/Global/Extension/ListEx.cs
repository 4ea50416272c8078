/*
 * Sequence helpers: an eager ForEach, conversion to an ObservableCollection for binding, and
 * de-duplication by key.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QuavoTor.Global.Extension
{
    /// <summary>
    /// 集合扩展
    /// </summary>
    public static class ListEx
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // Runs immediately and enumerates the source once.
            foreach (var item in source)
            {
                action(item);
            }
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }

        /// <summary>
        /// 按键去重，保留每个键的第一项
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            // GroupBy keeps keys in first-appearance order and items in source order, so the first
            // item of each key survives in original order. Execution is deferred until
            // enumeration.
            return source.GroupBy(keySelector).Select(g => g.First());
        }
    }
}
