/*
 * View model that adds no state, commands or data loading; its constructor and both lifecycle
 * overrides only defer to the base class.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class AccountSettingsViewModel : BaseViewModel
    {
        public AccountSettingsViewModel()
        {
            if (IsInDesignModeStatic) { }
        }

        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
        }
    }
}
