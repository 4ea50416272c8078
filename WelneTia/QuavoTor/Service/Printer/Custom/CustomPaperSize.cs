using System;
using System.Linq;
using System.Printing;
using QuavoTor.Common.Utility;
using PaperKind = System.Drawing.Printing.PaperKind;
using PaperSize = System.Drawing.Printing.PaperSize;

namespace QuavoTor.Service.Printer.Custom
{
    /// <summary>
    /// 自定义纸张
    /// </summary>
    public class CustomPaperSize
    {
        private double _height;

        private string _name;

        private double _width;

        private PaperSize _sysPaperSize;

        /// <summary>
        /// 自定义纸张标准
        /// </summary>
        /// <param name="name">纸张名称</param>
        /// <param name="width">纸张宽度 厘米</param>
        /// <param name="height">纸张高度 厘米</param>
        public CustomPaperSize(string name, double width, double height)
        {
            _name = name;
            _width = width;
            _height = height;
        }

        /// <summary>
        /// 系统设置的纸张
        /// </summary>
        /// <param name="paper"></param>
        public CustomPaperSize(PaperSize paper, PrintQueue queue = null)
        {
            _sysPaperSize = paper;
            _name = paper.PaperName;

            // Queue may be null; the null-conditional chain then leaves findSize null and the
            // sizes come from the PaperSize fallback below.
            var pageMediaSizeCapability = queue?.GetPrintCapabilities().PageMediaSizeCapability;
            // Matches by substring of the printer's media name, so the first capability whose name
            // contains the paper name wins; an empty PaperName matches the first entry.
            PageMediaSize findSize = pageMediaSizeCapability?.ToList().FirstOrDefault(p => p.PageMediaSizeName.ToString().Contains(paper.PaperName));
            // Custom paper kinds always use the PaperSize dimensions, even when a printer media
            // name matches.
            if ((paper.Kind != PaperKind.Custom) && findSize != null)
            {
                // A matched media entry without both width and height falls through to the
                // PaperSize values.
                if (findSize.Width != null)
                    if (findSize.Height != null)
                    {
                        _width = PxConvert.ConvertPx2Cm(findSize.Width.Value);
                        _height = PxConvert.ConvertPx2Cm(findSize.Height.Value);
                        return;
                    }
            }

            // Fallback: PaperSize width and height are in hundredths of an inch and are converted
            // directly to centimetres.
            _width = paper.Width * 2.54 / 100.0;
            _height = paper.Height * 2.54 / 100.0;
        }

        /// <summary>
        /// 纸张高度 cm
        /// </summary>
        public double Height_cm
        {
            get { return _height; }
        }

        /// <summary>
        /// 纸张高度 px
        /// </summary>
        public double Height_Px
        {
            // Pixel height is derived from centimetres on every read, so it follows the stored
            // centimetre value.
            get { return PxConvert.ConvertCm2Px(_height); }
        }

        public string PaperName => _name;

        /// <summary>
        /// 纸张宽度 cm
        /// </summary>
        public double Width_Cm
        {
            get { return _width; }
        }

        /// <summary>
        /// 纸张宽度 px
        /// </summary>
        public double Width_Px
        {
            get { return PxConvert.ConvertCm2Px(_width); }
        }
    }
}
