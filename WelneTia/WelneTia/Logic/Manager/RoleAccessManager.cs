/*
 * Has no members besides an empty constructor, so creating it does nothing.
 */
using WelneTia.Logic.ApiClient;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 角色权限管理
    /// </summary>
    public class RoleAccessManager
    {
        public RoleAccessManager()
        {
        }
    }
}
