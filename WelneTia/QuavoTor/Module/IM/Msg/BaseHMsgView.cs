/*
 * Builds one chat bubble row as a WPF control from an HIMMsgModel. InitView runs a fixed sequence
 * of avatar, body, grid layout and then event wiring. It stops with a logged error if the model or
 * its wrapped message is missing, because every later step reads them. Subclasses supply content
 * by overriding CreateBody, add the bubble pointer with CreateArrowForBody, and override the click
 * hooks. The base class places the avatar and the bubble on opposite sides according to direction,
 * and GetCustomData turns a custom message's content into a typed payload.
 */
using QuavoTor.Common.Logging;
using NIM.Session;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Shapes;
using QuavoTor.Model;
using Newtonsoft.Json.Linq;

namespace QuavoTor.Module.IM.Msg {
    /// <summary>
    /// 消息视图基类
    /// </summary>
    public class BaseHMsgView:ContentControl {

        /// <summary>
        /// Both brushes are created in the constructor: a plain white brush for received bubbles
        /// and a two-stop gradient for sent ones.
        /// </summary>
        protected readonly Brush ReceiveBgBrush;
        protected readonly Brush SendBgBrush;
        private const string DefaultHead = "/WelneTia;component/Resource/img/hxImg/default_avatar.png";

        /// <summary>
        /// Path data for the 6 by 10 bubble pointer. The receive arrow's tip sits on the left edge
        /// at (0,5), and the send arrow's tip sits on the right edge at (6,5).
        /// </summary>
        protected const string ReceiveArrowPath = "M0,5 L6,0 6,10 z";
        protected const string SendArrowPath = "M0,0 L6,5 0,10 z";

        public HIMMsgModel MsgData { get; set; }
        protected FrameworkElement HeaderView { get; set; }
        protected FrameworkElement ContactView { get; set; }
        protected FrameworkElement BodyView { get; set; }

        /// <summary>
        /// 初始化消息界面
        /// </summary>
        public virtual void InitView() {
            if (MsgData == null) {
                Logger.LogError("BaseHMsgView.InitView Failed, MsgData == null");
                return;
            }
            if (MsgData.Data == null) {
                Logger.LogError("BaseHMsgView.InitView Failed, MsgData.Data == null");
                return;
            }
            // The order matters: CreateLayout positions HeaderView and BodyView, and RegisterEvent
            // attaches handlers to them, so both must exist before those calls.
            HeaderView = CreateHeader();            
            BodyView = CreateBody();
            CreateLayout();
            RegisterEvent();
        }

        #region 创建视图
        /// <summary>
        /// 创建头像视图
        /// </summary>
        /// <returns></returns>
        protected virtual FrameworkElement CreateHeader() {
            try {
                // The 35-pixel avatar is clipped by a circle of radius 17 centred at (17,17),
                // which makes a round head.
                var headImg = new Image() {
                    Width = 35,
                    Stretch = Stretch.Uniform,
                    VerticalAlignment = VerticalAlignment.Top,
                    Clip = new EllipseGeometry() { Center = new Point(17, 17), RadiusX = 17, RadiusY = 17 }
                };

                System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
                bi.BeginInit();
                bi.UriSource = new Uri(MsgData.IconUrl, UriKind.RelativeOrAbsolute);
                bi.EndInit();
                headImg.Source = bi;
                // If the avatar URL fails to load, the image switches to the bundled default
                // avatar resource.
                headImg.ImageFailed += (s, e) => {
                    try {
                        bi = new System.Windows.Media.Imaging.BitmapImage();
                        bi.BeginInit();
                        bi.UriSource = new Uri(DefaultHead, UriKind.RelativeOrAbsolute);
                        bi.EndInit();
                        headImg.Source = bi;
                        headImg.UpdateLayout();
                    }
                    catch (Exception ex) {
                        Logger.LogException("CreateHeader Error:", ex);
                    }
                };

                return new Border() { 
                    Child = headImg,
                    Margin = new Thickness(5, 0, 5, 0)
                };
            }
            catch (Exception ex) {
                // If building the image throws, for example when IconUrl is null and the Uri
                // constructor rejects it, an empty bordered placeholder with the same margin is
                // returned. The layout still gets a header cell.
                Logger.LogException("CreateHeader Error:", ex);
                return new Border() {
                    Child = null,
                    Margin = new Thickness(5, 0, 5, 0)
                };
            }
        }

        // <summary>
        /// 创建消息体
        /// </summary>
        /// <returns></returns>
        protected virtual FrameworkElement CreateBody() {
            // Two auto-sized columns. CreateArrowForBody puts the pointer in column 1 for sent
            // messages and column 0 for received ones, which leaves the other column for the
            // subclass content.
            var bodyGrid = new Grid() {
                Margin = new Thickness(5),
                ColumnDefinitions = {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = GridLength.Auto}
                }
            };
            return bodyGrid;
        }

