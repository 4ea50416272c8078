/*
 * Base for exporters that write a list of items to a file. Each selector pairs a column title with
 * a function that extracts that column's value from an item. Generate runs Init, GreateHeader,
 * GreateBody and Save in that order. Subclasses override these hooks, which do nothing here.
 */
using System;
using System.Collections.Generic;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 文档导出基类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class ExportBase<T> where T : class
    {
        protected IList<T> DataToPrint;
        protected string FilePath = string.Empty;

        /// <summary>
        /// The constructor replaces this initial empty list with its argument, and that argument
        /// can be null.
        /// </summary>
        protected List<KeyValuePair<string, Func<T, object>>> Selectors = new List<KeyValuePair<string, Func<T, object>>>();
        public ExportBase(IList<T> dataSource, List<KeyValuePair<string, Func<T, object>>> selectors, string filePath)
        {
            this.Selectors = selectors;
            this.DataToPrint = dataSource;
            this.FilePath = filePath;
        }

        /// <summary>
        /// Returns true only if all four steps finish. An exception stops the remaining steps, is
        /// discarded, and makes the method return false, so callers cannot tell which step failed.
        /// </summary>
        public bool Generate()
        {
            try
            {
                Init();
                GreateHeader();
                GreateBody();
                Save();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 初始化各种数据、信息
        /// </summary>
        protected virtual void Init()
        {
        }

        /// <summary>
        /// 生成表头
        /// </summary>
        protected virtual void GreateHeader()
        {
        }

        /// <summary>
        /// 格式数据体
        /// </summary>
        protected virtual void GreateBody()
        {
        }

        protected virtual void Save()
        {
        }
    }
}
