/*
 * Page code-behind deriving from QuavoTor's BasePage that only loads its XAML layout.
 */
namespace WelneTia.View.Pages
{
    public partial class InfoPanelPage : QuavoTor.View.BasePage
    {
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public InfoPanelPage()
        {
            InitializeComponent();
        }

        #endregion
    }
}
