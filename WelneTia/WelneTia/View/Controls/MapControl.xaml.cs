using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsPresentation;
using GMapTest.Controls;
using QuavoTor.Common.Logging;
using QuavoTor;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// MapControl.xaml 的交互逻辑
    /// </summary>
    public partial class MapControl : UserControl
    {
        /// <summary>
        /// 初始化框架地图
        /// </summary>
        public MapControl(double centerlat = 40.051429, double centerlng = 116.363792)
        {
            // This must run first, because MainMap is only created here and every setting below
            // touches it.
            InitializeComponent();

            // The network is checked once, in the constructor, and construction waits for the ping
            // to return. Mode is not reset anywhere else in this class, so a map created offline
            // keeps using cached tiles even if the network comes back.
            if (!Stuff.PingNetwork("pingtest.net"))
            {
                //如果没有网， 允许使用离线地图
                MainMap.Manager.Mode = AccessMode.CacheOnly;
                // The log comes after the switch, so the message always describes a mode that is
                // already active.
                Logger.Log(LogType.Information,
                    "No internet connection available, going to CacheOnly mode.");
            }

            //最小视角缩放级别
            MainMap.MinZoom = 3;
            //最大可缩放级别
            MainMap.MaxZoom = 18;
            //控件的缩放级别。取值在[MinZoom, MaxZoom]
            MainMap.Zoom = 13;

            // 缓存路径
            MainMap.CacheLocation = Path.Combine(QuavoTor.Config.UserFolder, "GMapCache");
            //地图的显示类型(高德 QQ Bin....)
            MainMap.MapProvider = GMapProviders.AMap;
            //显示区域位置经度纬度
            MainMap.Position = new PointLatLng(centerlat, centerlng);
            // 是否显示中心。
            MainMap.ShowCenter = true;
            //当地图位置改变之后触发
            MainMap.OnPositionChanged += MainMap_OnCurrentPositionChanged;
            //加载地图的时候 触发
            MainMap.OnTileLoadComplete += MainMap_OnTileLoadComplete;
            //地图加载的时候
            MainMap.OnTileLoadStart += MainMap_OnTileLoadStart;
            //地图类型发生改变
            MainMap.OnMapTypeChanged += MainMap_OnMapTypeChanged;
            //鼠标移动
            MainMap.MouseMove += MainMap_MouseMove;
            //鼠标左键按下
            MainMap.MouseLeftButtonDown += MainMap_MouseLeftButtonDown;
            // Position is assigned before OnPositionChanged is subscribed, so the initial centre
            // never reaches that handler.
            MainMap.MouseEnter += MainMap_MouseEnter;

        }


        /// <summary>
        /// 添加地图门店标识点
        /// </summary>
        /// <param name="lat">纬度</param>
        /// <param name="lng">经度</param>
        /// <param name="storeName">门店名称</param>
        public void AddMarkerInMap(double lat, double lng, string storeName = "门店名称")
        {
            //初始经纬度
            var marker = new GMapMarker(new PointLatLng(lat, lng));

            //传入定位范围
            marker.Shape = new MapMarkerRed(MainMap, marker, storeName);

            //显示范围
            marker.Offset = new Point(-15, -15);
            //显示图层 比较高 显示在托盘最前端
            marker.ZIndex = int.MaxValue;
            //添加标识符
            MainMap.Markers.Add(marker);
        }

        #region 地图事件

        //鼠标进入地图时获取焦点
        private void MainMap_MouseEnter(object sender, MouseEventArgs e)
        {
            // Taking focus on entry lets keyboard input reach the map without a click first.
            MainMap.Focus();
        }

        /// <summary>
        /// 鼠标左键按下 移动鼠标获得经纬度方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainMap_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// 鼠标移动获得经纬度方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainMap_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 地图类型发生改变方法
        /// </summary>
        /// <param name="type"></param>
        private void MainMap_OnMapTypeChanged(GMapProvider type)
        {
        }

        /// <summary>
        /// 地图加载触发方法
        /// </summary>
        private void MainMap_OnTileLoadStart()
        {
        }

        /// <summary>
        /// 地图加载完成触发方法
        /// </summary>
        /// <param name="ElapsedMilliseconds"></param>
        private void MainMap_OnTileLoadComplete(long ElapsedMilliseconds)
        {
        }

        /// <summary>
        /// 当前位置改变之后触发方法
        /// </summary>
        /// <param name="point"></param>
        private void MainMap_OnCurrentPositionChanged(PointLatLng point)
        {
        }

        #endregion
        /// <summary>
        /// 测试 随机位置 动态添加门店位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddMarkerBtn_Click(object sender, RoutedEventArgs e)
        {
            //变量
            var random = new Random();
            //随机生成纬度
            var lat = random.Next(39400, 41600) / 1000d;
            //随机生成经度
            var lng = random.Next(115700, 117400) / 1000d;


            //添加标识符
            AddMarkerInMap(lat, lng, $"经度:{lng} 维度:{lat}");

        }
    }
}
