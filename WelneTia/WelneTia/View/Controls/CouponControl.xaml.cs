/*
 * Drives a coupon card's text colours from a single dependency property. Setting Highlight picks
 * which pair of text blocks (discount, title or detail) gets the blue brush, and the other four
 * get grey. The Detail choice also opens the detail grid. Separately, a left click on the stack
 * panel toggles the detail grid between Collapsed and Visible, so the user can close it again
 * after a Detail highlight.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// CouponControl.xaml 的交互逻辑
    /// </summary>
    public partial class CouponControl : UserControl
    {
        /// <summary>
        /// Name under which the dependency property is registered; the Highlight wrapper and any
        /// XAML binding refer to the property by this same name.
        /// </summary>
        public const string HighlightAreaPropertyName = "HighlightArea";

        /// <summary>
        /// Builds a new opaque blue brush (RGB 37,173,250) on every read, so each text block
        /// assigned from it gets its own instance.
        /// </summary>
        public SolidColorBrush HightForeBackground
        {
            get
            { 
                return new SolidColorBrush(Color.FromArgb(255, 37, 173, 250));
            }
        }

        /// <summary>
        /// Builds a new opaque grey brush (RGB 153,153,153) on each read; it goes to the four text
        /// blocks outside the highlighted area.
        /// </summary>
        public SolidColorBrush GrayForeBackground
        {
            get
            {
                return new SolidColorBrush(Color.FromArgb(255, 153, 153, 153));
            }
        }

        /// <summary>
        /// The default is None, and WPF does not invoke the change callback for a default value, so
        /// the XAML colours stay until Highlight is first set to another value.
        /// </summary>
        public static readonly DependencyProperty HighlightAreaProperty =
            DependencyProperty.Register(HighlightAreaPropertyName, typeof(HighlightAreaType), typeof(CouponControl),
                                          new PropertyMetadata(HighlightAreaType.None, (s, e) =>
                                          {
                                              CouponControl ctrl = (CouponControl)s;
                                              HighlightAreaType areaType;
                                              // The new value is turned into its name and parsed
                                              // back, so only names of HighlightAreaType get
                                              // through; None reaches the default branch and
                                              // leaves every brush as it was.
                                              if (Enum.TryParse(e.NewValue.ToString(), out areaType))
                                              {
                                                  switch (areaType)
                                                  {
                                                      case HighlightAreaType.Discount:
                                                          ctrl.DiscountAmountTxb.Foreground = ctrl.DiscountGiftTxb.Foreground = ctrl.HightForeBackground;
                                                          ctrl.TitlePoiTxb.Foreground = ctrl.TitleTxb.Foreground =
                                                              ctrl.DetailShowTxb.Foreground = ctrl.DetailTxb.Foreground = ctrl.GrayForeBackground;
                                                          break;

                                                      case HighlightAreaType.Title:
                                                          ctrl.TitlePoiTxb.Foreground = ctrl.TitleTxb.Foreground = ctrl.HightForeBackground;
                                                          ctrl.DiscountAmountTxb.Foreground = ctrl.DiscountGiftTxb.Foreground =
                                                              ctrl.DetailShowTxb.Foreground = ctrl.DetailTxb.Foreground = ctrl.GrayForeBackground;
                                                          break;

                                                      case HighlightAreaType.Detail:
                                                          ctrl.DetailShowTxb.Foreground = ctrl.DetailTxb.Foreground = ctrl.HightForeBackground;
                                                          ctrl.TitlePoiTxb.Foreground = ctrl.TitleTxb.Foreground = ctrl.DiscountAmountTxb.Foreground =
                                                              ctrl.DiscountGiftTxb.Foreground = ctrl.GrayForeBackground;
                                                          // Only this case touches DetailGrid. It is shown
                                                          // here, but a later Discount or Title highlight does
                                                          // not collapse it; only the click handler does.
                                                          ctrl.DetailGrid.Visibility = Visibility.Visible;
                                                          break;

                                                      default:
                                                          break;
                                                  }
                                              }
                                              
                                          }));

        /// <summary>
        /// Bindings and styles set the dependency property directly without calling this setter, so
        /// reactions to a change belong in the registered callback, not here.
        /// </summary>
        public HighlightAreaType Highlight
        {
            get { return (HighlightAreaType)GetValue(HighlightAreaProperty); }
            set { SetValue(HighlightAreaProperty, value); }
        }

        public CouponControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any state other than Collapsed, including Hidden, becomes Collapsed, so a Hidden grid
        /// needs two clicks to appear.
        /// </summary>
        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DetailGrid.Visibility == Visibility.Collapsed)
            {
                DetailGrid.Visibility = Visibility.Visible;
            }
            else
            {
                DetailGrid.Visibility = Visibility.Collapsed;
            }
        }
    }
}
