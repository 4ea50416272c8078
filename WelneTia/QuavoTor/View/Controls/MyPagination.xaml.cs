/*
 * A templated WPF pager control whose display is driven by its LoadingStatus dependency property:
 * every change of status runs UpdateShowContext, which sets DescriptionText and, once data is
 * Loaded, rebuilds the numbered page buttons and recomputes the shown record range. NextPage,
 * PreviousPage, RefreshPage, the number buttons and a PageSize change made while Loaded only move
 * CurrentPageNumber and then execute the bound PaginationCommand. The control never loads data
 * itself, so new PageCount and TotalCount values only show once LoadingStatus next becomes Loaded.
 * A Loading status not replaced within ten seconds turns into Error. The template supplies the
 * PreviousPageBtn and NextPageBtn parts, and the btn-Pagination style is used for the number
 * buttons.
 */
using GalaSoft.MvvmLight.Command;
using QuavoTor.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Pagination;

namespace QuavoTor.View.Controls
{
    public class MyPagination : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Names passed to DependencyProperty.Register below; WPF requires each to match its CLR
        /// wrapper property name for XAML binding to work.
        /// </summary>
        public const string PaginationContentPropertyName = "PaginationContent";
        public const string ContentPropertyName = "Content";
        public const string CurrentPageNumberPropertyName = "CurrentPageNumber";
        public const string LoadingStatusPropertyName = "LoadingStatus";
        public const string PageCountPropertyName = "PageCount";
        public const string PageSizePropertyName = "PageSize";
        public const string PaginationCommandPropertyName = "PaginationCommand";
        public const string TotalCountPropertyName = "TotalCount";
        public const string DescriptionModePropertyName = "DescriptionMode";
        public const string VisbleCountPropertyName = "VisbleCount";
        public const string DescriptionTextPropertyName = "DescriptionText";

        /// <summary>
        /// 描述文案
        /// </summary>
        public static readonly DependencyProperty DescriptionTextProperty = 
            DependencyProperty.Register(DescriptionTextPropertyName, typeof(string), typeof(MyPagination), new PropertyMetadata((PropertyChangedCallback)null));

        public string DescriptionText
        {
            get { return (string)GetValue(DescriptionTextProperty); }
            set { SetValue(DescriptionTextProperty, value); }
        }

        /// <summary>
        ///可见的条数
        /// </summary>
        public static readonly DependencyProperty VisbleCountProperty = 
            DependencyProperty.Register(VisbleCountPropertyName, typeof(int), typeof(MyPagination), new PropertyMetadata(0, (sender, e) =>
            {
                // Only in All mode does a VisbleCount change rewrite the text; in Part mode the
                // text is built in UpdateShowContext from StartIndex and EndIndex instead.
                var myPagination = sender as MyPagination;
                if (myPagination.DescriptionMode == QuavoTor.Service.Pagination.VisbleMode.All)
                {
                    myPagination.DescriptionText = string.Format("总共{0}条记录，显示{1}条", myPagination.TotalCount, myPagination.VisbleCount);
                }
            }));

        public int VisbleCount
        {
            get { return (int)GetValue(VisbleCountProperty); }
            set{ SetValue(VisbleCountProperty, value); }
        }

        /// <summary>
        /// 描述文案改变的模式,Part:部分显示(20~30)。ALL:全部显示(总共30条～显示30条)
        /// </summary>
        public static readonly DependencyProperty DescriptionModeProperty =
            DependencyProperty.Register(
                DescriptionModePropertyName,
                typeof(VisbleMode),
                typeof(MyPagination),
                new PropertyMetadata(VisbleMode.Part,(sender,e)=> {
                    // Switching to All puts every record on one page. Setting PageSize also runs
                    // PageSizeChanged, which resets the page to 1 and re-runs the command if
                    // already Loaded. Switching back to Part does not restore the old PageSize.
                    var myPagination = sender as MyPagination;
                    if (myPagination.DescriptionMode == QuavoTor.Service.Pagination.VisbleMode.All)
                    {
                        myPagination.PageSize = int.MaxValue;
                        myPagination.PageCount = 1;
                    }
                }));

        public QuavoTor.Service.Pagination.VisbleMode DescriptionMode
        {
            get { return (QuavoTor.Service.Pagination.VisbleMode)GetValue(DescriptionModeProperty); }
            set { SetValue(DescriptionModeProperty, value); }
        }
        /// <summary>
        /// 页面内容
        /// </summary>
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register(ContentPropertyName, typeof(object), typeof(MyPagination), new PropertyMetadata());
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
        /// <summary>
        /// 加载状态
        /// </summary>
        public static readonly DependencyProperty LoadingStatusProperty =
            DependencyProperty.Register(LoadingStatusPropertyName, typeof(QuavoTor.Service.Pagination.LoadingStatusType), typeof(MyPagination), new PropertyMetadata(
            (sender,e)=> {
                // Callbacks fire only when the value actually changes, so setting Loading twice in
                // a row does not restart the timeout.
                var myPagination = sender as MyPagination;
                myPagination.UpdateShowContext();
            }));

