// 经销商后台替身：从客户端程序集（WelneTia）取它自己的东西——AES 密钥和各 REST 接口的返回类型。
// 密钥种子只在客户端代码里，这里不另写：取的是具体客户端类 GetAesKey() 的结果。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using QuavoTor.Logic.Manager;

namespace Stubs.Backend
{
    /// <summary>
    /// Reads the client assembly by reflection. AesKey calls the non-public GetAesKey of a new
    /// W102LoginApiClient, keeps its first 16 bytes and appends the bytes from 16 on of
    /// ParserManager.GetAesKey(salt, salt). ClassicReplyType and RestReplyType each build a map on
    /// their first call, from the tag read off an uninitialized instance of each class
    /// ClientClasses finds to its base's second type argument, skipping classes that throw; unknown
    /// tags give null.
    /// </summary>
    public static class ClientCode
    {
        static readonly Assembly Client = typeof(ParserManager).Assembly;

        /// <summary>
        /// 导航文件的密钥第二段，与 W_NaviApiClient 中的一致
        /// </summary>
        public const string NaviKeyPart = "http://www.vendor.example";

        /// <summary>
        /// ParserManager.GetAesKey(种子, salt) = MD5(种子) ++ MD5(salt)。
        /// 前一半取自客户端 GetAesKey() 的结果，后一半按给定的 salt 算。
        /// </summary>
        public static byte[] AesKey(string salt)
        {
            var type = Client.GetType("WelneTia.Logic.ApiClient.W102LoginApiClient");
            var method = type?.GetMethod("GetAesKey", BindingFlags.Instance | BindingFlags.NonPublic);
            if (method == null)
            {
                throw new InvalidOperationException("客户端程序集里还没有 BaseApiClient.GetAesKey，经典接口无法加解密");
            }
            var key = (byte[])method.Invoke(Activator.CreateInstance(type), null);
            return key.Take(16).Concat(ParserManager.GetAesKey(salt, salt).Skip(16)).ToArray();
        }

        static Dictionary<short, Type> _classicReplies;

        /// <summary>
        /// 经典接口（ApiTag）对应的返回类型 R，取自客户端的 BaseApiClient&lt;S,R&gt; 子类（同一 ApiTag 取先找到的）；未知的接口返回 null
        /// </summary>
        public static Type ClassicReplyType(short apiTag)
        {
            if (_classicReplies == null)
            {
                var map = new Dictionary<short, Type>();
                foreach (var (t, b) in ClientClasses("BaseApiClient`2", true))
                {
                    try
                    {
                        var tag = t.GetProperty("ApiTag", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                        var key = (short)tag.GetValue(FormatterServices.GetUninitializedObject(t));
                        if (!map.ContainsKey(key)) map[key] = b.GetGenericArguments()[1];
                    }
                    catch (Exception) { }
                }
                _classicReplies = map;
            }
            _classicReplies.TryGetValue(apiTag, out var r);
            return r;
        }

        /// <summary>
        /// 客户端里派生自该泛型基类的具体类，及该基类的构造类型
        /// </summary>
        static IEnumerable<(Type, Type)> ClientClasses(string baseName, bool closeGenerics = false)
        {
            Type[] types;
            try { types = Client.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (var c in types.Where(t => t.IsClass && !t.IsAbstract))
            {
                // 泛型的经典客户端（如 991 按返回内容取类型参数）按 object 封闭，取得它的接口号与返回类型
                var t = c;
                if (t.ContainsGenericParameters)
                {
                    if (!closeGenerics) continue;
                    try { t = t.MakeGenericType(t.GetGenericArguments().Select(a => typeof(object)).ToArray()); }
                    catch (Exception) { continue; }
                }
                var b = t.BaseType;
                while (b != null && !(b.IsGenericType && b.GetGenericTypeDefinition().Name == baseName))
                {
                    b = b.BaseType;
                }
                if (b != null)
                {
                    yield return (t, b);
                }
            }
        }

        static Dictionary<string, Type> _restReplies;

        /// <summary>
        /// REST 接口（RestApiTag，去掉首尾空格）对应的返回类型 R，取自客户端的 BaseRestApiClient&lt;S,R&gt; 子类；未知的接口返回 null
        /// </summary>
        public static Type RestReplyType(string restApiTag)
        {
            if (_restReplies == null)
            {
                var map = new Dictionary<string, Type>();
                foreach (var (t, b) in ClientClasses("BaseRestApiClient`2"))
                {
                    try
                    {
                        var tag = t.GetProperty("RestApiTag", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                        map[((string)tag.GetValue(FormatterServices.GetUninitializedObject(t))).Trim()] = b.GetGenericArguments()[1];
                    }
                    catch (Exception) { }
                }
                _restReplies = map;
            }
            _restReplies.TryGetValue(restApiTag, out var r);
            return r;
        }
    }
}
