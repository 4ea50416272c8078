/*
 * A window kept above other windows that passes left mouse presses from its HideTip handler on to
 * MouseDownHandler subscribers, leaving any hiding to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuavoTor.View.Controls
{
    /// <summary>
    ///     MsgBalloonWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MsgBalloonWindow
    {
        public MsgBalloonWindow()
        {
            InitializeComponent();
            Topmost = true;
        }

        public event MouseButtonEventHandler MouseDownHandler;

        private void HideTip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers the press is ignored.
            MouseDownHandler?.Invoke(sender, e);
        }
    }
}
