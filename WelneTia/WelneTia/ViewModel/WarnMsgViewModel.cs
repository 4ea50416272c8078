/*
 * Loads the important notices when the view loads and exposes them as a bound list. Resources
 * whose name ends with "标题" are dropped. Failures show a message dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class WarnMsgViewModel : BaseViewModel
    {
        private List<NoticeItem> _notices;

        public WarnMsgViewModel()
        {

            if (IsInDesignModeStatic) return;
        }

        public List<NoticeItem> Notices
        {
            get
            {
                // The getter always returns a list, even before the load finishes or after null is
                // assigned, so bindings never see null.
                if (_notices == null)
                {
                    _notices = new List<NoticeItem>();
                }
                return _notices;
            }
            set { Set(() => Notices, ref _notices, value); }
        }

        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            HomeManager.GetImportantNotice(onSuccess =>
            {
                // Resources whose name ends with "标题" are dropped. The filtered result replaces
                // the whole list, which raises change notification through Set.
                Notices = onSuccess.items.Where(p => !p.resname.EndsWith("标题")).ToList();
            }, onFailed =>
            {
                DialogService.ShowMessage(onFailed, "提示");
            });
        }
    }

}
