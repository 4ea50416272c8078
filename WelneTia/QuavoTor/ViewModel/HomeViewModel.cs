/*
 * Drives the home screen's menu and inner-page navigation, and also declares a validation
 * attribute that compares two properties. The menu-tree selection, home and wallet commands all
 * funnel submenu choices into OnSubMenuSelected, which, through CommonHelper.InvokeOnUI, sets the
 * selection, navigates the shared HomeInnerPageService and clears its back stack. That service's
 * PageNavigating event flows back into Current_PageNavigating, which syncs the selected submenu,
 * the shown main menu and the submenu bar's visibility. The handler is attached in the constructor
 * and must be detached by Cleanup. CompareAttribute passes a value only when it equals another
 * named property on the same object.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.ViewModel;
namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 主页视图模型
    /// </summary>
    public class HomeViewModel : BaseViewModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string HomeTitle
        {
            get
            {
                return "惠 经 商";
            }
        }
        /// <summary>
        /// 惠经商
        /// </summary>
        public string AppTitle
        {
            get
            {
                return "惠经商";
            }
        }
        /// <summary>
        /// 是否为经销商
        /// </summary>
        public bool IsDealer
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 是否显示私信
        /// </summary>
        private bool _isShowHIM = true;
        /// <summary>
        /// 是否显示子菜单
        /// </summary>
        private bool _subMenuVisible = true;
        public HomeViewModel()
        {
            // Every inner navigation, whatever triggered it, reports back here so the selection
            // state follows the page actually shown; Cleanup removes this handler so the shared
            // service stops calling a discarded view model.
            ViewModelLocator.Common.HomeInnerPageService.PageNavigating += Current_PageNavigating;
        }
        /// <summary>
        /// 是否显示私信入口
        /// </summary>
        public bool IsShowHIM
        {
            get { return _isShowHIM; }
            set { Set(() => IsShowHIM, ref _isShowHIM, value); }
        }

        private bool _isShowHuiWallet;
        public bool IsShowHuiWallet
        {
            get { return _isShowHuiWallet; }
            set { Set(() => IsShowHuiWallet, ref _isShowHuiWallet, value); }
        }
        /// <summary>
        /// 返回首页命令
        /// </summary>
        private RelayCommand _goHomeCmd;

        /// <summary>
        /// 返回首页命令
        /// </summary>
        public RelayCommand GoHomeCmd
        {
            get
            {
                // Each command is built on first access and the same instance is returned
                // afterwards, so bindings share one command.
                return _goHomeCmd
                    ?? (_goHomeCmd = new RelayCommand(() =>
                    {
                        // Goes to the first submenu of the first main menu; First throws if
                        // MenuList is empty.
                        OnSubMenuSelected(ViewModelLocator.Common.MenuList.First().Items.FirstOrDefault());
                    }));
            }
        }
        /// <summary>
        /// 子菜单选择切换命令
        /// </summary>
        private RelayCommand<object> _itemSelectedCmd;
        /// <summary>
        /// 子菜单选择切换命令
        /// </summary>
        public RelayCommand<object> ItemSelectedCmd
        {
            get
            {
                return _itemSelectedCmd ?? (_itemSelectedCmd = new RelayCommand<object>((obj) =>
                {
                    // The parameter is expected to be a selection-changed event's
                    // RoutedPropertyChangedEventArgs; any other argument, or a NewValue that is
                    // neither menu type, is ignored.
                    var selected = obj as System.Windows.RoutedPropertyChangedEventArgs<object>;
                    if (selected != null)
                    {
                        if (selected.NewValue is MainMenu)
                        {
                            // A main menu goes to the virtual hook, which is empty here and does
                            // no navigation.
                            OnMainMenuSelected(selected.NewValue as MainMenu);
                        }
                        else if (selected.NewValue is SubMenu)
                        {
                            OnSubMenuSelected(selected.NewValue as SubMenu);
                        }
                    }
                }));
            }
        }

        private SubMenu _selectedSubMenu;
        public SubMenu SeletedSubMenu
        {
            get { return _selectedSubMenu; }
            set { Set(() => SeletedSubMenu, ref _selectedSubMenu, value); }
        }

        private RelayCommand _settingsCmd;
        public RelayCommand SettingsCmd
        {
            get
            {
                return _settingsCmd ?? (_settingsCmd = new RelayCommand(() =>
                {
                    // Opens the settings page as a slide-in popup and passes it this view model's
                    // DialogService.
                    DialogService.ShowSlidePopPage(@"SystemSettingsPage", DialogType.None, new DeliverModel() { DiaLogService = DialogService }, true);
                }));
            }
        }
        private RelayCommand _huiWalletCmd;
        /// <summary>
        /// HuiWalletCmd
        /// </summary>
        public RelayCommand HuiWalletCmd
        {
            get
            {
                return _huiWalletCmd ?? (_huiWalletCmd = new RelayCommand(() =>
                {
                    // Finds the main menu whose Id matches, then its submenu with that exact name,
                    // and navigates to it like a menu click.
                    var menu = ViewModelLocator.Common.MenuList.FirstOrDefault(m => m.Id == "_huiwallet").Items.FirstOrDefault(s => s.Name == "惠钱包");
                    OnSubMenuSelected(menu);
                }));
            }
        }

        public bool SubMenuVisible
        {
            get { return _subMenuVisible; }
            set { Set(() => SubMenuVisible, ref _subMenuVisible, value); }
        }

        private MainMenu _shownMainMenu;
        /// <summary>
        /// 正在显示的主菜单，子菜单栏列出它的子菜单
        /// </summary>
        public MainMenu ShownMainMenu
        {
            get { return _shownMainMenu; }
            set { Set(() => ShownMainMenu, ref _shownMainMenu, value); }
        }

        public override void Cleanup()
        {
            base.Cleanup();
            ViewModelLocator.Common.HomeInnerPageService.PageNavigating -= Current_PageNavigating;
        }

        protected override void OnInit()
        {
            base.OnInit();
            // The entry is shown only when all three BaseManager flags are false; for example,
            // IsWarehouse true alone gives false.
            IsShowHIM = !BaseManager.IsDst && !BaseManager.IsWarehouse && !BaseManager.IsVtc;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
        }

        private void Current_PageNavigating(MainMenu main, SubMenu sub)
        {
            // Assigns only on a real change, so bound controls get no redundant change
            // notification.
            if (sub != _selectedSubMenu)
            {
                SeletedSubMenu = sub;
            }
            // The submenu bar lists the shown main menu's submenus; after they change, the selected
            // submenu is raised again so the bar selects it among them.
            if (main != _shownMainMenu)
            {
                ShownMainMenu = main;
                RaisePropertyChanged(() => SeletedSubMenu);
            }
            // The submenu bar is hidden when the main menu has 0 or 1 items, so 1 item gives false
            // and 2 give true.
            SubMenuVisible = main.Items.Count > 1;
        }

        private static readonly object syncObj = new object();
        /// <summary>
        /// 主菜单切换时触发事件
        /// </summary>
        protected virtual void OnMainMenuSelected(MainMenu value)
        {
        }

        /// <summary>
        /// 子菜单切换时触发事件
        /// </summary>
        private void OnSubMenuSelected(SubMenu value)
        {
            // Runs on the UI thread because it changes bound properties and navigates pages.
            CommonHelper.InvokeOnUI(() =>
            {
                SeletedSubMenu = value;
                // The submenu's Key and Param travel to the target page in a DeliverModel together
                // with this view model's DialogService.
                ViewModelLocator.Common.HomeInnerPageService.Navigate(value, new DeliverModel() { Key = value.Key, Info = value.Param, DiaLogService = DialogService });
                // The back stack is cleared after each menu navigation, so menu switches do not
                // pile up history.
                ViewModelLocator.Common.HomeInnerPageService.ClearBackStack(false);
            }, 10);
        }
    }
    /// <summary>
    /// Valid when the decorated value equals, by object.Equals, the property named CompareTo on the
    /// same instance; two nulls count as equal.
    /// </summary>
    public class CompareAttribute : ValidationAttribute
    {
        public string CompareTo { get; set; }
        protected override System.ComponentModel.DataAnnotations.ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Looks up the other property by name on the runtime type of the object being
            // validated.
            var propertyInfo = validationContext.ObjectType.GetProperty(CompareTo);
            var propertyValue = propertyInfo.GetValue(validationContext.ObjectInstance, null);
            if (object.Equals(value, propertyValue))
            {
                return System.ComponentModel.DataAnnotations.ValidationResult.Success;
            }
            else
            {
                // On mismatch, the attribute's own ErrorMessage becomes the validation error.
                return new System.ComponentModel.DataAnnotations.ValidationResult(ErrorMessage);
            }
        }
    }
}
