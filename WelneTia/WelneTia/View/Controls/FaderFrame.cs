/*
 * A Frame with its navigation bar hidden; after each navigation it fades the page in by animating
 * opacity from 0 to 1 over 200 ms.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Navigation;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// 导航到新页面时淡入的 Frame；不显示导航栏
    /// </summary>
    public class FaderFrame : Frame
    {
        public FaderFrame()
        {
            NavigationUIVisibility = NavigationUIVisibility.Hidden;
            Navigated += (s, e) => BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(200)));
        }
    }
}
