/*
 * View model for a popup that edits two print page texts, a subtitle and a closing section, both
 * kept in local config. OnInit loads both values into the bound properties, and OnConfirm writes
 * them back and reports success as a bool task.
 */
using System;
using System.Threading.Tasks;
using QuavoTor.Common.Logging;

namespace QuavoTor.ViewModel.Pages
{
    public class AddPrintMessageViewModel : BasePopViewModel
    {
        private string _subTitle;
        private string _endContent;
        public AddPrintMessageViewModel()
        {
        }
        /// <summary>
        /// 打印页 副标题
        /// </summary>
        public string SubTitle
        {
            get { return _subTitle; }
            set { Set(() => SubTitle, ref _subTitle, value); }
        }
        /// <summary>
        /// 打印页 结尾页
        /// </summary>
        public string EndContent
        {
            get { return _endContent; }
            set { Set(() => EndContent, ref _endContent, value); }
        }
          
        public override Task<bool> OnConfirm()
        {
            // The result is set before returning, so the caller receives an already completed task
            // and no asynchronous work happens.
            TaskCompletionSource<bool> taskResult = new TaskCompletionSource<bool>();
            try
            {
                // The writes run in order. If the second one throws, the first value stays saved
                // even though the result is false.
                Config.LocalConfig.AddOrSetConfigValue(Consts.APP_Print_SubTitle, SubTitle);
                Config.LocalConfig.AddOrSetConfigValue(Consts.APP_Print_EndContent, EndContent);
                taskResult.SetResult(true);
            }
            catch (Exception ex)
            {
                // The exception is logged and turned into a false result instead of reaching the
                // caller.
                Logger.Log(LogType.Exception, "用户添加纸张异常", ex);
                taskResult.SetResult(false);
            }

            return taskResult.Task;
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Assigning through the properties raises change notification, so bound fields show
            // the stored values.
            SubTitle = Config.LocalConfig.GetConfigValue(Consts.APP_Print_SubTitle);
            EndContent = Config.LocalConfig.GetConfigValue(Consts.APP_Print_EndContent);
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
        }
    }
}
