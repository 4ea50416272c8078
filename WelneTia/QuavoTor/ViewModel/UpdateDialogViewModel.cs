/*
 * Update pop-up. OnInit takes the package from Info or runs one update check, then sets Tips to
 * the new version or an up-to-date notice. Confirm starts the update only when a package is known.
 */
using System;
using System.Threading.Tasks;
using QuavoTor.Resource.strings;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 升级提示：参数 Info 为升级包信息（没有时检查一次），确定则启动升级程序
    /// </summary>
    public class UpdateDialogViewModel : BasePopViewModel
    {
        private UpdateInfo _updateInfo;
        private string _tips;

        public string Tips
        {
            get { return _tips; }
            set { Set(() => Tips, ref _tips, value); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            _updateInfo = DeliverContext?.Info as UpdateInfo;
            // When CheckUpdate returns false its out value is dropped, so the dialog offers no
            // update from a partial result.
            if (_updateInfo == null && !UpdateManager.CheckUpdate(out _updateInfo, new Version(Config.AppVersion)))
            {
                _updateInfo = null;
            }
            Tips = _updateInfo == null ? "已是最新版本" : string.Format(R.update_tips, _updateInfo.ver);
        }

        public override Task<bool> OnConfirm()
        {
            if (_updateInfo != null)
            {
                UpdateManager.UpdateApp(_updateInfo);
            }
            return Task.FromResult(true);
        }
    }
}
