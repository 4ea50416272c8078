/*
 * Holds only a bindable web page title; Set raises change notification so the bound window caption
 * follows it.
 */
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel.Pages
{
    /// <summary>
    /// 网页窗口：标题由网页设置
    /// </summary>
    public class HtmlWebViewModel : BaseViewModel
    {
        private string _webTitle;

        public string WebTitle
        {
            get { return _webTitle; }
            set { Set(() => WebTitle, ref _webTitle, value); }
        }
    }
}
