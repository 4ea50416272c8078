/*
 * An Image control that shows a picture from a web address, backed by a local cache file named
 * after the MD5 of the escaped address. Setting WebUri writes the address into WebImageData and
 * reloads, and assigning a new WebImageData also reloads. Loading first shows the default picture,
 * then either reads the cached file or hands a download task to ImageLoader.Current, whose
 * completion and progress callbacks are marshalled to the UI thread. ResetSource decodes the bytes
 * into Source and reports the outcome through DownloadComplete.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using QuavoTor.Common.Utility;
using QuavoTor.Common.Logging;

using System.IO;


namespace QuavoTor.View.Controls
{
    public class WebImage : Image
    {

        /// <summary>
        /// Defaults to true; when false, an existing cache file is ignored and the picture is
        /// downloaded again.
        /// </summary>
        public static readonly DependencyProperty IsCacheEnableProperty =
            DependencyProperty.Register("IsCacheEnable", typeof(bool), typeof(WebImage), new PropertyMetadata(true));

        public bool IsCacheEnable
        {
            set
            {
                SetValue(IsCacheEnableProperty, value);
            }
            get
            {
                return (bool)GetValue(IsCacheEnableProperty);
            }
        }

        public WebImage()
        {
            // When the current source fails to load or decode, the control falls back to the
            // default picture, if WebImageData names one.
            this.ImageFailed += WebImage_ImageFailed;
        }


        void WebImage_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(WebImageData?.defaultUri))
            {
                BitmapImage bitmap = new BitmapImage(new Uri(WebImageData.defaultUri, UriKind.RelativeOrAbsolute));
                Source = bitmap;
            }
        }


        public WebImageData WebImageData {
            set
            {
                SetValue(WebImageDataProperty, value);
            }
            get
            {
                return (WebImageData)GetValue(WebImageDataProperty);
            }
        }

        /// <summary>
        /// Only assigning a different object triggers LoadImage through DataChanged; changing
        /// fields of the current object does not reload.
        /// </summary>
        public static readonly DependencyProperty WebImageDataProperty =
            DependencyProperty.Register("WebImageData", typeof(WebImageData), typeof(WebImage), new PropertyMetadata(null, DataChanged));

        static void DataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WebImage image = (WebImage)d;
            image.LoadImage();
        }

        public string WebUri
        {
            set
            {
                SetValue(WebUriProperty, value);
            }
            get
            {
                return (string)GetValue(WebUriProperty);
            }
        }

        /// <summary>
        /// The metadata carries only the change callback, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty WebUriProperty =
            DependencyProperty.Register("WebUri", typeof(string), typeof(WebImage), new PropertyMetadata(UriChanged));

        /// <summary>
        /// HttpUri is synced first because LoadImage reads the address only from WebImageData,
        /// never from WebUri.
        /// </summary>
        static void UriChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WebImage image = (WebImage)d;
            image.InitWebData();
            image.LoadImage();
        }


        void InitWebData()
        {
            // An existing WebImageData is kept, and a later WebUri change updates its HttpUri.
            if (WebImageData == null)
            {
                WebImageData webImageData = new WebImageData();
                webImageData.HttpUri = this.WebUri;
                SetValue(WebImageDataProperty, webImageData);
            }
            else
            {
                WebImageData.HttpUri = this.WebUri;
            }

        }

        void LoadImage()
        {
            #region AddDefaultimage
            // The default picture is shown first, so something is visible while the cache is read
            // or the download runs.
            if (!string.IsNullOrEmpty(WebImageData?.defaultUri))
            {
                BitmapImage defaultBitmapImage = new BitmapImage(new Uri(WebImageData.defaultUri, UriKind.RelativeOrAbsolute));
                Source = defaultBitmapImage;
            }
            #endregion

            // No address, or the built-in default avatar path, stops here and leaves the default
            // picture in place; a null WebImageData also returns here, so it is non-null below.
            if (string.IsNullOrEmpty(WebImageData?.HttpUri) || WebImageData?.HttpUri == "/Resource/img/hxImg/default_avatar.png")
                return;

            // With no folder given, a Cache folder under Config.UserFolder is used and written
            // back into WebImageData for later loads.
            if (string.IsNullOrEmpty(WebImageData?.Folder))
            {
                WebImageData.Folder = System.IO.Path.Combine(Config.UserFolder, "Cache");
            }

            // Each address maps to one file, so two controls with the same HttpUri share a single
            // cache file.
            string localUri = WebImageData?.Folder + "\\" + MD5.GetMd5String(UrlEncoder.escapeURIComponent(WebImageData?.HttpUri));
            if (File.Exists(localUri) && IsCacheEnable)
            {
                ResetSource(localUri);
            }
            else
            {
                ImageLoaderTask task = new ImageLoaderTask();
                task.HttpUrl = WebImageData?.HttpUri;
                task.LocalUrl = localUri;

                // Runs on the UI thread and applies the bytes only if HttpUri still equals this
                // task's address, so a download finishing after the address changed cannot replace
                // the newer picture.
                task.DownloadComplated = (d) =>
                {
                    CommonHelper.InvokeOnUI(() =>
                    {
                        if (WebImageData?.HttpUri == task.HttpUrl)
                        {
                            ResetSource(localUri, task.HttpUrl, d.Result);
                        }
                    });
                };
                // Progress is forwarded into ProgressPercentage only when DownloadPercentage is
                // non-null at the moment the task is built.
                if (WebImageData.DownloadPercentage != null)
                {
                    task.DownloadProgressChanged += (d) =>
                    {
                        CommonHelper.InvokeOnUI(() =>
                        {
                            if (WebImageData != null)
                            {
                                WebImageData.ProgressPercentage = d.ProgressPercentage;
                            }

                        });

                    };
                }
                ImageLoader.Current.Load(task);

            }

        }


        /// <summary>
        /// With data, it decodes the downloaded bytes and records localUri as SavedLocalUri;
        /// without data, it reads the cached file. CacheOption OnLoad makes EndInit read the whole
        /// stream, so the image no longer depends on it afterwards.
        /// </summary>
        private void ResetSource(string localUri, string httpUrl = null, byte[] data = null)
        {
            if (data != null)
            {
                bool isSuccess = false;
                try
                {
                    if (WebImageData != null)
                    {
                        WebImageData.SavedLocalUri = localUri;
                    }

                    byte[] bs = data;

                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    Stream sm = new MemoryStream(bs);
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = sm;
                    bitmapImage.EndInit();
                    Source = bitmapImage;

                    isSuccess = true;
                }
                catch (Exception ex)
                {
                    Logger.LogException("图片解析异常 url:" + httpUrl, ex);
                }
                finally
                {
                    // DownloadComplete gets the outcome whether decoding succeeded or threw, so
                    // false reaches callers when the bytes were not a valid image.
                    if (WebImageData != null && WebImageData.DownloadComplete != null)
                    {
                        WebImageData.DownloadComplete(isSuccess);
                    }
                }

            }
            else if (File.Exists(localUri) && File.GetAttributes(localUri) != FileAttributes.Offline)
            {
                // Read or decode errors are swallowed here, so the default picture stays and
                // DownloadComplete is not raised.
                try
                {
                    using (FileStream fs = File.OpenRead(localUri))
                    {
                        // An empty file produces no image and raises no DownloadComplete.
                        if (fs.Length > 0 && fs.CanRead)
                        {
                            byte[] bs = new byte[fs.Length];
                            fs.Read(bs, 0, bs.Length);
                            BitmapImage LocalBitmapImage = new BitmapImage();
                            LocalBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            Stream sm = new MemoryStream(bs);
                            LocalBitmapImage.BeginInit();
                            LocalBitmapImage.StreamSource = sm;
                            LocalBitmapImage.EndInit();
                            Source = LocalBitmapImage;
                            if (WebImageData != null && WebImageData.DownloadComplete != null)
                            {
                                WebImageData.DownloadComplete(true);
                            }

                        }
                    }
                }
                catch (Exception)
                {

                }

            }
        }
    }
}
