/*
 * Holds the options a flyout dialog is built from: button texts, title, dialog type and the
 * callbacks for OK, cancel and close.
 */
namespace QuavoTor.Service.Diaglog
{
    using System;

    public class FlyoutSettings
    {
        public FlyoutSettings()
        {
            // AutoClose starts true, DialogType starts as OkCancle and Title starts with a preset
            // text; every other property keeps its type's default.
            this.AutoClose = true;
            this.DialogType = DialogType.OkCancle;
            this.Title = "提示";
        }

        public bool AutoClose { get; set; }
        public bool AcceptsReturn { get; set; }
        public Action CancelAction { get; set; }

        public string CancelButtonContent { get; set; }

        /// <summary>
        /// 关闭之后的action
        /// </summary>
        public Action CloseAction { get; set; }

        public DialogType DialogType { get; set; }

        public Action OKAction { get; set; }

        public string OKButtonContent { get; set; }

        public bool ShowTitle { get; set; }

        public string Title { get; set; }

    }
}
