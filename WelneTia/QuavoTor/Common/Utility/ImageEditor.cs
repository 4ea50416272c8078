/*
 * Resizes, compresses and combines images with System.Drawing. The GetImageThumb overloads fit an
 * image inside a maximum box and keep its aspect ratio. GetReducedImage stretches an image to an
 * exact size. GetCompressImage shrinks the longer side to a limit and re-encodes the file through
 * GetGraphics and SaveImage2File. MakePicture lays one to four thumbnails on a white canvas and
 * saves the result as a JPEG. The thumbnail methods log errors and return null, GetCompressImage
 * returns the error as a message, and returned bitmaps belong to the caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QuavoTor.Common.Logging;
using QuavoTor.Global.Extension;

namespace QuavoTor.Common.Utility
{
    public class ImageEditor
    {
        /// <summary>
        /// 得到图片文件的压缩版本
        /// </summary>
        /// <param name="filePath">原始图片文件</param>
        /// <param name="MaxWidth">最大宽度</param>
        /// <param name="MaxHeight">最大高度</param>
        /// <returns>压缩后的图片</returns>
        public static Image GetImageThumb(string filePath,int MaxWidth,int MaxHeight)
        {
            try
            {
                Image srcImg = Image.FromFile(filePath);

                int width = srcImg.Width;
                int height = srcImg.Height;
                // An image that already fits keeps its size and is only copied into a new 32-bit
                // ARGB bitmap.
                if (srcImg.Width > MaxWidth || srcImg.Height > MaxHeight)
                {
                    // Comparing aspect ratios picks the side that limits the fit: 800x400 into
                    // 200x200 gives 2 > 1, so width becomes 200 and height becomes 400*200/800 =
                    // 100. Integer division truncates the other side.
                    if ((double)srcImg.Width / srcImg.Height > (double)MaxWidth / MaxHeight)//宽度比例比较大
                    {
                        width = MaxWidth;
                        height = srcImg.Height * MaxWidth / srcImg.Width;
                    }
                    else//高度比例较大
                    {
                        height = MaxHeight;
                        width = srcImg.Width * MaxHeight / srcImg.Height;
                    }
                }

                Bitmap destImage = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                Graphics graphic = Graphics.FromImage(destImage);
                graphic.Clear(Color.Transparent);
                graphic.DrawImage(srcImg, new Rectangle(0, 0, width, height));
                // The source is loaded here, so it is released here; the caller disposes the
                // returned thumbnail.
                srcImg.Dispose();
                return destImage;
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreadable file, is logged and yields null, which
                // MakePicture replaces with a blank bitmap.
                Logger.LogError(ex.Message,ex);
                return null;
            }
        }

        /// <summary>
        /// 得到图片的压缩版本
        /// </summary>
        /// <param name="srcImg">原始图片</param>
        /// <param name="MaxWidth">最大宽度</param>
        /// <param name="MaxHeight">最大高度</param>
        /// <returns>压缩后的图片</returns>
        public static Image GetImageThumb(Image srcImg, int MaxWidth, int MaxHeight)
        {
            // This overload uses the same fitting rules as the file overload; it draws from the
            // caller's image but does not dispose it.
            try
            {
                int width = srcImg.Width;
                int height = srcImg.Height;
                if (srcImg.Width > MaxWidth || srcImg.Height > MaxHeight)
                {
                    if ((double)srcImg.Width / srcImg.Height > (double)MaxWidth / MaxHeight)//宽度比例比较大
                    {
                        width = MaxWidth;
                        height = srcImg.Height * MaxWidth / srcImg.Width;
                    }
                    else//高度比例较大
                    {
                        height = MaxHeight;
                        width = srcImg.Width * MaxHeight / srcImg.Height;
                    }
                }

                Bitmap destImage = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                Graphics graphic = Graphics.FromImage(destImage);
                graphic.Clear(Color.Transparent);
                graphic.DrawImage(srcImg, new Rectangle(0, 0, width, height));
                return destImage;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message, ex);
                return null;
            }
        }
       /// <summary>
        /// 压缩图片到固定大小
       /// </summary>
        public static Image GetReducedImage(string filePath, int Width, int Height)
        {
            try
            {
                // The image is stretched to exactly Width by Height, so its aspect ratio is not
                // kept.
                Image srcImg = Image.FromFile(filePath);
                Bitmap destImage = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
                Graphics graphic = Graphics.FromImage(destImage);
                graphic.Clear(Color.Transparent);
                graphic.DrawImage(srcImg, new Rectangle(0, 0, Width, Height));
                srcImg.Dispose();
                return destImage;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message, ex);
                return null;
            }
        }



        /// <summary>
        /// Bytes-per-pixel threshold used by GetCompressImage: an image that keeps its size is
        /// rewritten only when its file has at least width*height*sizePerPx bytes. For example, a
        /// 1000x1000 image is skipped below 180000 bytes.
        /// </summary>
        private static readonly double sizePerPx = 0.18;
        /// <summary>
        /// 根据限定大小产生压缩后的图片  
        /// </summary>
        /// <param name="destPath">目标图片路径</param>
        /// <param name="srcPath">源图片路径</param>
        /// <param name="maxLength">最大边长</param>
        /// <param name="quality">质量(50-100)</param>
        /// <param name="error">失败原因</param>
        /// <param name="mimeType">预期输出格式</param>
        /// <returns>是否压缩成功</returns>
        public static bool GetCompressImage(string destPath, string srcPath, int maxLength, int quality, out string error, string mimeType = "image/jpeg")
        {
            bool result = false;
            error = string.Empty;
            // Zero means keep the original dimensions; a negative limit is rejected before the
            // file is opened.
            if (maxLength < 0)
            {
                error = "最大边长不能小于0";
                return result;
            }
            Image origin = null;
            Image ret = null;
            Graphics g = null;
            try
            {
                origin = Image.FromFile(srcPath, false);//原始图                
                FileInfo fileinfo = new FileInfo(srcPath);
                int toWidth = origin.Width;//用于设定目标边长
                int toHeight = origin.Height;
                if (maxLength > 0)
                {
                    // aspRate is height over width and is used to scale the other side, with
                    // rounding.
                    float aspRate = (float)origin.Height / origin.Width;
                    // Only the longer side is clamped: 4000x3000 with maxLength 1000 becomes
                    // 1000x750. A square or portrait image falls to the height branch, so
                    // 2000x2000 becomes 1000x1000.
                    if (toWidth > toHeight && toWidth > maxLength)
                    {
                        toWidth = maxLength;
                        toHeight = Convert.ToInt32(toWidth * aspRate);
                    }
                    else if (toHeight > maxLength)
                    {
                        toHeight = maxLength;
                        toWidth = Convert.ToInt32(toHeight / aspRate);
                    }
                }
                // Returns false with a message, not an exception, when the size is unchanged and
                // the file is small for its pixel count.
                if (toWidth == origin.Width && toHeight == origin.Height && fileinfo.Length < toWidth * toHeight * sizePerPx) //图片不需要压缩
                {
                    error = "图片不需要压缩优化";
                    return result;
                }

                ret = new System.Drawing.Bitmap(toWidth, toHeight);

                g = GetGraphics(ret);

                g.DrawImage(origin, new System.Drawing.Rectangle(0, 0, toWidth, toHeight),
                    new System.Drawing.Rectangle(0, 0, origin.Width, origin.Height),
                    System.Drawing.GraphicsUnit.Pixel);

                // Image.FromFile keeps the source file locked while the image lives, so the image
                // is disposed before the same path is overwritten; the second Dispose in finally
                // has no further effect.
                if (destPath == srcPath)
                {
                    origin.Dispose();
                }

                SaveImage2File(destPath, ret, quality, mimeType);

                result = true;
            }
            catch (Exception ex)
            {
                // Failures come back through error and a false result rather than being thrown or
                // logged.
                error = ex.Message;
            }
            finally
            {
                if (origin != null)
                {
                    origin.Dispose();
                }

                if (ret != null)
                {
                    ret.Dispose();
                }

                if (g != null)
                {
                    g.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// 根据传入图片返回图片的graphics对象
        /// </summary>
        public static Graphics GetGraphics(Image img)
        {
            Graphics g = Graphics.FromImage(img);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;//高质量
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            return g;
        }

        /// <summary>
        /// 将制定的图片保存到文件中
        /// </summary>
        public static void SaveImage2File(string path, Image destImage, int quality, string mimeType = "image/jpeg")
        {
            // Quality outside 1 to 100 falls back to 95.
            if (quality <= 0 || quality > 100)
                quality = 95;

            FileInfo file = new FileInfo(path);
            // The target folder is created if needed, so Save does not fail on a missing
            // directory.
            if (!Directory.Exists(file.DirectoryName))
            {
                Directory.CreateDirectory(file.DirectoryName);
            }
            // The parameterless EncoderParameters holds one slot, which is filled with the quality
            // setting.
            EncoderParameters encoderParams = new EncoderParameters();
            EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
            encoderParams.Param[0] = encoderParam;
            // The encoder is chosen by an exact match on the MIME type, such as "image/jpeg".
            ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().FirstOrDefault(ici => ici.MimeType == mimeType);
            destImage.Save(path, codec, encoderParams);

        }
        /// <summary>
        /// 合并图片生成静态的图文
        /// </summary>
        /// <param name="pixWidth"></param>
        /// <param name="pixHeight"></param>
        /// <param name="imagePaths"></param>
        public static string MakePicture(int pixWidth, int pixHeight, params string[] imagePaths)
        {
            // The half sizes are the bounds of each tile when more than one image is combined.
            int pixHalfHeight = pixHeight / 2;
            int pixHalfWidth = pixWidth / 2;
            Bitmap bitmap = new Bitmap(pixWidth, pixHeight, PixelFormat.Format32bppArgb);
            System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(bitmap);
            graphic.Clear(Color.White);
            if (imagePaths.Length == 1)
            {
                // A single image is fitted to the whole canvas and drawn at its own size at the
                // top-left, leaving white where it is smaller.
                var img1= GetImageThumb(imagePaths.First(), pixWidth, pixHeight) ?? new Bitmap(pixWidth, pixHeight);
                graphic.DrawImage(img1, new Rectangle(0, 0, img1.Width, img1.Height));
                img1.Dispose();
            }
            else if (imagePaths.Length == 2)
            {
                // Two images are each fitted to a quarter tile and stacked in one column, shifted
                // right by half the first thumbnail's width. For a 200x200 canvas and two square
                // photos, the 100x100 thumbnails land at (50,0) and (50,100).
                var img1 = GetImageThumb(imagePaths.First(), pixHalfWidth, pixHalfHeight) ?? new Bitmap(pixHalfWidth, pixHalfHeight);
                var img2 = GetImageThumb(imagePaths.Last(), pixHalfWidth, pixHalfHeight) ?? new Bitmap(pixHalfWidth, pixHalfHeight);
                graphic.DrawImage(img1, new Rectangle(img1.Width / 2, 0, img1.Width, img1.Height));
                graphic.DrawImage(img2, new Rectangle(img1.Width / 2, img1.Height, img2.Width, img2.Height));
                img1.Dispose();
                img2.Dispose();
            }
            else if (imagePaths.Length == 3)
            {
                // With three images, the first sits in the left half at a quarter of the height,
                // so it is centred vertically, and the other two fill the right column top and
                // bottom; DrawThumb stretches each one to its tile.
                DrawThumb(graphic, imagePaths.First(), pixHalfWidth, pixHalfHeight, new Rectangle(0, pixHalfHeight / 2, pixHalfWidth, pixHalfHeight));
                DrawThumb(graphic, imagePaths[1], pixHalfWidth, pixHalfHeight, new Rectangle(pixHalfWidth, 0, pixHalfWidth, pixHalfHeight));
                DrawThumb(graphic, imagePaths.Last(), pixHalfWidth, pixHalfHeight, new Rectangle(pixHalfWidth, pixHalfHeight, pixHalfWidth, pixHalfHeight));
            }
            else
            {
                // With four or more images, they fill a 2x2 grid, left column first and then the
                // right; paths past the fourth are ignored.
                DrawThumb(graphic, imagePaths.First(), pixHalfWidth, pixHalfHeight, new Rectangle(0, 0, pixHalfWidth, pixHalfHeight));
                DrawThumb(graphic, imagePaths[1], pixHalfWidth, pixHalfHeight, new Rectangle(0, pixHalfHeight, pixHalfWidth, pixHalfHeight));
                DrawThumb(graphic, imagePaths[2], pixHalfWidth, pixHalfHeight, new Rectangle(pixHalfWidth, 0, pixHalfWidth, pixHalfHeight));
                DrawThumb(graphic, imagePaths[3], pixHalfWidth, pixHalfHeight, new Rectangle(pixHalfWidth, pixHalfHeight, pixHalfWidth, pixHalfHeight));
            }
            // The file is named from the current time inside the imgCache folder under
            // Config.ExeFolder, and SaveImage2File creates that folder if needed.
            var retPath = Path.Combine(Config.ExeFolder, "imgCache\\") + DateTime.Now.ToUtcTimeLong() + ".jpg";
            // The canvas is saved at quality 100 with the default JPEG MIME type, and the returned
            // path is its only handle.
            SaveImage2File(retPath, bitmap, 100);
            graphic.Dispose();
            bitmap.Dispose();
            return retPath;
        }

        /// <summary>
        /// Draws the thumbnail of one file into rect and releases the thumbnail; a file that can't
        /// be read leaves its tile blank.
        /// </summary>
        private static void DrawThumb(Graphics graphic, string path, int maxWidth, int maxHeight, Rectangle rect)
        {
            // A missing thumbnail is replaced by an empty bitmap of the tile's maximum size, so
            // the drawing still succeeds.
            using (Image thumb = GetImageThumb(path, maxWidth, maxHeight) ?? new Bitmap(maxWidth, maxHeight))
            {
                graphic.DrawImage(thumb, rect);
            }
        }
    }
}
