/*
 * Shows a set of web images that arrive through DeliverContext.Info when the page is initialised.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel.Pages
{

    public class ShowImageViewModel : BaseViewModel
    {
        private ObservableCollection<WebImageData> _showImages;
        public ObservableCollection<WebImageData> ShowImages
        {
            get { return _showImages; }
            set { Set(() => this.ShowImages, ref _showImages, value); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Any other Info, including null, leaves ShowImages unchanged, which is null on the
            // first init.
            if (DeliverContext.Info is List<WebImageData>)
            {
                ShowImages = ((List<WebImageData>)DeliverContext.Info).ToObservableCollection();
            }
        }
    }
}