        /// <summary>
        /// 创建联系人显示
        /// </summary>
        /// <returns></returns>
        protected virtual FrameworkElement CreateContactView() {
            var contactTxtBlock = new TextBlock() {
                Text = MsgData.Data.SenderNickname,
                FontSize = 14
            };

            return new Border() {
                Child = contactTxtBlock,
                Margin = new Thickness(5)
            };
        }

        /// <summary>
        /// 创建界面布局
        /// </summary>
        protected virtual void CreateLayout() {
            if (BodyView == null) {
                Logger.LogError("BaseHMsgView.CreateLayout Failed, BodyView == null");
                return;
            }
            // Three auto rows hold the time, then two content rows, and there are two columns. The
            // body's column is later made star-sized, so it takes the remaining width and pushes
            // the avatar's column to the edge of the row.
            var rootGrid = new Grid() {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Margin = new Thickness(0, 10, 0, 10)
            };
            rootGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            rootGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

            // The timestamp is formatted with ShowTimeType and spans both columns in row 0. It is
            // added only when IsShowTime is set.
            if (MsgData.IsShowTime) {
                var timeTxt = new TextBlock() { 
                    Text = MsgData.SendDate.ToString(MsgData.ShowTimeType),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0,10,0,20),
                    Foreground = new SolidColorBrush(Colors.Gray)
                };
                timeTxt.SetValue(Grid.RowProperty, 0);
                timeTxt.SetValue(Grid.ColumnProperty, 0);
                timeTxt.SetValue(Grid.ColumnSpanProperty, rootGrid.ColumnDefinitions.Count);
                rootGrid.Children.Add(timeTxt);
            }

            if (HeaderView != null) {
                HeaderView.SetValue(Grid.RowProperty, 1);
                HeaderView.SetValue(Grid.RowSpanProperty, 2);
                // Sent messages put the avatar in column 1, on the right, and received ones put it
                // in column 0, on the left. It spans rows 1 and 2, so it stays beside the bubble
                // whether or not a nickname row is used.
                HeaderView.SetValue(Grid.ColumnProperty, MsgData.Direction == MsgDirection.Send ? 1 : 0);
                HeaderView.VerticalAlignment = VerticalAlignment.Top;
                rootGrid.Children.Add(HeaderView);
            }
            // The body takes the other column, aligns toward the avatar, and its column becomes
            // star-sized. For a sent message, column 0 stretches and the right-aligned bubble sits
            // just left of the avatar.
            if (MsgData.Direction == MsgDirection.Send) {
                BodyView.SetValue(Grid.ColumnProperty, 0);
                BodyView.Margin = new Thickness(5, 0, 0, 0);
                BodyView.HorizontalAlignment = HorizontalAlignment.Right;
                rootGrid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
            }
            else {
                BodyView.SetValue(Grid.ColumnProperty, 1);
                BodyView.Margin = new Thickness(0, 0, 5, 0);

                BodyView.HorizontalAlignment = HorizontalAlignment.Left;
                rootGrid.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
            }


            // Received team messages show the sender's nickname in row 1 beside the avatar, the
            // body moves down to row 2, and the avatar gets a 10-pixel top margin. In every other
            // case the body spans rows 1 and 2 and no nickname row is shown.
            if (MsgData.Direction == MsgDirection.Receive && MsgData.Data.SessionType == NIMSessionType.Team) {
                HeaderView.Margin = new Thickness(0, 10, 0, 0);
                ContactView = this.CreateContactView();
                ContactView.SetValue(Grid.RowProperty, 1);
                ContactView.SetValue(Grid.ColumnProperty, 1);
                rootGrid.Children.Add(ContactView);
                BodyView.SetValue(Grid.RowProperty, 2);
            }
            else {
                BodyView.SetValue(Grid.RowProperty, 1);
                BodyView.SetValue(Grid.RowSpanProperty, 2);
            }
            
