using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using QuavoTor.Common.Logging;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.View;

namespace QuavoTor.Service.Navigation
{
    /// <summary>
    /// 主页内页导航：在主页的 Frame 里按页面名、菜单项或菜单键打开页面；
    /// 要求缓存的页面（CacheRequired）按 ViewMapping.GetViewKey 留用
    /// </summary>
    public class PageNaviCacheService : IPageNaviService
    {
        private Frame _frame;
        private bool _navigating;
        private bool _clearBackStack;
        private bool _goingBack;
        private readonly Dictionary<string, BasePage> _pageCache = new Dictionary<string, BasePage>();

        /// <summary>
        /// 打开菜单项前通知（主菜单，子菜单）
        /// </summary>
        public event Action<MainMenu, SubMenu> PageNavigating;

        public List<MainMenu> MenuList { get; set; }

        public object CurrentPage
        {
            get { return _frame?.Content; }
        }

        public SubMenu CurrentSubMenu { get; private set; }

        public void SetFrame(Frame frame)
        {
            if (_frame != null)
            {
                _frame.Navigated -= Frame_Navigated;
            }
            _frame = frame;
            _frame.Navigated += Frame_Navigated;
        }

        /// <summary>
        /// 按菜单键（Page 或 Page-Param）找菜单项，找不到为 null
        /// </summary>
        public Tuple<MainMenu, SubMenu> FindMenu(string key)
        {
            var main = MenuList?.FirstOrDefault(m => m.Items != null && m.Items.Any(s => s.Key == key));
            return main == null ? null : Tuple.Create(main, main.Items.First(s => s.Key == key));
        }

        /// <summary>
        /// 打开菜单项的页面
        /// </summary>
        public void Navigate(SubMenu subMenu, DeliverModel parameter)
        {
            var main = MenuList?.FirstOrDefault(m => m.Items != null && m.Items.Contains(subMenu));
            CurrentSubMenu = subMenu;
            if (main != null)
            {
                PageNavigating?.Invoke(main, subMenu);
            }
            NavigateTo(subMenu.Page, ViewMapping.GetViewKey(subMenu.Page, subMenu.Param), parameter);
        }

        /// <summary>
        /// 按菜单键打开：是菜单项则按菜单项打开，否则按页面名
        /// </summary>
        public void NavigateBy(string key, DeliverModel parameter)
        {
            var menu = FindMenu(key);
            if (menu != null)
            {
                Navigate(menu.Item2, parameter);
            }
            else
            {
                Navigate(key, parameter);
            }
        }

        /// <summary>
        /// 按页面名打开（可带 -参数，如 ProdListPage-saler）
        /// </summary>
        public void Navigate(string path, DeliverModel parameter)
        {
            NavigateTo(path, ViewMapping.GetViewKey(path, parameter?.Key), parameter);
        }

        /// <summary>
        /// 返回上一页；上一页的 OnNavigatedTo 收到 Info 为 Consts.Deliver_Back 的参数
        /// </summary>
        public void GoBack()
        {
            if (_frame != null && _frame.CanGoBack)
            {
                (CurrentPage as BasePage)?.OnNavigatedFrom(null);
                _goingBack = true;
                _frame.GoBack();
            }
        }

        /// <summary>
        /// 清空返回记录（正在进行的导航完成后再清一次，免得刚离开的页面留在记录里）
        /// </summary>
        public void ClearBackStack(bool clearCache)
        {
            if (_navigating)
            {
                _clearBackStack = true;
            }
            RemoveBackEntries();
            if (clearCache)
            {
                _pageCache.Clear();
            }
        }

        /// <summary>
        /// 主页窗口的对话框服务
        /// </summary>
        public WindowDialogService GetDialogService()
        {
            return _frame == null ? null : (Window.GetWindow(_frame) as BaseWindow)?.DeliverContext?.DiaLogService;
        }

        private void NavigateTo(string path, string key, DeliverModel parameter)
        {
            if (_frame == null)
            {
                return;
            }
            BasePage page;
            if (!_pageCache.TryGetValue(key, out page))
            {
                // "ProdListPage-saler" 这样的页面名，类名在 '-' 之前；网址整个交给 GetView
                var name = path.StartsWith("http", StringComparison.CurrentCultureIgnoreCase) ? path : path.Split('-').First();
                page = ViewMapping.GetView(name) as BasePage;
                if (page == null)
                {
                    Logger.LogError("找不到页面：" + path);
                    return;
                }
                page.PageKey = key;
                page.Init(parameter);
            }
            (CurrentPage as BasePage)?.OnNavigatedFrom(parameter);
            page.OnNavigatedTo(parameter);
            if (page.CacheRequired)
            {
                _pageCache[key] = page;
            }
            else
            {
                _pageCache.Remove(key);
            }
            _navigating = true;
            _frame.Navigate(page);
        }

        private void Frame_Navigated(object sender, NavigationEventArgs e)
        {
            _navigating = false;
            if (_clearBackStack)
            {
                _clearBackStack = false;
                RemoveBackEntries();
            }
            if (_goingBack)
            {
                _goingBack = false;
                (e.Content as BasePage)?.OnNavigatedTo(new DeliverModel { Info = Consts.Deliver_Back, DiaLogService = GetDialogService() });
            }
        }

        private void RemoveBackEntries()
        {
            while (_frame != null && _frame.CanGoBack)
            {
                _frame.RemoveBackEntry();
            }
        }
    }
}
