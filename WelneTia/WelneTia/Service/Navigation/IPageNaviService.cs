/*
 * Declares page navigation by path, passing a DeliverModel as the parameter, with the WPF Frame
 * that hosts the pages supplied through SetFrame.
 */
using WelneTia.Model.Bindable;
using System.Windows.Controls;
using System.Windows;

namespace WelneTia.Service.Navigation
{
    /// <summary>
    /// 导航服务
    /// </summary>
    public interface IPageNaviService
    {
        void Navigate(string path, DeliverModel parameter);
        void SetFrame(Frame frame);
    }

}
