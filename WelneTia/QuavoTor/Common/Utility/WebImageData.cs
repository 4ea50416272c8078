/*
 * Holds the addresses, folder and file name for one web image, its download progress, and
 * delegates a caller can set to hear progress and completion.
 */
using System;

namespace QuavoTor.Common.Utility
{
    public class WebImageData
    {
        public string Folder { get; set; }
        public string defaultUri { get; set; }
        public string HttpUri { get; set; }  //网络路径
        public string ImageName { get; set; }   //文件名
        public string SavedLocalUri { get; set; } //本地路径
        private int _progressPercentage;
        public Action<int> DownloadPercentage;
        public int ProgressPercentage
        {
            get
            {
                return _progressPercentage;
            }
            // The handler gets the new value before it is stored, so reading ProgressPercentage
            // inside the handler still returns the previous value.
            set
            {
                if (DownloadPercentage != null)
                    DownloadPercentage(value);
                _progressPercentage = value;
            }
        }
        public Action<bool> DownloadComplete;
    }
}
