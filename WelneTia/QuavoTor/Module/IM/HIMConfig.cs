using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuavoTor.Module.IM
{
    /// <summary>
    /// 惠聊配置：当前账号、本地文件夹、表情分类
    /// </summary>
    public static class HIMConfig
    {
        /// <summary>
        /// 惠聊账号（登录后取客户的 imuser）
        /// </summary>
        public static string Username { get; set; }

        /// <summary>
        /// 惠聊密码（登录后取客户的 impwd）
        /// </summary>
        public static string Password { get; set; }

        /// <summary>
        /// 截图、粘贴图片等本地文件的存放目录
        /// </summary>
        public static string DataFolder
        {
            get
            {
                Directory.CreateDirectory(Config.HIMCacheFolder);
                return Config.HIMCacheFolder;
            }
        }

        /// <summary>
        /// 表情面板的分类，Key 为 EmojiType
        /// </summary>
        public static List<TapItemModel> EmojiTypeItems { get; } = Enum.GetValues(typeof(EmojiType)).Cast<EmojiType>()
            .Select(t => new TapItemModel { TitlePair = new KeyValuePair<int, string>((int)t, t.ToString()) }).ToList();

        /// <summary>
        /// 位置标注页模板，{0} 为 "位置1&位置2"
        /// </summary>
        public static string WebMapHTML = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"/></head><body><div id=\"points\"></div><script>"
            + "var points = \"{0}\".split(\"&\");"
            + "for (var i = 0; i < points.length; i++) { var p = document.createElement(\"p\"); p.innerText = points[i]; document.getElementById(\"points\").appendChild(p); }"
            + "</script></body></html>";
    }

    /// <summary>
    /// 标签项
    /// </summary>
    public class TapItemModel
    {
        public KeyValuePair<int, string> TitlePair { get; set; }
    }
}
