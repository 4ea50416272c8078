using System.Windows.Controls;
using QuavoTor.Model.Bindable;

namespace QuavoTor.Service.Navigation
{
    /// <summary>
    /// SetFrame must be called before Navigate so there is a frame to navigate in.
    /// </summary>
    public interface IPageNaviService
    {
        /// <summary>
        /// 使用路径进行跳转
        /// </summary>
        /// <param name="path"></param>
        void Navigate(string path, DeliverModel parameter);

        /// <summary>
        /// 设置frame
        /// </summary>
        /// <param name="frame"></param>
        void SetFrame(Frame frame);
    }
}