            rootGrid.Children.Add(BodyView);
            this.Content = rootGrid;
        }

        /// <summary>
        /// 创建内容右键菜单
        /// </summary>
        /// <param name="menuType"></param>
        /// <returns></returns>
        protected virtual ContextMenu CreateContentMenu(MenuType menuType) {
            // MenuType is treated as bit flags. Each flag present adds one item, in the fixed
            // order copy, forward, delete, save as. For example, CopyMenu | DeleteMenu gives a
            // two-item menu, and a value with no matching flags gives an empty menu.
            var menu = new ContextMenu();
            if ((menuType & MenuType.CopyMenu) == MenuType.CopyMenu) {
                var copyMenutItem = new MenuItem() { Header = "复制", };
                copyMenutItem.Click += (a, b) => { OnCopyMenuClick(); };
                menu.Items.Add(copyMenutItem);
            }
            if ((menuType & MenuType.RelayMenu) == MenuType.RelayMenu) {
                var relayMenuItem = new MenuItem() { Header = "转发", };
                relayMenuItem.Click += (a, b) => { OnRelayMenuClick(); };
                menu.Items.Add(relayMenuItem);
            }
            if ((menuType & MenuType.DeleteMenu) == MenuType.DeleteMenu) {
                var deleteMenuItem = new MenuItem() { Header = "删除", };
                deleteMenuItem.Click += (a, b) => { OnDeleteMenuClick(); };
                menu.Items.Add(deleteMenuItem);
            }
            if ((menuType & MenuType.SaveAsMenu) == MenuType.SaveAsMenu) {
                var saveAsMenuItem = new MenuItem() { Header = "另存为", };
                saveAsMenuItem.Click += (a, b) => { OnSaveAsMenuClick(); };
                menu.Items.Add(saveAsMenuItem);
            }
            return menu;
        }

        // <summary>
        /// 给内容添加尖角
        /// </summary>
        /// <param name="bodyGrid"></param>
        protected virtual void CreateArrowForBody(Grid bodyGrid,bool isSetArrowFill = true) {
            var viewBox = new Viewbox() {
                Stretch = Stretch.Uniform,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, 10, 0, 0),
                Width = 6,
                Height = 10
            };
            // The pointer uses the gradient only for sent messages with isSetArrowFill true.
            // Received messages, and sent ones with the flag false, get the white receive brush.
            var path = new Path() {
                Data = Geometry.Parse(MsgData.Direction == MsgDirection.Send ? SendArrowPath : ReceiveArrowPath),
                Fill = MsgData.Direction == MsgDirection.Send && isSetArrowFill ? SendBgBrush : ReceiveBgBrush,
                Width = 6,
                Height = 10,
                Stretch = Stretch.Fill,
                StrokeThickness = 0
            };
            viewBox.Child = path;
            viewBox.SetValue(Grid.ColumnProperty, MsgData.Direction == MsgDirection.Send ? 1 : 0);
            bodyGrid.Children.Add(viewBox);
        }
        #endregion

        #region 事件注册
        protected virtual void RegisterEvent() {
            // Left clicks on the avatar and on the body go to overridable hooks. The body's right
            // click uses the tunnelling preview event, so the hook runs before child elements
            // handle the click.
            if (HeaderView != null) {
                HeaderView.Cursor = Cursors.Hand;
                HeaderView.MouseLeftButtonUp += (a, b) => { OnHeaderClick(); };
            }
            if (BodyView != null) {
                HeaderView.Cursor = Cursors.Hand;
                BodyView.MouseLeftButtonUp += (a, b) => { OnBodyLeftClick(); };
                BodyView.PreviewMouseRightButtonUp += (a, b) => { OnBodyRightClick(); };
            }
        }

        protected virtual void OnCopyMenuClick() { }
        protected virtual void OnRelayMenuClick() { }
        /// <summary>
        /// Delete is the only menu action with base behaviour. It forwards to the model, which
        /// invokes its removal delegate if one is attached.
        /// </summary>
        protected virtual void OnDeleteMenuClick() { MsgData.RemoveMessage(); }
        protected virtual void OnSaveAsMenuClick() { }

        protected virtual void OnHeaderClick() { }
        protected virtual void OnBodyLeftClick() { }
        protected virtual void OnBodyRightClick() { }

        #endregion

        /// <summary>
        /// 获取消息体自定义数据对象
        /// </summary>
        /// <returns></returns>
        protected virtual T GetCustomData<T>() where T : class {
            // Reads the wrapped message as a custom message. Content that is already a
            // CustomMessae is returned as it is. Otherwise the content is taken as a JObject, and
            // its JSON text is passed to BaseModel.Create<T>. Any exception, including the null
            // reference when the message is not a custom one, is logged and gives null. The final
            // as-cast also gives null when the result is not a T.
            object result = null;
            try {
                var obj = MsgData.Data as NIM.NIMCustomMessage<object>;
                if(obj.CustomContent is CustomMessae){
                    result = obj.CustomContent;
                }else{
                    result = BaseModel.Create<T>((obj.CustomContent as JObject).Root.ToString());
                }
            }
            catch(Exception ex) {
                Logger.LogException("GetCustomData Failed",ex);
            }
            return result as T;
        }

        /// <summary>
        /// The send gradient runs from the bottom-right (1,1) to the top-left (0,0). The first
        /// colour stop fills the half nearest the bottom-right and then blends into the second stop
        /// toward the top-left.
        /// </summary>
        public BaseHMsgView() {
            this.ReceiveBgBrush = new SolidColorBrush(Colors.White);
            this.SendBgBrush = new LinearGradientBrush() {
                GradientStops = new GradientStopCollection() {
                    new GradientStop(){Color = Color.FromArgb(0xff,37,173,251),Offset = 0.5},
                    new GradientStop(){Color = Color.FromArgb(0xff,19,216,223),Offset = 1}
                },
                StartPoint = new Point(1, 1),
                EndPoint = new Point(0, 0)
            };
        }
    }

    /// <summary>
    /// 自定义消息
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class HIMCustomMsg<T> where T : class, new() {
        /// <summary>
        /// A generic type-and-data pair with the same shape as CustomMessae and its subclasses, but
        /// with the payload typed by T. T needs a parameterless constructor.
        /// </summary>
        public string type { get; set; }
        public T data { get; set; }
    }
}
