/*
 * Renders a file message as a 160-pixel card with a type icon, the file name, a bound size line
 * and a bound transfer-status line, and offers copy, delete and save-as. CreateBody derives
 * _fileName from the local path or the attachment's display name, and the save-as handler reuses
 * it as the suggested name. Copy needs a local path. Save-as copies the local file or, when there
 * is none, downloads the media and copies the downloaded file.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using NIM.Nos;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;

namespace QuavoTor.Module.IM.Msg
{
    /// <summary>
    /// 消息视图：文件
    /// </summary>
    public class HMsgFileView : BaseHMsgView
    {
        /// <summary>
        /// Set by CreateBody and read by OnSaveAsMenuClick; it stays empty if no body was built.
        /// </summary>
        private string _fileName = "";
        private NIM.NIMFileMessage NimMsg
        {
            get { return this.MsgData.Data as NIM.NIMFileMessage; }
        }
        protected override FrameworkElement CreateBody()
        {
            var bd = (Grid)base.CreateBody();

            var brd = new Border()
            {
                CornerRadius = new System.Windows.CornerRadius(4),
                Cursor = Cursors.Hand
            };
            // File.Exists returns false for a null or empty path, so a message with neither a
            // display name nor a local file gets an empty body.
            if (NimMsg.FileAttachment?.DisplayName != null || File.Exists(NimMsg.LocalFilePath))
            {
                // The name is the last backslash-separated segment, e.g. C:\dl\report.pdf gives
                // report.pdf; a null path, or one that splits into nothing, falls back to the
                // display name.
                var arr = NimMsg.LocalFilePath?.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                _fileName = arr == null || arr.Length == 0 ? NimMsg.FileAttachment?.DisplayName : arr[arr.Length - 1];
                brd.ToolTip = _fileName;
                // Cards use the receive background whatever the direction.
                brd.Background = ReceiveBgBrush;

                var grd = new Grid() { Width = 160 };
                grd.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                grd.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                // Column 0 holds the 32x32 icon across both rows; column 1 takes the rest of the
                // 160 pixels for text.
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Star) });

                var img = new Image()
                {
                    Stretch = Stretch.Uniform,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    Margin = new Thickness(5, 10, 5, 10),
                    Width = 32, Height = 32,
                    Source = IconHelper.FindIconForFilename(_fileName,true),
                };
                img.SetValue(Grid.ColumnProperty, 0);
                img.SetValue(Grid.RowProperty, 0);
                img.SetValue(Grid.RowSpanProperty, 2);
                grd.Children.Add(img);


                var fileNameTxb = new TextBlock()
                {
                    TextTrimming = System.Windows.TextTrimming.CharacterEllipsis,
                    TextWrapping = System.Windows.TextWrapping.NoWrap,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Margin = new Thickness(5, 10, 5, 5)
                };
                fileNameTxb.SetValue(Grid.ColumnProperty, 1);
                fileNameTxb.SetValue(Grid.RowProperty, 0);
                var fileNameRun = new Run(_fileName);
                // An empty name adds no run or line break, so the size line moves to the top.
                if (!string.IsNullOrEmpty(_fileName))
                {
                    fileNameTxb.Inlines.Add(fileNameRun);
                    fileNameTxb.Inlines.Add(new LineBreak());
                }

                // A Run carries its own DataContext, so the FileSize binding resolves against
                // MsgData without relying on the visual tree.
                var fileSizeRun = new Run() { Foreground = new SolidColorBrush(System.Windows.Media.Colors.Gray), DataContext = MsgData };

                var fileSizeBinding = new Binding
                {
                    Path = new PropertyPath("FileSize"),
                    Mode = BindingMode.OneWay
                };
                fileSizeRun.SetBinding(Run.TextProperty, fileSizeBinding);
                fileNameTxb.Inlines.Add(fileSizeRun);

                var fileSendReceiveTips = new TextBlock()
                {
                    DataContext = MsgData,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    VerticalAlignment =System.Windows.VerticalAlignment.Center,
                    Margin = new Thickness(5, 5, 5, 10)
                };

                var statusBind = new Binding
                {
                    Path = new PropertyPath("SendReceiveTips"),
                    Mode = BindingMode.OneWay
                };
                fileSendReceiveTips.SetBinding(TextBlock.TextProperty, statusBind);

                // The message counts as downloaded as soon as a local path is recorded.
                MsgData.DownloadStatus = !string.IsNullOrEmpty(NimMsg.LocalFilePath);
                fileSendReceiveTips.SetValue(Grid.ColumnProperty, 1);
                fileSendReceiveTips.SetValue(Grid.RowProperty, 1);
                grd.Children.Add(fileNameTxb);
                grd.Children.Add(fileSendReceiveTips);


                brd.ContextMenu = this.CreateContentMenu(MenuType.CopyMenu | MenuType.DeleteMenu | MenuType.SaveAsMenu);

                brd.Child = grd;


                brd.SetValue(Grid.ColumnProperty, this.MsgData.Direction == MsgDirection.Send ? 0 : 1);

                bd.Children.Add(brd);

                this.CreateArrowForBody(bd, false);
            }
            return bd;


        }

        protected override void OnCopyMenuClick()
        {
            base.OnCopyMenuClick();
            // With no local path the clipboard is left untouched; otherwise it holds the file as a
            // drop list, so pasting in a file manager copies the file itself.
            if (string.IsNullOrEmpty(this.NimMsg.LocalFilePath))
            {
                return;
            }
            Clipboard.Clear();
            Clipboard.SetFileDropList(new StringCollection { this.NimMsg.LocalFilePath });

        }

        protected override void OnSaveAsMenuClick()
        {
            base.OnSaveAsMenuClick();
            try
            {
                // The filter allows only the local extension, e.g. a pdf file offers *.pdf, and
                // the suggested name is _fileName.
                var sfd = new Microsoft.Win32.SaveFileDialog
                {
                    Filter = $"文件|*.{NimMsg.LocalExtension}",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    FileName = _fileName,
                    DefaultExt = NimMsg.LocalExtension,
                };
                if (sfd.ShowDialog() == true)
                {
                    if (!string.IsNullOrEmpty(NimMsg.LocalFilePath))
                    {
                        File.Copy(NimMsg.LocalFilePath, sfd.FileName, File.Exists(NimMsg.LocalFilePath));
                    }
                    else
                    {
                        // Without a local file the media is downloaded first; on result code 200
                        // the downloaded file overwrites the chosen target and the message is
                        // marked downloaded. The progress callback does nothing.
                        NosAPI.DownloadMedia(NimMsg, (rescode, filePath, callId, resId) =>
                        {
                            if (rescode == 200)
                            {
                                if (!string.IsNullOrEmpty(filePath))
                                {
                                    File.Copy(filePath, sfd.FileName, true);
                                }
                                MsgData.DownloadStatus = true;
                            }
                        }, (data) =>
                        {

                        }, null);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors raised while the dialog or copy runs in this call are logged; nothing is
                // shown to the user.
                Logger.LogException("Save File Error:", e);
            }
        }
    }
}
