/*
 * Base window that shows one image with previous and next navigation. The constructor builds an
 * 800 by 600 centred window in which the image and two narrow buttons share one grid cell. Both
 * the buttons and the Left and Right keys call PrevImg and NextImg. Those methods do nothing here,
 * so stepping between images comes from subclasses.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using QuavoTor.Common.Utility;

namespace QuavoTor.View
{
    /// <summary>
    /// 图片预览窗口基类：显示一张图片，左右键或按钮切换上一张、下一张
    /// </summary>
    public class BaseImgWindow : BaseWindow
    {
        /// <summary>
        /// 当前图片对应的消息ID
        /// </summary>
        protected string _msgId;

        private readonly Image _image = new Image();

        public BaseImgWindow()
        {
            Width = 800;
            Height = 600;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var prev = new Button { Content = "<", Width = 40, HorizontalAlignment = HorizontalAlignment.Left };
            var next = new Button { Content = ">", Width = 40, HorizontalAlignment = HorizontalAlignment.Right };
            prev.Click += (s, e) => PrevImg();
            next.Click += (s, e) => NextImg();
            var grid = new Grid();
            grid.Children.Add(_image);
            grid.Children.Add(prev);
            grid.Children.Add(next);
            Content = grid;
            KeyDown += (s, e) =>
            {
                if (e.Key == Key.Left) PrevImg();
                else if (e.Key == Key.Right) NextImg();
            };
        }

        /// <summary>
        /// 显示图片；isHttp为网络图片时先下载到本地缓存
        /// </summary>
        public void SetSource(string path, string msgId, bool isHttp = false)
        {
            // The message ID is stored even when the path is empty, which clears the image.
            _msgId = msgId;
            if (string.IsNullOrEmpty(path))
            {
                _image.Source = null;
                return;
            }
            if (isHttp)
            {
                // Remote images load through the image cache, and the callback sets the source on
                // the UI thread. The old image stays visible until the new one arrives.
                ImageLoader.Current.Load(path, "ImageCache", uri => CommonHelper.InvokeOnUI(() => _image.Source = new BitmapImage(uri)));
            }
            else
            {
                // Local paths may be relative or absolute.
                _image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
            }
        }

        protected virtual void PrevImg()
        {
        }

        protected virtual void NextImg()
        {
        }
    }
}
