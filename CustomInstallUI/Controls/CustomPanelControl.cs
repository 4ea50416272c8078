/*
 * Defines a WPF control that holds state but runs no logic: a title, a pop-up content element, a
 * cancel-button flag and four command slots, all stored as dependency properties so that styles,
 * templates and bindings can read and set them. Nothing in the class invokes the commands or reads
 * the values back. Whatever consumes them does so through the dependency property system.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;

namespace CustomInstallUI.Controls
{
    public class CustomPanelControl : Control
    {

        /// <summary>
        /// These strings match the names passed to Register below. If a property is renamed, its
        /// constant must change with it, or the constant will no longer name a registered property.
        /// </summary>
        public const string PopContentPropertyName = "PopContent";
        public const string TitlePropertyName = "Title";
        public const string IsShowCancelPropertyName = "IsShowCancel";

        /// <summary>
        /// 构造函数
        /// </summary>
        public CustomPanelControl()
        {
            // Stretch on both axes makes the control fill whatever space its parent gives it.
            // These are local values set before markup attributes are applied, so markup can still
            // override them.
            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        }


        #region 命令属性

        /// <summary>
        /// 取消按钮命令
        /// </summary>
        public ICommand CancelCmd
        {
            get { return (ICommand)GetValue(CancelCmdProperty); }
            set { SetValue(CancelCmdProperty, value); }
        }
        /// <summary>
        /// The default is null, so a binding target finds no command until one is assigned.
        /// </summary>
        public static readonly DependencyProperty CancelCmdProperty =
            DependencyProperty.Register("CancelCmd", typeof(ICommand), typeof(CustomPanelControl), new PropertyMetadata(null));


        /// <summary>
        /// 关闭按钮命令
        /// </summary>
        public ICommand CloseCmd
        {
            get { return (ICommand)GetValue(CloseCmdProperty); }
            set { SetValue(CloseCmdProperty, value); }
        }
        public static readonly DependencyProperty CloseCmdProperty =
            DependencyProperty.Register("CloseCmd", typeof(ICommand), typeof(CustomPanelControl), new PropertyMetadata(null));


        /// <summary>
        /// 确认按钮命令
        /// </summary>
        public ICommand ConfirmCmd
        {
            get { return (ICommand)GetValue(ConfirmCmdProperty); }
            set { SetValue(ConfirmCmdProperty, value); }
        }
        public static readonly DependencyProperty ConfirmCmdProperty =
            DependencyProperty.Register("ConfirmCmd", typeof(ICommand), typeof(CustomPanelControl), new PropertyMetadata(null));


        /// <summary>
        /// 最小化按钮命令
        /// </summary>
        public ICommand MinimiCmd
        {
            get { return (ICommand)GetValue(MinimiCmdProperty); }
            set { SetValue(MinimiCmdProperty, value); }
        }
        public static readonly DependencyProperty MinimiCmdProperty =
            DependencyProperty.Register("MinimiCmd", typeof(ICommand), typeof(CustomPanelControl), new PropertyMetadata(null));



        #endregion



        /// <summary>
        /// 弹出框内容
        /// </summary>
        public UIElement PopContent
        {
            get { return (UIElement)GetValue(PopContentProperty); }
            set { SetValue(PopContentProperty, value); }
        }
        /// <summary>
        /// Typed as UIElement, so only visual elements can be assigned. SetValue rejects a plain
        /// string or data object with an exception.
        /// </summary>
        public static readonly DependencyProperty PopContentProperty =
            DependencyProperty.Register("PopContent", typeof(UIElement), typeof(CustomPanelControl), new PropertyMetadata(null));



        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        /// <summary>
        /// The default is an empty string rather than null, so reading Title before it is set
        /// yields an empty string.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(CustomPanelControl), new PropertyMetadata(""));


        /// <summary>
        /// 是否显示取消按钮
        /// </summary>
        public bool IsShowCancel
        {
            get { return (bool)GetValue(IsShowCancelProperty); }
            set { SetValue(IsShowCancelProperty, value); }
        }
        /// <summary>
        /// The default is false, so the flag reads as hidden until set, and the bool cast in the
        /// getter always has a value to unbox.
        /// </summary>
        public static readonly DependencyProperty IsShowCancelProperty =
            DependencyProperty.Register("IsShowCancel", typeof(bool), typeof(CustomPanelControl), new PropertyMetadata(false));

    }
}
