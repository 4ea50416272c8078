/*
 * Exports downloaded rows to an Excel file. While fetching, subclasses report progress through
 * UpdateProgress; once done they call OnComplated, which closes the progress dialog, asks for a
 * save path and writes the file. Both methods run on the UI thread and share the pending
 * progress-dialog task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Excel;

namespace WelneTia.Service.Export
{
    /// <summary>
    /// 把从服务器取得的数据导出为Excel：取数据时显示进度，取完后由用户选择保存位置
    /// </summary>
    public class WebDataExportService<T> where T : class
    {
        protected readonly WindowDialogService DialogService;
        /// <summary>
        /// Created on the first progress update. Later updates and the close chain onto this same
        /// task, so they run only after the dialog has opened.
        /// </summary>
        private Task<ProgressDialogController> _progress;

        public WebDataExportService(WindowDialogService dialogService)
        {
            DialogService = dialogService;
        }

        /// <summary>
        /// 更新进度（0-100），第一次调用时显示进度框
        /// </summary>
        public virtual void UpdateProgress(int percent)
        {
            CommonHelper.InvokeOnUI(() =>
            {
                if (_progress == null)
                    _progress = DialogService.ShowProgress("正在导出数据，请稍候...", "导出", false);
                // percent is scaled to the 0–1 range, so 66 becomes 0.66.
                _progress.ContinueWith(t => t.Result.SetProgress(percent / 100.0));
            });
        }

        /// <summary>
        /// 数据取完：关闭进度框，选择保存位置，按mapping写出文件
        /// </summary>
        public virtual void OnComplated(List<T> list, List<KeyValuePair<string, Func<T, object>>> mapping, string title)
        {
            CommonHelper.InvokeOnUI(() =>
            {
                _progress?.ContinueWith(t => t.Result.CloseAsync());
                var dialog = new SaveFileDialog
                {
                    Filter = "Excel 文件|*.xlsx",
                    FileName = title + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx",
                    InitialDirectory = Config.DefaultExportFolder
                };
                // If the user cancels, nothing is written and no message is shown.
                if (dialog.ShowDialog() != true)
                    return;
                // The folder of the chosen file is stored under the default export folder setting.
                Config.LocalConfig.AddOrSetConfigValue(Consts.App_DefaultExportFolder, Path.GetDirectoryName(dialog.FileName));
                var ok = new ExcelExport<T>(list, mapping, dialog.FileName).Generate();
                DialogService.ShowMessage(ok ? "导出成功！" : "导出失败，请确认文件没有被其他程序打开。", "提示");
            });
        }
    }
}
