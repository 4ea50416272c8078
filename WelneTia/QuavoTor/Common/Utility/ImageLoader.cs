/*
 * Downloads images over HTTP into a local folder and reports the local file path through a
 * callback; when the file already exists on disk it is served from there. Load builds an
 * ImageLoaderTask and AddWork pushes it onto a shared stack, then starts one BackgroundWorker.
 * BgWorker_DoWork pops every pending task and starts an asynchronous WebClient download for each.
 * Each download's completion handler saves the bytes with SavePicFile and then raises the task's
 * DownloadComplated and CallBack. All use goes through the single instance exposed as Current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Threading;
using QuavoTor.Common.Logging;
using QuavoTor.Logic.ApiClient;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 网络图片下载类，保存到本地
    /// </summary>
    public class ImageLoader
    {
        public static ImageLoader Current { get { return instance; } }
        private static ImageLoader instance = new ImageLoader();
        private ImageLoader()
        {
            _loaderQue = new Stack<ImageLoaderTask>();
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += BgWorker_DoWork;
            bgWorker.RunWorkerCompleted += BgWorker_RunWorkerCompleted;
        }
        public void Load(string url, string folderName, Action<Uri> callBack)
        {
            // The file name is derived from the whole URL by UrlEncoder.escapeURIComponent, so
            // later loads of the same URL look for the same local file.
            string fileName = UrlEncoder.escapeURIComponent(url);
            Load(url, folderName, fileName, callBack);
        }
        public void Load(string url, string folderName, string fileName, Action<Uri> callBack)
        {
            string localPath = GetLocalPath(folderName, fileName);
            // A file that already exists skips the download: the callback runs synchronously on
            // the caller's thread with the local path, and no task is queued.
            if (System.IO.File.Exists(localPath))
            {
                if (callBack != null)
                {
                    callBack(new Uri(localPath, UriKind.RelativeOrAbsolute));
                }
                return;
            }
            ImageLoaderTask task = new ImageLoaderTask()
            {
                HttpUrl = url,
                LocalUrl = localPath,
                CallBack = callBack,
            };
            AddWork(task);
        }
        /// <summary>
        /// The caller-built task is queued as it is, with no check for an existing file, and its
        /// LocalUrl is used as the save path.
        /// </summary>
        public void Load(ImageLoaderTask model)
        {
            AddWork(model);
        }
        #region private
        /// <summary>
        /// This is a stack, so the task added last starts first: with A, B and C pushed before the
        /// worker runs, C's download starts before B's and then A's.
        /// </summary>
        private Stack<ImageLoaderTask> _loaderQue;
        private BackgroundWorker bgWorker;
        private DownloadDataCompletedEventHandler tempCompletedEvent;
        private DownloadProgressChangedEventHandler tempProgressEvent;
        private void AddWork(ImageLoaderTask model)
        {
            // The same lock guards the Pop in BgWorker_DoWork, so pushes and pops from different
            // threads do not interleave.
            lock (_loaderQue)
            {
                _loaderQue.Push(model);
            }
            if (!bgWorker.IsBusy)
            {
                bgWorker.RunWorkerAsync();
            }
        }
        private void BgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_loaderQue.Count > 0)
            {
                if (!bgWorker.IsBusy)
                {
                    bgWorker.RunWorkerAsync();
                }
            }
        }
        private void BgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The loop only starts downloads and does not wait for them, so the worker can finish
            // while downloads are still running; their results arrive later through the WebClient
            // events.
            while (true)
            {
                ImageLoaderTask model;
                lock (_loaderQue)
                {
                    if (_loaderQue.Count == 0)
                        break;
                    model = _loaderQue.Pop();
                }
                if (model != null)
                {
                    ExtendedWebClient client = new ExtendedWebClient(45000);
                    client.Headers.Add(HttpRequestHeader.UserAgent, Config.UserAgent);
                    client.DownloadDataAsync(new Uri(model.HttpUrl, UriKind.RelativeOrAbsolute));
                    client.DownloadDataCompleted +=
                      tempCompletedEvent =
                      new DownloadDataCompletedEventHandler((s, d) =>
                      {
                          tempCompletedEvent = null;
                          tempProgressEvent = null;

                          // Nothing is saved and no callback runs on an error or an empty body.
                          // After a successful download the task's CallBack receives the local path.
                          if (d.Error == null && d.Result != null && d.Result.Length > 0)
                          {
                              byte[] bb = new byte[d.Result.Length];
                              d.Result.CopyTo(bb, 0);
                              {
                                  SavePicFile(model.LocalUrl, bb);
                              }
                              // The file is written before either callback runs. SavePicFile only
                              // logs a failure, so both callbacks still run after a failed write.
                              if (model.DownloadComplated != null)
                                  model.DownloadComplated(d);
                              if (model.CallBack != null)
                                  model.CallBack(new Uri(model.LocalUrl, UriKind.RelativeOrAbsolute));
                          }
                      });
                    client.DownloadProgressChanged +=
                        tempProgressEvent =
                        new DownloadProgressChangedEventHandler((s, d) =>
                        {
                            // Progress events are passed on unchanged to the task's optional
                            // handler.
                            if (model.DownloadProgressChanged != null)
                                model.DownloadProgressChanged(d);
                        });
                }
            }
        }
        /// <summary>
        /// 保存本地文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="data"></param>
        void SavePicFile(string path, byte[] data)
        {
            try
            {
                // Missing directories, nested ones included, are created before the write, because
                // CreateDirectory builds the whole path; any exception is logged instead of
                // thrown.
                string dirPath = System.IO.Path.GetDirectoryName(path);
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
                System.IO.File.WriteAllBytes(path, data);
            }
            catch (Exception ex)
            {
                Logger.LogException("SavePicFile Error:", ex);
            }
        }
        string GetLocalPath(string folerName, string fileName)
        {
            // Joins folder and file with a slash, then turns every forward slash into a backslash,
            // e.g. folder "cache/img" and file "a.png" give "cache\img\a.png".
            return (folerName + "/" + fileName).Replace("/", "\\");
        }
        #endregion
    }
    /// <summary>
    /// Describes one download: the source URL, the local file path, and optional handlers for the
    /// local path, the raw completion event and progress.
    /// </summary>
    public class ImageLoaderTask
    {
        public string HttpUrl { get; set; }
        public string LocalUrl { get; set; }
        public Action<Uri> CallBack { get; set; }
        public Action<DownloadDataCompletedEventArgs> DownloadComplated { get; set; }
        public Action<DownloadProgressChangedEventArgs> DownloadProgressChanged { get; set; }

    }
}
