/*
 * Renders an audio message as a clickable voice bubble with a seconds label and, for received
 * messages, an unread marker, and plays the clip on click. CreateBody builds the layout and two
 * timers. The timers share the label, the icon image and the _playedSeconds/_duration counters.
 * OnBodyLeftClick starts or stops the timers alongside AudioAPI playback. The one-second timer
 * counts played seconds and stops itself once the count passes the duration; the 300 ms timer
 * cycles three icon frames until it sees the one-second timer disabled. CreateBody must run before
 * any click, since only it creates the timers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NIM.Messagelog;
using NIM.Nos;
using NIM.SessionHistory;
using NIMAudio;
using WelneTia.Interactions.Converters;
using System.Timers;


namespace QuavoTor.Module.IM.Msg
{
    /// <summary>
	/// 消息视图：音频
	/// </summary>
	public class HMsgAudioView : BaseHMsgView
    {
        /// <summary>
        /// Seconds counter shown on the label during playback; it starts at 1 and goes back to 1
        /// whenever the count passes _duration, so each replay counts from 1.
        /// </summary>
        private double _playedSeconds = 1;
        /// <summary>
        /// Clip length in whole seconds, rounded from the attachment's milliseconds; it stays 1
        /// without an attachment and drives the bubble width, the label and the play timer's stop
        /// point.
        /// </summary>
        private double _duration = 1;
        /// <summary>
        /// Null when the message data is not an audio message; the members below assume it is set.
        /// </summary>
        private NIM.NIMAudioMessage NimMsg
        {
            get { return this.MsgData.Data as NIM.NIMAudioMessage; }
        }
        protected override FrameworkElement CreateBody()
        {
            var bd = (Grid)base.CreateBody();
            bd.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            bd.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

            if (NimMsg.AudioAttachment != null || !string.IsNullOrEmpty(NimMsg.LocalFilePath))
            {
                var container = new Border()
                {
                    CornerRadius = new CornerRadius(4),
                    Cursor = System.Windows.Input.Cursors.Hand,
                };
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                string strAudioLength = "";
                if (NimMsg.AudioAttachment != null)
                {
                    // Duration is in milliseconds and Math.Round uses banker's rounding, so 4600
                    // ms gives 5 and 4500 ms gives 4.
                    _duration = Math.Round(NimMsg.AudioAttachment.Duration / 1000.0);
                }
                // A zero or missing duration leaves the label blank instead of showing 0''.
                if (NimMsg.AudioAttachment != null && NimMsg.AudioAttachment.Duration > 0)
                {
                    strAudioLength = string.Format("{0}''", _duration);
                }
                var audioLengthTxb = new TextBlock()
                {
                    Text = strAudioLength,
                    HorizontalAlignment = this.MsgData.Direction == MsgDirection.Receive ? System.Windows.HorizontalAlignment.Right : System.Windows.HorizontalAlignment.Left,
                    FontSize = 12,
                    Margin = new Thickness(10, 0, 10, 0),
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Foreground = new SolidColorBrush(System.Windows.Media.Colors.Gray),
                };
                // Received messages put the label in column 1, right of the bubble; sent ones put
                // it in column 0, left of it, mirroring the bubble's column set below.
                audioLengthTxb.SetValue(Grid.ColumnProperty, this.MsgData.Direction == MsgDirection.Receive ? 1 : 0);

                if (this.MsgData.Direction == MsgDirection.Send)
                {
                    audioLengthTxb.SetValue(Grid.RowSpanProperty, 2);
                }
                else
                {
                    audioLengthTxb.SetValue(Grid.RowProperty, 1);


                    // Only received messages get the unread marker; its visibility follows
                    // MsgData.IsAudioPlay through the application-level converter, and
                    // OnBodyLeftClick sets that flag on play.
                    var imgUnreadAudio = new Image()
                    {
                        Source = new BitmapImage(new Uri("/WelneTia;component/Resource/img/hxImg/unread_voice.png", UriKind.RelativeOrAbsolute)),
                        HorizontalAlignment = this.MsgData.Direction == MsgDirection.Receive ? System.Windows.HorizontalAlignment.Left : System.Windows.HorizontalAlignment.Right,
                        Stretch = System.Windows.Media.Stretch.None,
                        Margin = new Thickness(10, 0, 10, 0),
                    };
                    imgUnreadAudio.SetValue(Grid.RowProperty, 0);
                    imgUnreadAudio.SetValue(Grid.ColumnProperty, 1);

                    var converter = Application.Current.Resources["BoolToNoVisible"] as BoolToNorVisibility;
                    var unreadBinding = new Binding
                    {
                        Path = new PropertyPath("IsAudioPlay"),
                        Mode = BindingMode.OneWay,
                        Source = this.MsgData,
                        Converter = converter
                    };
                    imgUnreadAudio.SetBinding(UIElement.VisibilityProperty, unreadBinding);

                    grid.Children.Add(imgUnreadAudio);
                }
                grid.Children.Add(audioLengthTxb);
                var img = new Image()
                {
                    Source = this.MsgData.Direction == MsgDirection.Receive ? new BitmapImage(new Uri("/WelneTia;component/Resource/img/hxImg/receive_voice.png", UriKind.RelativeOrAbsolute)) :
                        new BitmapImage(new Uri("/WelneTia;component/Resource/img/hxImg/send_voice.png", UriKind.RelativeOrAbsolute)),
                    HorizontalAlignment = this.MsgData.Direction == MsgDirection.Receive ? System.Windows.HorizontalAlignment.Left : System.Windows.HorizontalAlignment.Right,
                    Stretch = System.Windows.Media.Stretch.None,
                    Margin = new Thickness(10, 0, 10, 0),
                };

                // Width grows slowly with length as 0.5 * d^1.2 + 70: 1 s gives 70.5, 10 s about
                // 77.9 and 60 s about 138 pixels.
                var brd = new Border()
                {
                    CornerRadius = new CornerRadius(4),
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Background = this.MsgData.Direction == MsgDirection.Receive ? ReceiveBgBrush : SendBgBrush,
                    Height = 30,
                    Width = 0.5 * Math.Pow(_duration, 1.2) + 70
                };

                brd.SetValue(Grid.ColumnProperty, this.MsgData.Direction == MsgDirection.Receive ? 0 : 1);
                brd.SetValue(Grid.RowSpanProperty, 2);
                brd.Child = img;
                grid.Children.Add(brd);
                container.Child = grid;
                container.SetValue(Grid.ColumnProperty, this.MsgData.Direction == MsgDirection.Send ? 0 : 1);

                this.CreateArrowForBody(bd, true);

                bd.Children.Add(container);

                _playedSeconds = 1;
                // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why every
                // change to the label or icon goes through InvokeOnUI.
                _audioTimer = new System.Timers.Timer(1000);
                _audioTimer.Elapsed += (a, b) =>
                {
                    QuavoTor.Common.Utility.CommonHelper.InvokeOnUI(() =>
                    {
                        // The tick's UI update runs after _playedSeconds has already been incremented, so
                        // the label may show the next second's value.
                        audioLengthTxb.Text = string.Format("{0}''", _playedSeconds);
                    });
                    // Trace for a 3 s clip: the third tick raises the counter to 4, which exceeds
                    // _duration, so the timer stops and the counter is reset for the next play.
                    _playedSeconds++;
                    if (_playedSeconds > _duration)
                    {
                        _playedSeconds = 1;
                        _audioTimer.Stop();
                        QuavoTor.Common.Utility.CommonHelper.InvokeOnUI(() =>
                        {
                            img.Source = this.MsgData.Direction == MsgDirection.Receive ? new BitmapImage(new Uri("/WelneTia;component/Resource/img/hxImg/receive_voice.png", UriKind.RelativeOrAbsolute)) :
                            new BitmapImage(new Uri("/WelneTia;component/Resource/img/hxImg/send_voice.png", UriKind.RelativeOrAbsolute));
                        });

                    }
                };

                // Every 300 ms the icon shows frame 1, 2 or 3 of the direction's play animation;
                // this timer has no end point of its own.
                _imgTimer = new System.Timers.Timer(300);
                int index = 1;
                _imgTimer.Elapsed += (a, b) =>
                {
                    QuavoTor.Common.Utility.CommonHelper.InvokeOnUI(() =>
                    {
                        img.Source = (this.MsgData.Direction == MsgDirection.Receive ? new BitmapImage(new Uri(string.Format("/WelneTia;component/Resource/img/hxImg/receive_play_voice_{0}.png", index), UriKind.RelativeOrAbsolute)) :
                            new BitmapImage(new Uri(string.Format("/WelneTia;component/Resource/img/hxImg/send_play_voice_{0}.png", index), UriKind.RelativeOrAbsolute)));
                    });
                    index = index < 3 ? index + 1 : 1;
                    // Stopping the play timer, at the clip's end or by a click, ends the animation
                    // on its next tick and restores the still icon.
                    if (!_audioTimer.Enabled)
                    {
                        _imgTimer.Stop();
                        QuavoTor.Common.Utility.CommonHelper.InvokeOnUI(() =>
                            {
                                img.Source = this.MsgData.Direction == MsgDirection.Receive ? new BitmapImage(new Uri("/WelneTia;component/Resource/img/hxImg/receive_voice.png", UriKind.RelativeOrAbsolute)) :
                            new BitmapImage(new Uri("/WelneTia;component/Resource/img/hxImg/send_voice.png", UriKind.RelativeOrAbsolute));
                            });
                        index = 1;
                    }

                };
            }
            return bd;
        }

        private System.Timers.Timer _audioTimer;
        private System.Timers.Timer _imgTimer;

        protected override void OnBodyLeftClick()
        {
            // Any exception in this handler, including from the audio API or the file check, is
            // caught and dropped.
            try
            {
                base.OnBodyLeftClick();
                // A click during playback stops the audio and jumps the counter to _duration, so
                // the next tick runs the normal stop path: at second 2 of a 5 s clip the counter
                // becomes 5, then 6, and both timers stop.
                if (this.MsgData.IsAudioPlay && _audioTimer.Enabled)
                {
                    AudioAPI.StopPlayAudio();
                    _playedSeconds = _duration;
                }
                else
                {

                    // Playback needs the downloaded local file; with only a remote attachment the
                    // click does nothing.
                    if (!string.IsNullOrEmpty(NimMsg.LocalFilePath) && System.IO.File.Exists(NimMsg.LocalFilePath))
                    {
                        _audioTimer.Start();
                        _imgTimer.Start();
                        // Marking the message played hides the unread marker through its binding
                        // and records the played sub-status in the message log.
                        this.MsgData.IsAudioPlay = true;
                        MessagelogAPI.SetMsglogSubStatus(NimMsg.ClientMsgID, NIMMsgLogSubStatus.kNIMMsgLogSubStatusPlayed, null);

                        // The timers were started before playback, so the countdown runs on its
                        // own clock rather than following playback progress.
                        AudioAPI.PlayAudio(NimMsg.LocalFilePath, "", NimMsg.ResourceId, NIMAudioType.kNIMAudioTypeAAC);
                    }

                }


            }
            catch (Exception ex)
            {
            }
        }
    }
}
