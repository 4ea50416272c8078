/*
 * Lets a client be configured and used in one expression, such as client.Set(c => c.op =
 * "1").Execute(). The action must not be null.
 */
using System;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 接口客户端的链式设置
    /// </summary>
    public static class ApiClientEx
    {
        /// <summary>
        /// 对客户端做设置后返回它本身，以便接着执行
        /// </summary>
        public static T Set<T>(this T client, Action<T> action) where T : class
        {
            action(client);
            return client;
        }
    }
}
