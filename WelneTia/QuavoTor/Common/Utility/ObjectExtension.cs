namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 对象扩展
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// 转为 T，类型不符时为 null
        /// </summary>
        public static T As<T>(this object obj) where T : class
        {
            return obj as T;
        }
    }
}
