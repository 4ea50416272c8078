/*
 * WPF control for writing and sending messages in one conversation, bound by SetSource. The emoji
 * picker, image and file dialogs, Ctrl+V paste and the screenshot tool each insert an
 * InlineUIContainer at the caret. The container's Image or Border carries a Tag: an emoji text
 * code, a custom emoji "type|id" pair, or a file path. SendBtn_Click walks the draft and collects
 * text and emoji codes in a buffer. It sends custom emoji as custom messages and tagged images and
 * file cards as file messages, sending any buffered text before each file. SetSource must run
 * first: only SendBtn_Click checks for a null conversation.
 */
using NIM;
using NIM.Session;
using ScreenShotLib;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Module.IM.Conversation;
using QuavoTor.Module.IM.Msg;
using QuavoTor.Service.Diaglog;

namespace QuavoTor.Module.IM.Conversation
{
    /// <summary>
    /// ConversationControl.xaml 的交互逻辑
    /// </summary>
    public partial class ConversationControl : UserControl
    {
        /// <summary>
        /// SendBtn_Click sorts images by these names: emoji codes join the text, custom emoji
        /// become custom messages, and any image with another name is sent as an image file.
        /// </summary>
        private const string EmojiImageName = "EmojiImg";
        private const string CustomEmojiImageName = "CustomEmojiImg";
        /// <summary>
        /// Set by SetSource and null until then; the coupon and member handlers use it without a
        /// null check.
        /// </summary>
        private BaseConversation conversation;
        public ConversationControl()
        {
            InitializeComponent();
            // The control starts on the standard emoji tab, matching case 0 of Rb_Checked.
            EmojiLV.ItemsSource = HIMClient.Instance.AllEmoticons.Where(e => e.Type == EmojiType.emoji);
            EmojiTypeConrol.ItemsSource = HIMConfig.EmojiTypeItems;
            this.CouponBtn.IsEnabled = HIMClient.Instance.IsCanIssueCoupon;
            // Each constructed control adds its own hotkey handler; the handler ignores its
            // arguments, so nulls are passed.
            HIMClient.Instance.ShotHotKey.OnHotKey += () => ScreenShotBtn_Click(null, null);
        }
        public void SetSource(BaseConversation source, object messageData)
        {
            MessageContent.Visibility = Visibility.Visible;
            // One assignment sets both the field and the binding context of the message area.
            MessageContent.DataContext = this.conversation = source;
            MsgListCtrl.SetSource(conversation);
            MsgRtb.Document.Blocks.Clear();
            // ScreenShotBtn_Click reads this global selection, so a screenshot is only offered
            // once a conversation has been bound.
            HIMClient.Instance.CurrentSelectedConversation = conversation;
            // The coupon button is hidden only for a one-to-one contact whose Role is "sr"; team
            // and other contacts show it.
            if ((conversation.Contact is P2pContact) && ((P2pContact)conversation.Contact).Role == "sr")
            {
                this.CouponBtn.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.CouponBtn.Visibility = Visibility.Visible;
            }
            // A caller-supplied payload is sent as a custom message straight after binding,
            // without user input.
            if (messageData != null)
            {
                conversation.SendCustomMessage(messageData);
            }
        }

