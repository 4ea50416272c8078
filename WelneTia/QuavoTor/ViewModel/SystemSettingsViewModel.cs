/*
 * Base for the settings page: exposes visibility flags, the About Us data and a clear-cache
 * command, and leaves the work to virtual methods. LoadAboutUs runs each time OnLoaded runs.
 * ClearCacheCmd shows a success message only when ClearCefCookie returns true. The base methods do
 * nothing and return false, so the base page shows no message.
 */
using GalaSoft.MvvmLight.Command;
using QuavoTor.Model;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 系统设置视图模型：关于我们、清除网页缓存；起订金额与资质由子类提供
    /// </summary>
    public class SystemSettingsViewModel : BaseViewModel
    {
        private bool _isShowMyInfo;
        private bool _isShowMinOrderAmount;
        private AboutUsModel _aboutUs;
        private RelayCommand _clearCacheCmd;

        /// <summary>
        /// 是否显示资质声明
        /// </summary>
        public bool IsShowMyInfo
        {
            get { return _isShowMyInfo; }
            set { Set(() => IsShowMyInfo, ref _isShowMyInfo, value); }
        }

        /// <summary>
        /// 是否显示最小起订金额
        /// </summary>
        public bool IsShowMinOrderAmount
        {
            get { return _isShowMinOrderAmount; }
            set { Set(() => IsShowMinOrderAmount, ref _isShowMinOrderAmount, value); }
        }

        /// <summary>
        /// 关于我们
        /// </summary>
        public AboutUsModel AboutUs
        {
            get { return _aboutUs; }
            set { Set(() => AboutUs, ref _aboutUs, value); }
        }

        /// <summary>
        /// 清除网页缓存
        /// </summary>
        public RelayCommand ClearCacheCmd
        {
            get
            {
                return _clearCacheCmd ?? (_clearCacheCmd = new RelayCommand(() =>
                {
                    // No message is shown on failure. When DialogService is null, nothing is shown
                    // even on success.
                    if (ClearCefCookie())
                    {
                        DialogService?.ShowMessage("清除缓存成功！", "提示");
                    }
                }));
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadAboutUs();
        }

        /// <summary>
        /// 修改最小起订金额
        /// </summary>
        public virtual void UpdateMinAmount()
        {
        }

        protected virtual void LoadAboutUs()
        {
        }

        protected virtual bool ClearCefCookie()
        {
            return false;
        }
    }
}