        public QuavoTor.Service.Pagination.LoadingStatusType LoadingStatus
        {
            get { return (QuavoTor.Service.Pagination.LoadingStatusType)GetValue(LoadingStatusProperty); }
            set { SetValue(LoadingStatusProperty, value); }
        }

        /// <summary>
        /// 分页内容
        /// </summary>
        public static readonly DependencyProperty PaginationContentProperty =
            DependencyProperty.Register(PaginationContentPropertyName, typeof(UIElement), typeof(MyPagination), new PropertyMetadata());

        public UIElement PaginationContent
        {
            get { return (UIElement)GetValue(PaginationContentProperty); }
            set { SetValue(PaginationContentProperty, value); }
        }
        /// <summary>
        /// 当前页码
        /// </summary>
        public static readonly DependencyProperty CurrentPageNumberProperty = 
            DependencyProperty.Register(CurrentPageNumberPropertyName, typeof(int), typeof(MyPagination), new PropertyMetadata(CurrentPageNumberChanged));

        public int CurrentPageNumber
        {
            get { return (int)GetValue(CurrentPageNumberProperty); }
            set { SetValue(CurrentPageNumberProperty, value); }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public static readonly DependencyProperty PageCountProperty = 
            DependencyProperty.Register(PageCountPropertyName, typeof(int), typeof(MyPagination), new PropertyMetadata(PageCountChanged));

        public int PageCount
        {
            get { return (int)GetValue(PageCountProperty); }
            set { SetValue(PageCountProperty, value); }
        }

        /// <summary>
        /// 页容量
        /// </summary>
        public static readonly DependencyProperty PageSizeProperty = 
            DependencyProperty.Register(PageSizePropertyName, typeof(int), typeof(MyPagination), new UIPropertyMetadata(PageSizeChanged));

        public int PageSize
        {
            get { return (int)GetValue(PageSizeProperty); }
            set { SetValue(PageSizeProperty, value); }
        }

        /// <summary>
        /// 数据总条数
        /// </summary>
        public static readonly DependencyProperty TotalCountProperty = 
            DependencyProperty.Register(TotalCountPropertyName, typeof(int), typeof(MyPagination), new PropertyMetadata());

        public int TotalCount
        {
            get { return (int)GetValue(TotalCountProperty); }
            set { SetValue(TotalCountProperty, value); }
        }
        /// <summary>
        /// 翻页事件触发对象
        /// </summary>
        public static readonly DependencyProperty PaginationCommandProperty =
            DependencyProperty.Register(PaginationCommandPropertyName, typeof(RelayCommand), typeof(MyPagination), new UIPropertyMetadata((PropertyChangedCallback)null));

        public RelayCommand PaginationCommand
        {
            get { return (RelayCommand)GetValue(PaginationCommandProperty); }
            set { SetValue(PaginationCommandProperty, value); }
        }

        static MyPagination()
        {
            // Makes the control take its look from a style keyed by its own type; that template
            // must contain the named previous and next buttons looked up in CheckRange.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MyPagination), new FrameworkPropertyMetadata(typeof(MyPagination)));
        }

        private static void CurrentPageNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        private static void PageSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var myPagination = d as MyPagination;
            //当页容量发生改变的时候，应该把页数重置为1，防止由于当前页数过大而查询不到数据
            myPagination.SetValue(CurrentPageNumberProperty, 1);
            // Outside the Loaded status the page reset happens silently and no reload is started.
            if(myPagination.LoadingStatus == LoadingStatusType.Loaded)
            myPagination.Refresh();
        }
        private static void PageCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #region Backing Fields

        private int _endIndex;

        private RelayCommand _nextPage;

        private RelayCommand _previousPage;

        private int _startIndex;

        #endregion

        #region EndIndex

