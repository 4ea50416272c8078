// Stand-in for ScreenShotLib, the region-screenshot window of the IM chat, on plain WPF. The window
// covers the screens with a picture of them taken when it is created; dragging the mouse marks a
// region, releasing it hands the region back (OK), Esc or the right button cancels. Only the members
// the client calls.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace ScreenShotLib
{
    public enum OperateType
    {
        OK,
        Cancel,
    }

    public enum ImageFormat
    {
        PNG,
    }

    public class ScreenShotEventArgs : EventArgs
    {
        public ScreenShotEventArgs(OperateType resultType, BitmapSource bitmap)
        {
            ResultType = resultType;
            Bitmap = bitmap;
        }

        public OperateType ResultType { get; }

        /// <summary>The marked region; null when cancelled.</summary>
        public BitmapSource Bitmap { get; }
    }

    public class ScreenShot : Window
    {
        public delegate void ScreenShotEventHandler(object sender, ScreenShotEventArgs e);

        public event ScreenShotEventHandler ScreenShotEvent;

        private readonly BitmapSource _screen;
        private readonly Canvas _canvas = new Canvas();
        private readonly Rectangle _region = new Rectangle { Stroke = Brushes.Red, StrokeThickness = 1, Fill = new SolidColorBrush(Color.FromArgb(40, 255, 255, 255)) };
        private Point _start;
        private bool _done;

        public ScreenShot()
        {
            _screen = CaptureScreens();
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            Cursor = Cursors.Cross;
            Left = SystemParameters.VirtualScreenLeft;
            Top = SystemParameters.VirtualScreenTop;
            Width = SystemParameters.VirtualScreenWidth;
            Height = SystemParameters.VirtualScreenHeight;
            _canvas.Background = new ImageBrush(_screen);
            Content = _canvas;
        }

        /// <summary>Writes the image to path in the given format.</summary>
        public static void SaveImage(BitmapSource bitmap, ImageFormat format, string path)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = File.Create(path))
                encoder.Save(stream);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            _start = e.GetPosition(_canvas);
            _region.Width = _region.Height = 0;
            Canvas.SetLeft(_region, _start.X);
            Canvas.SetTop(_region, _start.Y);
            if (!_canvas.Children.Contains(_region))
                _canvas.Children.Add(_region);
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsMouseCaptured)
                return;
            var p = e.GetPosition(_canvas);
            Canvas.SetLeft(_region, Math.Min(p.X, _start.X));
            Canvas.SetTop(_region, Math.Min(p.Y, _start.Y));
            _region.Width = Math.Abs(p.X - _start.X);
            _region.Height = Math.Abs(p.Y - _start.Y);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!IsMouseCaptured)
                return;
            ReleaseMouseCapture();
            // The window is sized in device-independent units, the picture in pixels.
            var sx = _screen.PixelWidth / ActualWidth;
            var sy = _screen.PixelHeight / ActualHeight;
            var rect = new Int32Rect((int)(Canvas.GetLeft(_region) * sx), (int)(Canvas.GetTop(_region) * sy),
                (int)(_region.Width * sx), (int)(_region.Height * sy));
            rect.Width = Math.Min(rect.Width, _screen.PixelWidth - rect.X);
            rect.Height = Math.Min(rect.Height, _screen.PixelHeight - rect.Y);
            if (rect.Width > 0 && rect.Height > 0)
                Finish(OperateType.OK, new CroppedBitmap(_screen, rect));
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            Finish(OperateType.Cancel, null);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Escape)
                Finish(OperateType.Cancel, null);
        }

        private void Finish(OperateType result, BitmapSource bitmap)
        {
            if (_done)
                return;
            _done = true;
            Close();
            ScreenShotEvent?.Invoke(this, new ScreenShotEventArgs(result, bitmap));
        }

        private static BitmapSource CaptureScreens()
        {
            var bounds = System.Windows.Forms.SystemInformation.VirtualScreen;
            using (var bmp = new System.Drawing.Bitmap(bounds.Width, bounds.Height))
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                    g.CopyFromScreen(bounds.X, bounds.Y, 0, 0, bmp.Size);
                var hBitmap = bmp.GetHbitmap();
                try
                {
                    var source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    source.Freeze();
                    return source;
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
