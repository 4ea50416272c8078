/*
 * Web page that rewrites a DeliverModel parameter's Info through BaseManager.RemakeTemplatePageUrl
 * before normal navigation, so the base page loads the rewritten address.
 */
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;

namespace WelneTia.View.Pages
{
    public class TemplateWebPage : HtmlWebPage
    {
        public override void OnNavigatedTo(object parameter)
        {
            if (parameter is DeliverModel)
            {
                (parameter as DeliverModel).Info = BaseManager.RemakeTemplatePageUrl((parameter as DeliverModel).Info.ToString());
            }
            // Runs after the rewrite, and other parameter types reach it unchanged.
            base.OnNavigatedTo(parameter);
        }
    }
}
