/*
 * Holds the main-menu list and the display name used by the home page, and owns the navigation
 * cache service for the home page's inner frame. UpdateMainMenuList reads the current user from
 * BaseManager and rebuilds the menu through ViewMapping. The MenuList setter then hands the same
 * list to HomeInnerPageService, so the service receives every list assigned here.
 */
using System.Collections.Generic;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Navigation;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 公共视图模型：主菜单与主页内页导航服务
    /// </summary>
    public class CommonViewModel : BaseViewModel
    {
        private List<MainMenu> _menuList;
        private string _currentUserName;

        /// <summary>
        /// 主页内页导航（主页的 Frame 由 FrameNaviControl 交给它）
        /// </summary>
        public PageNaviCacheService HomeInnerPageService { get; } = new PageNaviCacheService();

        /// <summary>
        /// 主菜单
        /// </summary>
        public List<MainMenu> MenuList
        {
            get { return _menuList; }
            set
            {
                Set(() => MenuList, ref _menuList, value);
                // This runs even when Set finds the value unchanged, so the navigation service is
                // handed the list on every assignment.
                HomeInnerPageService.MenuList = value;
            }
        }

        /// <summary>
        /// 当前登录的门店（经销商）名，没有时为账号
        /// </summary>
        public string CurrentUserName
        {
            get { return _currentUserName; }
            set { Set(() => CurrentUserName, ref _currentUserName, value); }
        }

        /// <summary>
        /// 按当前用户的权限、角色重建主菜单
        /// </summary>
        public void UpdateMainMenuList()
        {
            CurrentUserName = string.IsNullOrEmpty(BaseManager.CurrentUserStoreName) ? BaseManager.Username : BaseManager.CurrentUserStoreName;
            MenuList = ViewMapping.CreateMenu();
        }
    }
}