        private void MsgRtb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return is disabled while the key is examined, so Return never inserts a paragraph;
            // it is turned back on at the end of every key press.
            MsgRtb.AcceptsReturn = false;
            if (e.Key == Key.Return && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                // InsertLineBreak returns the position after the break; collapsing the selection
                // there moves the caret onto the new line.
                var pointer = MsgRtb.Selection.Start.InsertLineBreak();
                MsgRtb.Selection.Select(pointer, pointer);//设置光标选中位置
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {
                SendBtn_Click(null, null);
                e.Handled = true;
            }
            else if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                bool isSave = false;
                ClipboardImgToRTB(out isSave);
                // The event is marked handled only when this method inserted something; otherwise
                // the box runs its own paste, e.g. for plain text.
                e.Handled = isSave;
            }
            MsgRtb.AcceptsReturn = true;
        }
        //获取粘贴板中的图片
        private void ClipboardImgToRTB(out bool isSave)
        {
            var filePath = "";
            // isSave stays false when the clipboard holds neither an image nor a file list, which
            // leaves Ctrl+V to the default paste.
            isSave = false;
            if (System.Windows.Clipboard.ContainsImage())
            {
                BitmapSource bmpSource = System.Windows.Clipboard.GetImage();
                if (bmpSource != null)
                {
                    // The name is stamped to the second, so two pastes within the same second
                    // write the same path.
                    filePath = Path.Combine(HIMConfig.DataFolder, string.Format(String.Format("惠下单_{0}.png", DateTime.Now.ToString("yyyyMMddHHmmss")), new object[0]));
                    ScreenShot.SaveImage(bmpSource, ImageFormat.PNG, filePath);
                }

                // The image is inserted only if the save produced a file, so a null clipboard
                // image leaves filePath empty and inserts nothing.
                if (File.Exists(filePath))
                {
                    InsertImageToRTB(filePath);
                    isSave = true;
                }
            }
            else if (System.Windows.Clipboard.ContainsFileDropList())
            {
                StringCollection fileNames = System.Windows.Clipboard.GetFileDropList();
                foreach (String file in fileNames)
                {
                    var fileName = Path.GetFileName(file);
                    // Upper-casing makes the check case-insensitive; ".gif" and ".jpeg" are not
                    // listed, so those files become file cards instead.
                    var extension = Path.GetExtension(file).ToUpper();
                    if (extension == ".PNG" || extension == ".JPG" || extension == ".TIF" || extension == ".BMP" || extension == ".JPE")
                    {
                        InsertImageToRTB(file);
                    }
                    else if (!Directory.Exists(file))
                    {
                        InsertFileToRTB(fileName, file);
                    }
                }
                // This is set even when every entry was a folder and nothing was inserted, which
                // still blocks the default paste.
                isSave = true;
            }
        }

        /// <summary>
        /// Inserts a picture at the caret with the path in Tag and no Name, so SendBtn_Click later
        /// sends it as an image file.
        /// </summary>
        private void InsertImageToRTB(string filePath)
        {
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.UriSource = new Uri(filePath, UriKind.RelativeOrAbsolute);
            bi.EndInit();
            Image image = new Image { IsEnabled = true, Source = bi, Stretch = System.Windows.Media.Stretch.Uniform, Tag = filePath };
            // Only width is capped: a 300-wide image shows 150 wide, and Uniform stretch scales
            // its height in proportion.
            if (bi.Width > 150)
            {
                image.Width = 150;
            }
            // Passing the caret position to the constructor inserts the container into the
            // document; the local is not used afterwards.
            InlineUIContainer container = new InlineUIContainer(image, MsgRtb.Selection.Start);
        }

