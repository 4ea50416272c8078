/*
 * Renders an image message as a thumbnail no wider than 200 pixels inside a border coloured by
 * direction. It adds copy, delete and save-as menu entries, and a click opens a preview window.
 * The local file is preferred throughout. The remote URL is used for display and preview only when
 * the local file is missing, while copy and save-as act only on the local file.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NIM.Nos;

namespace QuavoTor.Module.IM.Msg
{
    /// <summary>
    /// 消息视图：图像
    /// </summary>
    public class HMsgImageView : BaseHMsgView
    {
        private NIM.NIMImageMessage NimMsg
        {
            get { return this.MsgData.Data as NIM.NIMImageMessage; }
        }

        public override void InitView()
        {
            base.InitView();

        }

        protected override System.Windows.FrameworkElement CreateBody()
        {
            var bd = (Grid)base.CreateBody();
            var brd = new Border()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Cursor = Cursors.Hand,
                CornerRadius = new CornerRadius(4),
                BorderThickness = new Thickness(5),
                BorderBrush = this.MsgData.Direction == MsgDirection.Send ? SendBgBrush : ReceiveBgBrush
            };

            BitmapImage imgSource = null;
            var img = new Image() { MaxWidth = 200, Stretch = Stretch.Uniform };
            // A local image takes its natural width in device-independent pixels, which MaxWidth
            // caps: an 800-wide picture at 96 dpi shows 200 wide.
            if (File.Exists(NimMsg.LocalFilePath))
            {
                imgSource = new BitmapImage(new Uri(NimMsg.LocalFilePath, UriKind.RelativeOrAbsolute));
                img.Width = imgSource.Width;
            }
            else if (NimMsg.ImageAttachment != null && !string.IsNullOrEmpty(NimMsg.ImageAttachment.RemoteUrl))
            {
                imgSource = new BitmapImage(new Uri(NimMsg.ImageAttachment.RemoteUrl, UriKind.RelativeOrAbsolute));
                // A remote image's width is known only after download; until then Width is unset,
                // and a width of 1 or less is replaced by 200.
                imgSource.DownloadCompleted += (a, b) =>
                {
                    img.Width = imgSource.Width <= 1 ? 200 : imgSource.Width;
                };
            }
            img.Source = imgSource;
            brd.Child = img;
            brd.ContextMenu = this.CreateContentMenu(MenuType.CopyMenu | MenuType.DeleteMenu | MenuType.SaveAsMenu);


            brd.SetValue(Grid.ColumnProperty, this.MsgData.Direction == MsgDirection.Send ? 0 : 1);

            bd.Children.Add(brd);

            this.CreateArrowForBody(bd, true);
            return bd;
        }

        protected override void OnCopyMenuClick()
        {
            base.OnCopyMenuClick();
            // The clipboard is cleared first, so it ends up empty when the file is not local.
            Clipboard.Clear();
            if (File.Exists(this.NimMsg.LocalFilePath))
            {
                Clipboard.SetFileDropList(new StringCollection { this.NimMsg.LocalFilePath });
            }
        }

        protected override void OnSaveAsMenuClick()
        {
            base.OnSaveAsMenuClick();
            // The default name ends in a timestamp down to milliseconds, so repeated saves get
            // distinct suggestions.
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                Filter = $"图像文件|*.bmp;*.jpg;*.png;*.gif;",
                FilterIndex = 2,
                RestoreDirectory = true,
                FileName = $"惠下单照片_{DateTime.Now.ToString("yyyyMMddHHmmssfff")}",
                DefaultExt = "jpg",
            };
            // Without a local file, confirming the dialog writes nothing; an existing target is
            // overwritten.
            if (sfd.ShowDialog() == true && File.Exists(NimMsg.LocalFilePath))
            {
                File.Copy(NimMsg.LocalFilePath, sfd.FileName, true);
            }
        }

        protected override void OnBodyLeftClick()
        {
            base.OnBodyLeftClick();
            // Any open preview window is closed first, matched by type name, so only one preview
            // exists at a time.
            foreach (Window item in Application.Current.Windows)
            {
                if (item.GetType().ToString() == typeof(HIMImgWindow).ToString())
                {
                    item.Close();
                }
            }

            var previewWindow = new HIMImgWindow();
            var fullImgPath = "";
            if (File.Exists(NimMsg.LocalFilePath))
            {
                fullImgPath = NimMsg.LocalFilePath;
            }
            else if (NimMsg.ImageAttachment != null && !string.IsNullOrEmpty(NimMsg.ImageAttachment.RemoteUrl))
            {
                fullImgPath = NimMsg.ImageAttachment.RemoteUrl;
            }
            // The path is empty when neither the local file nor a remote URL is available.
            previewWindow.SetSource(fullImgPath, NimMsg.ClientMsgID);

            previewWindow.Show();
        }
    }
}
