/*
 * Image viewer that reads a list of WebImageData from DeliverContext.Info when loaded, shows the
 * first entry, and steps back or forward by locating currentImg in the list. Stepping stops at
 * either end instead of wrapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WelneTia.Model;
using WelneTia.ViewModel;
using WelneTia.ViewModel.Pages;
using QuavoTor.Common.Utility;
using QuavoTor.View;

namespace WelneTia.View
{
    public class ShowImageWindow : BaseImgWindow
    {
        private List<WebImageData> ImgList = null;
        private WebImageData currentImg;

        public ShowImageWindow()
        {
            this.Loaded += ShowImageWindow_Loaded;
        }

        //显示图片
        void ShowImageWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // If Info isn't such a list, ImgList stays null and nothing is shown or navigated.
            ImgList = this.DeliverContext.Info as List<WebImageData>;
            currentImg = ImgList?.FirstOrDefault();
            if (currentImg != null)
                SetSource(currentImg.HttpUri,"",true);
        }

        //上一个图片
        protected override void PrevImg()
        {
            if (ImgList != null)
            {
                var len = ImgList.IndexOf(currentImg);
                if (len > 0)
                {
                    currentImg = ImgList[len - 1];
                    SetSource(currentImg.HttpUri, "", true);
                }
            }
        }

        //下一个图片
        protected override void NextImg()
        {
            if (ImgList != null)
            {
                var len = ImgList.IndexOf(currentImg);
                // Example: with 3 images and the last one shown, index 2 is not below 2, so
                // nothing changes.
                if (len < (ImgList.Count -1))
                {
                    currentImg = ImgList[len + 1];
                    SetSource(currentImg.HttpUri, "", true);
                }
            }
        }
    }
}