        /// <summary>
        /// Sets and gets the EndIndex property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int EndIndex
        {
            get
            {
                return _endIndex;
            }

            set
            {
                    _endIndex = value;
                    notifyPropertyChanged("EndIndex");
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// 加载下一页数据
        /// </summary>
        public RelayCommand NextPage
        {
            // No range check is made here; on the first and last page CheckRange disables the
            // template's previous and next buttons instead. The page is moved before Refresh so
            // the command sees the new number.
            get { return _nextPage ?? (_nextPage = new RelayCommand(() => { CurrentPageNumber++;Refresh(); })); }
        }

        /// <summary>
        /// 加载上一页数据
        /// </summary>
        public RelayCommand PreviousPage
        {
            get { return _previousPage ?? (_previousPage = new RelayCommand(() => { CurrentPageNumber--;Refresh(); })); }
        }

        #endregion

        private RelayCommand _refreshPage;

        /// <summary>
        /// 重新加载本页数据
        /// </summary>
        public RelayCommand RefreshPage
        {
            get { return _refreshPage ?? (_refreshPage = new RelayCommand(() => { Refresh(); })); }
        }



        #region StartIndex

        /// <summary>
        /// Sets and gets the StartIndex property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int StartIndex
        {
            get
            {
                return _startIndex;
            }

            set
            {
                    _startIndex = value;
                    notifyPropertyChanged("StartIndex");
            }
        }

        #endregion

        /// <summary>
        /// 判断是隐藏前一页按钮还是后一页按钮
        /// </summary>
        public void CheckRange()
        {
            //是否按钮可用
            bool preBtn = true;
            bool nextbtn = true;
            // Template is null until the style is applied, and then both lookups give null and
            // button states are left alone.
            object preObj = this.Template?.FindName("PreviousPageBtn", this);
            object nextObj = this.Template?.FindName("NextPageBtn", this);

            // Example: page 3 with PageSize 20 gives records 41 to 60. In All mode the size is
            // int.MaxValue, so page 1 gives an EndIndex of int.MaxValue, which the last-page
            // branch below then replaces with TotalCount.
            this.StartIndex = (CurrentPageNumber - 1) * this.PageSize + 1;
            this.EndIndex = CurrentPageNumber * this.PageSize;
            if (CurrentPageNumber == 1)
            {
                preBtn = false;
                this.StartIndex = 1;
            }

            // The last page may be partly filled, so its end is TotalCount rather than page times
            // size. Setting VisbleCount here also runs its callback, which refreshes the text in
            // All mode.
            if (CurrentPageNumber == PageCount)
            {
                nextbtn = false;
                VisbleCount = this.EndIndex = TotalCount;
            }
            // Button states are changed only when both named parts are found.
            if (preObj != null && nextObj != null)
            {
                (preObj as FrameworkElement).SetValue(FrameworkElement.IsEnabledProperty, preBtn);
                (nextObj as FrameworkElement).SetValue(FrameworkElement.IsEnabledProperty, nextbtn);
            }
        }

        //每次记录加载完需要创建的新按钮
        public void LoadIndexButton()
        {
            // The list is rebuilt from scratch on each Loaded status, and UpdataSelectIndex relies
            // on its fixed layout.
            AllNumberButton.Clear();

            StackPanel panel = new StackPanel();
            panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            // Installed before the early return so a single page shows an empty panel rather than
            // stale buttons.
            SetValue(ContentProperty, panel);

            // Up to ten pages get one button each; above ten, eight buttons plus the last page are
            // made and later renumbered as a sliding window. PageCount 1 gives 0 and no buttons at
            // all.
            int addcount = PageCount > 10 ? 8 : PageCount - 1;
            if (addcount == 0)
                return;
            for (int i = 1; i <= addcount; i++)
                AddIndexButton().Content = i;

            // The last page always has its own button, at the end of the list.
            AddIndexButton().Content = PageCount;

            var left = new Button();
            var right = new Button();
            left.Margin = right.Margin = new Thickness(3, 0, 3, 0);
            left.Content = right.Content = "...";
            left.IsEnabled = right.IsEnabled = false;
            left.BorderThickness = right.BorderThickness = new Thickness(0);
            left.Visibility = right.Visibility = Visibility.Collapsed;
            // For PageCount 20 the list becomes [1, left dots, 2 to 8, right dots, 20], eleven
            // items; for PageCount 5 it is [1, left dots, 2, 3, 4, right dots, 5] with both dots
            // left collapsed.
            AllNumberButton.Insert(1, left);
            AllNumberButton.Insert(addcount+1, right);
            UpdataSelectIndex();
            foreach (var btn in AllNumberButton)
            {
                panel.Children.Add(btn);
                // Disables the button for the current page; the dots never match because their
                // content is not a number.
                if (btn.Content.ToString() == CurrentPageNumber.ToString()) btn.IsEnabled = false;
            }
            SetValue(ContentProperty, panel);
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void Refresh()
        {
            // The command runs only when one is bound and it allows execution; otherwise page
            // changes have no effect on the data.
            if (PaginationCommand != null && PaginationCommand.CanExecute(null))
            {
                PaginationCommand.Execute(null);
            }
        }
        
        private Button AddIndexButton()
        {
            var tempButton = new Button();
            tempButton.Width = 25;
            tempButton.Margin = new Thickness(5, 0, 5, 0);
            // FindResource throws if no resource with this key is reachable from the control.
            tempButton.Style = FindResource("btn-Pagination") as Style;
            tempButton.Click += ChangeIndex_Click;
            AllNumberButton.Add(tempButton);
            return tempButton;
        }

        private void RefreshUI()
        {
            LoadIndexButton();
            CheckRange();
        }
        /// <summary>
        /// Shared by LoadIndexButton, AddIndexButton and UpdataSelectIndex; index 1 and Count minus
        /// 2 hold the dots, and the last item holds the final page.
        /// </summary>
        private List<Button> AllNumberButton = new List<Button>();
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Used for StartIndex and EndIndex, which are plain properties rather than dependency
        /// properties and so need this event for bindings to update.
        /// </summary>
        public void notifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region 响应事件

        /// <summary>
        /// 页码索引事件
        /// </summary>
        private void ChangeIndex_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            // The cast works because AddIndexButton callers always store an int as Content.
            if ((int)button.Content == CurrentPageNumber) return;
            CurrentPageNumber = (int)button.Content;
            this.Refresh();
        }
        #endregion
        
        /// <summary>
        /// 更新按钮和数据索引
        /// </summary>
        private void UpdataSelectIndex()
        {
            // Only the eleven-item layout built when PageCount exceeds 10 has the seven middle
            // slots, indices 2 to 8, that are renumbered here.
            if (PageCount > 10)
            {
                AllNumberButton.Last().Content = PageCount;
                int index = 0;
                // Near the end the window is pinned to the last seven pages before the final one.
                // Example: 20 pages with current page 15 shows 13 to 19, right dots hidden.
                if (CurrentPageNumber + 6 > PageCount)
                {
                    AllNumberButton[AllNumberButton.Count - 2].Visibility = System.Windows.Visibility.Collapsed;
                    AllNumberButton[1].Visibility = System.Windows.Visibility.Visible;
                    index = PageCount - 7;
                }
                else
                {
                    AllNumberButton[AllNumberButton.Count - 2].Visibility = System.Windows.Visibility.Visible;
                    // In the middle the window centres on the current page: page 10 of 20 shows 7
                    // to 13 with both dots visible; pages 1 to 6 show 2 to 8 with the left dots
                    // hidden.
                    if (CurrentPageNumber >= 7)
                    {
                        AllNumberButton[1].Visibility = System.Windows.Visibility.Visible;
                        index = CurrentPageNumber - 3;
                    }
                    else
                    {
                        AllNumberButton[1].Visibility = System.Windows.Visibility.Collapsed;
                        index = 2;
                    }
                }
                for (int i = 2; i <= 8; i++)
                    AllNumberButton[i].Content = index++;
            }
        }

        /// <summary>
        /// Replaced on every status change, so only the timeout started by the latest Loading can
        /// still fire.
        /// </summary>
        CancellationTokenSource cts = new CancellationTokenSource();

        private void UpdateShowContext()
        {            
            // Cancelling does not interrupt an already sleeping task; it cancels the continuation
            // with the same token, so an older timeout cannot set Error.
            cts.Cancel();
            cts = new CancellationTokenSource();
            switch (LoadingStatus)
            {
                case LoadingStatusType.Loading:                    
                    DescriptionText = "正在加载，请稍候...";
                    
                    // The sleep runs on a pool thread, and the continuation marshals back to the
                    // UI thread before it touches dependency properties.
                    Task.Factory.StartNew(() =>
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(10));
                    },cts.Token).ContinueWith((t) =>
                    {
                        // The status is checked again because it may have moved on without this
                        // token being cancelled in time. Setting Error re-enters UpdateShowContext
                        // through the status callback.
                        CommonHelper.InvokeOnUI(()=> { if (LoadingStatus == LoadingStatusType.Loading) LoadingStatus = LoadingStatusType.Error; });                        
                    },cts.Token);
                    break;
                case LoadingStatusType.Loaded:
                    // Runs before the text is built because CheckRange computes the StartIndex,
                    // EndIndex and VisbleCount used below.
                    RefreshUI();
                    if (DescriptionMode == VisbleMode.Part)
                        DescriptionText = string.Format("总共{0}条记录，显示{1}到{2}条", TotalCount.ToString(), this.StartIndex.ToString(), EndIndex.ToString());
                    else                         
                        DescriptionText = string.Format("总共{0}条记录，显示{1}条", TotalCount.ToString(), VisbleCount.ToString());
                    break;
                case LoadingStatusType.LoadedAndNoOne:
                    // The empty and error states clear TotalCount but do not rebuild the page
                    // buttons, which keep their last content.
                    TotalCount = 0;
                    DescriptionText = "获取成功，没有查询到数据";
                    break;
                case LoadingStatusType.Error:
                    TotalCount = 0;
                    DescriptionText = "获取失败，请重新尝试";
                    break;
            }
        }
    }
}
