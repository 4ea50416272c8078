using System;
using System.Collections.Generic;

namespace QuavoTor.Global.Extension
{
    /// <summary>
    /// 集合扩展
    /// </summary>
    public static class ListEx
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
