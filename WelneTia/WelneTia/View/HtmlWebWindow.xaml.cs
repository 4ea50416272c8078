/*
 * Shows a web page in WebCtrl: on load it picks a URL from DeliverContext and either sets it as
 * the start page or navigates to it, and it copies page titles raised from script into the
 * HtmlWebViewModel. Closing the window clears that title again. The back button falls back to the
 * inner page service once the control has no history left.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelneTia.Model;
using WelneTia.Model.Bindable;
using WelneTia.ViewModel;
using WelneTia.ViewModel.Pages;
using QuavoTor.Logic.Manager;
using QuavoTor.View;

namespace WelneTia.View
{
    public partial class HtmlWebWindow : BaseWindow
    {
        public HtmlWebWindow()
        {
            InitializeComponent();
            this.Loaded += HtmlWebPopupPage_Loaded;
            this.Closed += HtmlWebWindow_Closed;
        }

        HtmlWebViewModel _hwVM = null;
        void HtmlWebWindow_Closed(object sender, System.EventArgs e)
        {
            if (_hwVM != null)
                _hwVM.WebTitle = "";
        }

        void HtmlWebPopupPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is kept only when the DataContext has this type; otherwise _hwVM
            // stays null.
            if (this.DataContext is HtmlWebViewModel)
                _hwVM = (HtmlWebViewModel)this.DataContext;

            WebCtrl.LoadedCompleteEvent += new System.EventHandler((ss, ee) =>
            {
                if (WebCtrl.jsEvent != null)
                {
                    WebCtrl.jsEvent.OnSetWindowTitle += ObjectForJs_OnSetWindowTitle;
                }
            });

            string url = string.Empty;
            // A DeliverHtmlModel also hands its JsEvent to the control; keys starting with
            // TemplateWebPage, in any letter case, use the template URL builder; anything else
            // treats Info as a URL string.
            if (DeliverContext is DeliverHtmlModel)
            {
                var model = DeliverContext as DeliverHtmlModel;
                url = BaseManager.RemakeUrl(model?.Url);
                WebCtrl.LocalJsEvent = model.JsEvent;
            }
            else if (DeliverContext.Key != null && DeliverContext.Key.StartsWith("TemplateWebPage", System.StringComparison.CurrentCultureIgnoreCase))
            {
                url = BaseManager.RemakeTemplatePageUrl(DeliverContext.Info as string);
            }
            else
            {
                url = BaseManager.RemakeUrl(DeliverContext.Info as string);
            }

            //第一次启动，记录URL。再次启动，载入该URL.
            if (WebCtrl.StartUrl == null)
                WebCtrl.StartUrl = url;
            else
                WebCtrl.Navigate(url);
        }

        /// <summary>
        /// Relies on Loaded having found an HtmlWebViewModel.
        /// </summary>
        bool ObjectForJs_OnSetWindowTitle(string title)
        {
            _hwVM.WebTitle = title;
            return true;
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is no longer down, so that error is
                // swallowed.
                this.DragMove();
            }
            catch { }
        }

        private void RefreshBtn_Click(object sender, RoutedEventArgs e)
        {
            this.WebCtrl.Refresh(false);
        }

        private void BackBtn_Click(object sender, RoutedEventArgs e)
        {
            if (!this.WebCtrl.Back())
                QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GoBack();
        }
    }
}
