/*
 * Hands out view models from the shared SimpleIoc container and registers a type the first time it
 * is asked for. GetViewModel returns one cached instance per type, while GetDesignViewModel does
 * so only in the designer and otherwise builds a fresh instance on every call.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 视图模型定位器基类：按类型从 SimpleIoc 取视图模型，未注册的类型按自身注册
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// 公共视图模型（菜单、主页内页导航）
        /// </summary>
        public static CommonViewModel Common
        {
            get
            {
                return GetViewModel<CommonViewModel>();
            }
        }

        /// <summary>
        /// 取单例视图模型
        /// </summary>
        protected static T GetViewModel<T>() where T : class
        {
            // Registering before resolving lets any concrete class be requested without prior
            // setup. A type already registered elsewhere is left as it is.
            if (!SimpleIoc.Default.IsRegistered<T>())
            {
                SimpleIoc.Default.Register<T>();
            }
            return SimpleIoc.Default.GetInstance<T>();
        }

        /// <summary>
        /// 设计器里取单例；运行时每次新建，同一页面的多个菜单项（如 OrderSpecialPage-1、-6）各用各的
        /// </summary>
        protected static T GetDesignViewModel<T>() where T : class
        {
            if (ViewModelBase.IsInDesignModeStatic)
            {
                // In the designer, every caller shares the cached instance.
                return GetViewModel<T>();
            }
            if (!SimpleIoc.Default.IsRegistered<T>())
            {
                SimpleIoc.Default.Register<T>();
            }
            // Each call returns a new object, so separate callers never share state.
            return SimpleIoc.Default.GetInstanceWithoutCaching<T>();
        }
    }
}