        /// <summary>
        /// Emoji click handler: it closes the picker and inserts the chosen emoji at the caret as
        /// an Image whose Name and Tag tell SendBtn_Click how to send it.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var border = sender as Border;
            try
            {
                EmojiPop.IsOpen = false;
                if (border != null)
                {
                    var emoji = (Emoji)border.DataContext;
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    bi.UriSource = new Uri(emoji.File, UriKind.RelativeOrAbsolute);
                    bi.EndInit();
                    Image image = new Image { Stretch = System.Windows.Media.Stretch.Uniform, IsEnabled = true, Source = bi };
                    // Standard emoji are drawn at 24 px and tagged with their bracketed text code,
                    // e.g. Tag "smile" gives "[smile]", so they travel as message text.
                    if (emoji.ID.StartsWith("emoticon_emoji"))
                    {
                        image.Width = image.Height = 24;
                        image.Name = EmojiImageName;
                        image.Tag = String.Format("[{0}]", emoji.Tag);
                    }
                    else
                    {
                        image.Width = image.Height = 70;
                        image.Name = CustomEmojiImageName;
                        // The Tag is "<Type>|<second ID segment>": an ID "set_12" gives
                        // "<Type>|12". An ID without '_' leaves Tag null, and SendBtn_Click skips
                        // images with a null Tag.
                        var idArray = emoji.ID.Split('_');
                        if (idArray.Length > 1)
                        {
                            image.Tag = string.Format(String.Format("{0}{1}{2}", emoji.Type, "|", idArray[1]), new object[0]);
                        }
                    }
                    InlineUIContainer container = new InlineUIContainer(image, MsgRtb.Selection.Start);
                }
            }
            catch (Exception ex)
            {
                Logger.LogCrash(string.Format("File Uri:{0}  Choice Emoji Error:", ((Emoji)border.DataContext).File), ex);
            }
        }

        private void ChoiceEmojiBtn_Click(object sender, RoutedEventArgs e)
        {
            EmojiPop.IsOpen = !EmojiPop.IsOpen;
            if (EmojiPop.IsOpen)
            {
                // The selection is cleared each time the picker opens.
                EmojiLV.SelectedIndex = -1;
            }
        }

        private void ChoiceImgBtn_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "图像文件|*.bmp;*.jpg;*.png;*.gif;";
            openFileDialog.FilterIndex = 2;
            openFileDialog.Multiselect = false;
            openFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonPictures);
            openFileDialog.RestoreDirectory = true;
            // The dialog result is not checked; a cancelled dialog leaves FileName empty, which
            // the next check filters out.
            openFileDialog.ShowDialog();

            var fullFileName = openFileDialog.FileName;
            if (!string.IsNullOrEmpty(fullFileName))
            {
                InsertImageToRTB(fullFileName);
            }

        }

        private void ChoiceFileBtn_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "所有文件|*.*";
            openFileDialog.FilterIndex = 2;
            openFileDialog.Multiselect = false;
            openFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            openFileDialog.RestoreDirectory = true;
            openFileDialog.ShowDialog();

            var fullFileName = openFileDialog.FileName;
            if (!string.IsNullOrEmpty(fullFileName))
            {
                var fileInfo = new FileInfo(fullFileName);
                // The file must be non-empty and under 15 MiB: 0 bytes and 20 MiB are both
                // rejected and trigger the message below.
                if ((fileInfo.Length / 1024.0 / 1024.0) < 15 && fileInfo.Length > 0)
                {
                    InsertFileToRTB(openFileDialog.SafeFileName, fullFileName);
                }
                else
                {
                    HIMClient.Instance.DialogService.ShowMessage("暂时只支持小于5M的非空文件！", "提示");
                }
            }
        }

        /// <summary>
        /// Builds a 100×100 card from the file's associated shell icon (40 px) and its wrapped,
        /// trimmed name, and inserts it at the caret. The full path goes in Border.Tag, which
        /// SendBtn_Click sends as a non-image file.
        /// </summary>
        private void InsertFileToRTB(string fileName, string filePath)
        {
            var icon = System.Drawing.Icon.ExtractAssociatedIcon(filePath);
            var border = new Border();
            var image = new Image
            {
                Stretch = System.Windows.Media.Stretch.Uniform,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                Margin = new Thickness(0, 10, 0, 10),
                Width = 40,
                Height = 40,
                Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle,
                new Int32Rect(0, 0, icon.Width, icon.Height),
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions())
            };
            var textBlock = new TextBlock
            {
                Text = fileName,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 10),
                TextWrapping = TextWrapping.Wrap,
                TextTrimming = TextTrimming.WordEllipsis,
                MaxWidth = 100
            };
            var stackPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                Width = 100,
                Height = 100
            };
            stackPanel.Children.Add(image);
            stackPanel.Children.Add(textBlock);
            border.Child = stackPanel;
            border.Tag = filePath;
            InlineUIContainer container = new InlineUIContainer(border, MsgRtb.Selection.Start);
        }
        //选择红包
        private void ChoiceCouponBtn_Click(object sender, RoutedEventArgs e)
        {
            var args = new CouponRedPackageArgs();
            // In a team session, TeamId is the conversation Id and MaxAmount is the member count.
            // Otherwise TeamId is "0" and MaxAmount is 1.
            args.IsTeamRedpackage = conversation.SessionType == NIMSessionType.Team;
            args.TeamId = args.IsTeamRedpackage ? conversation.Id : "0";
            args.MaxAmount = args.IsTeamRedpackage ? ((TeamContact)conversation.Contact).MemberList.Count : 1;
            // The event's receiver fills Memo and RedPackageId on args and then calls back. A
            // coupon message of type "3" goes out only if isSend is true and the login check
            // passes.
            args.CallbackSendCoupon += (isSend) =>
            {
                if (isSend && HIMClient.Instance.CheckLoginStatusAndLogin())
                {
                    var couponMsgPack = new CustomCoupon();
                    couponMsgPack.Data.Memo = args.Memo;
                    couponMsgPack.Data.RedPackageId = args.RedPackageId;
                    couponMsgPack.Type = "3";
                    conversation.SendCustomMessage(couponMsgPack);
                }
            };
            // With no subscriber to IssueCouponEvent, the click does nothing.
            HimMsgAdapter.IssueCouponEvent?.Invoke(args);
        }
        private void SendBtn_Click(object sender, RoutedEventArgs e)
        {
            if (conversation != null)
            {
                // When logged out, the draft is left untouched and only a login is started.
                if (HIMClient.Instance.IsLogined)
                {
                    // The conversation moves to the top of the list before any message goes out.
                    HIMClient.Instance.MoveTopConversation(conversation);
                    var sb = new StringBuilder();
                    // Only Paragraph blocks are read; any other block type in the document is
                    // ignored.
                    foreach (Block block in MsgRtb.Document.Blocks)
                    {
                        var par = block as Paragraph;
                        if (par != null)
                        {
                            // Paragraphs are joined with "\r\n", but only when the buffer holds
                            // text, so after a flush the next paragraph has no leading break.
                            if (sb.Length > 0) sb.Append("\r\n");
                            foreach (Inline inline in par.Inlines)
                            {
                                var inlineContainer = inline as InlineUIContainer;
                                if (inlineContainer != null)
                                {
                                    if (inlineContainer.Child is Image)
                                    {
                                        var image = (Image)inlineContainer.Child;
                                        if (image.Tag != null)
                                        {
                                            if (image.Name == EmojiImageName)
                                            {
                                                sb.Append(image.Tag.ToString());
                                            }
                                            else if (image.Name == CustomEmojiImageName)
                                            {
                                                // A Tag from Border_MouseLeftButtonDown always
                                                // contains one '|', so both parts exist.
                                                var tagParts = image.Tag.ToString().Split('|');
                                                var customEmoji = new CustomEmoji();
                                                customEmoji.Type = "4";
                                                customEmoji.Data.Catalog = tagParts[0];
                                                customEmoji.Data.Chartlet = tagParts[1];
                                                // Custom emoji go out at once and do not flush
                                                // buffered text first.
                                                conversation.SendCustomMessage(customEmoji);
                                            }
                                            else
                                            {
                                                // Whitespace-only text is neither sent nor cleared,
                                                // so it stays in front of any later text.
                                                if (sb.Length > 0 && sb.ToString().Trim().Length > 0)
                                                {
                                                    conversation.SendTextMessage(sb.ToString());
                                                    sb.Clear();
                                                }
                                                // The bool is true for tagged images here and false
                                                // for file cards below.
                                                conversation.SendFileMessage(image.Tag.ToString(), true);
                                            }
                                        }
                                    }
                                    else if (inlineContainer.Child is Border)
                                    {
                                        if (((Border)inlineContainer.Child).Tag != null)
                                        {
                                            if (sb.Length > 0 && sb.ToString().Trim().Length > 0)
                                            {
                                                conversation.SendTextMessage(sb.ToString());
                                                sb.Clear();
                                            }
                                            conversation.SendFileMessage(((Border)inlineContainer.Child).Tag.ToString(), false);
                                        }
                                    }
                                }
                                else if (inline is Span)
                                {
                                    // Reading a Span through a TextRange picks up the text of its
                                    // nested inlines.
                                    sb.Append(new TextRange(inline.ContentStart, inline.ContentEnd).Text);
                                }
                                else if (inline is Run)
                                {
                                    sb.Append(((Run)inline).Text);
                                }
                                else if (inline is LineBreak)
                                {
                                    sb.Append("\r\n");
                                }
                            }
                                    
                            continue;
                        }
                    }
                    // Final flush: a draft holding only whitespace sends no text message.
                    if (sb.Length > 0 && sb.ToString().Trim().Length > 0)
                    {
                        conversation.SendTextMessage(sb.ToString());
                    }
                    // The draft is cleared after sending, even when only files or emoji were sent.
                    MsgRtb.Document.Blocks.Clear();
                }
                else
                {
                    HIMClient.Instance.CheckLoginStatusAndLogin();
                }
            }
        }
        //显示群成员信息
        private void PeopleBtn_Click(object sender, RoutedEventArgs e)
        {
            // For a team with no loaded members, a member refresh is started before the page
            // opens; the page opens for every contact type.
            if (conversation.Contact is TeamContact)
            {
                var teamContact = (TeamContact)conversation.Contact;
                if (teamContact.MemberList == null || teamContact.MemberList.Count == 0)
                {
                    teamContact.RefreshAllTeamMemberInfo();
                }
            }
            HIMClient.Instance.DialogService.ShowPopPage("HIMManagerTeamPage", DialogType.None, new DeliverModel { Info = conversation.Contact }, true, "确定", "取消");
        }

        private void Rb_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.DataContext is TapItemModel)
            {
                // Tab keys: 0 shows standard emoji in EmojiLV; 1–3 load the ajmd, lt and xxy sets
                // into the shared CustomEmojiLV. Any other key changes nothing.
                switch (((TapItemModel)rb.DataContext).TitlePair.Key)
                {
                    case 0:
                        EmojiLV.ItemsSource = HIMClient.Instance.AllEmoticons.Where(e1 => e1.Type == EmojiType.emoji);
                        EmojiLV.Visibility = Visibility.Visible;
                        CustomEmojiLV.Visibility = Visibility.Collapsed;
                        break;
                    case 1:
                        CustomEmojiLV.ItemsSource = HIMClient.Instance.AllEmoticons.Where(e2 => e2.Type == EmojiType.ajmd);
                        CustomEmojiLV.Visibility = Visibility.Visible;
                        EmojiLV.Visibility = Visibility.Collapsed;
                        break;
                    case 2:
                        CustomEmojiLV.ItemsSource = HIMClient.Instance.AllEmoticons.Where(e3 => e3.Type == EmojiType.lt);
                        CustomEmojiLV.Visibility = Visibility.Visible;
                        EmojiLV.Visibility = Visibility.Collapsed;
                        break;
                    case 3:
                        CustomEmojiLV.ItemsSource = HIMClient.Instance.AllEmoticons.Where(e4 => e4.Type == EmojiType.xxy);
                        CustomEmojiLV.Visibility = Visibility.Visible;
                        EmojiLV.Visibility = Visibility.Collapsed;
                        break;
                }
            }
        }
        //截屏
        private void ScreenShotBtn_Click(object sender, RoutedEventArgs e)
        {
            bool isOpenShot = true;
            // Open windows are matched by type name so that only one capture window is shown at a
            // time.
            foreach (Window window in Application.Current.Windows)
            {
                if (window.GetType().ToString() == "ScreenShotLib.ScreenShot")
                {
                    isOpenShot = false;
                    break;
                }
            }
            // A capture also needs the chat page open and a selected conversation, set in
            // SetSource.
            if (HIMClient.Instance.ChatPageIsOpen && HIMClient.Instance.CurrentSelectedConversation != null && isOpenShot)
            {
                ScreenShot shot = new ScreenShot();
                shot.ScreenShotEvent += new ScreenShot.ScreenShotEventHandler(Shot_ScreenShotEvent);
                shot.Show();
            }

        }

        /// <summary>
        /// Saves a confirmed capture as a stamped PNG in the data folder. It inserts an Image that
        /// shows the in-memory bitmap, with the saved path in Tag so sending uses the file.
        /// </summary>
        private void Shot_ScreenShotEvent(object sender, ScreenShotEventArgs arg)
        {
            if (arg.ResultType == OperateType.OK && arg.Bitmap != null)
            {
                var filePath = Path.Combine(HIMConfig.DataFolder, String.Format("惠下单_{0}.png", DateTime.Now.ToString("yyyyMMddHHmmss")));
                ScreenShot.SaveImage(arg.Bitmap, ImageFormat.PNG, filePath);

                var image = new Image { IsEnabled = true, Source = arg.Bitmap, Stretch = System.Windows.Media.Stretch.Uniform, Tag = filePath };
                //为避免错行，截图不能过大
                if (arg.Bitmap.Height > 100 || arg.Bitmap.Width > 100)
                {
                    image.Height = arg.Bitmap.Height * 0.2;
                    image.Width = arg.Bitmap.Width * 0.2;
                }
                InlineUIContainer container = new InlineUIContainer(image, MsgRtb.Selection.Start);
            }
        }
    }
}
