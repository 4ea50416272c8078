/*
 * Pagination control: the host supplies TotalCount, PageCount, PageSize and a PaginationCommand
 * that loads data, and reports progress through LoadingStatus. The number buttons and the next,
 * previous and refresh commands set CurrentPageNumber and then call Refresh, which executes
 * PaginationCommand. When LoadingStatus becomes Loaded, the number buttons are rebuilt into
 * Content, the visible window of page numbers is recomputed, the template's end buttons and the
 * index range are updated, and DescriptionText is written. AllNumberButton is shared by
 * LoadIndexButton, UpdataSelectIndex and CurrentPageNumberChanged, which mark the current page by
 * disabling its button.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System;
using WelneTia.Service.Pagination;
using QuavoTor.Common.Utility;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;

namespace WelneTia.View.Controls
{
    public class MyPagination : Control, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises change notifications for StartIndex and EndIndex, which are plain fields rather
        /// than dependency properties.
        /// </summary>
        public void notifyPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion


        #region 字段定义

        /// <summary>
        /// Names used to register the dependency properties; XAML and bindings must use the same
        /// names.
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

        //描述模式属性
        public static readonly DependencyProperty DescriptionTextProperty = DependencyProperty.Register(DescriptionTextPropertyName, typeof(string), typeof(MyPagination), new PropertyMetadata((PropertyChangedCallback)null));
        //可显示记录数
        public static readonly DependencyProperty VisbleCountProperty = DependencyProperty.Register(VisbleCountPropertyName, typeof(int), typeof(MyPagination), new PropertyMetadata(0, (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
        {
            // A VisbleCount change rewrites DescriptionText only in All mode; CheckRange sets
            // VisbleCount to TotalCount on the last page, so the text follows it there.
            var o= ((MyPagination)sender);
            if (o.DescriptionMode == VisbleMode.All)
            {
                o.DescriptionText=string.Format("总共{0}条记录，显示{1}条", o.TotalCount, o.VisbleCount);
            }

        }));
        public static readonly DependencyProperty DescriptionModeProperty = DependencyProperty.Register(DescriptionModePropertyName, typeof(VisbleMode), typeof(MyPagination), new PropertyMetadata(VisbleMode.Part, ((DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
        {
            var o = ((MyPagination)sender);
            // All mode puts every record on one page. PageSize becomes int.MaxValue, which
            // triggers Refresh through PageSizeChanged while Loaded, and PageCount becomes 1.
            // Switching back to Part restores neither value.
            if (o.DescriptionMode == VisbleMode.All )
            {
                o.PageSize = int.MaxValue;
                o.PageCount = 1;
            }

        })));
        //内容属性
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(ContentPropertyName, typeof(object), typeof(MyPagination), new PropertyMetadata());
        //分页内容属性
        public static readonly DependencyProperty PaginationContentProperty = DependencyProperty.Register(PaginationContentPropertyName, typeof(UIElement), typeof(MyPagination), new PropertyMetadata());
        //当前页属性
        public static readonly DependencyProperty CurrentPageNumberProperty = DependencyProperty.Register(CurrentPageNumberPropertyName, typeof(int), typeof(MyPagination), new PropertyMetadata(1, (dependencyObject,args)=> CurrentPageNumberChanged(dependencyObject,args)));
        //加载状态属性
        public static readonly DependencyProperty LoadingStatusProperty = DependencyProperty.Register(LoadingStatusPropertyName, typeof(LoadingStatusType), typeof(MyPagination), new PropertyMetadata((sender, e) => { (sender as MyPagination).UpdateShowContext(); }));
        //总页数属性
        public static readonly DependencyProperty PageCountProperty = DependencyProperty.Register(PageCountPropertyName, typeof(int), typeof(MyPagination),
            new PropertyMetadata((d, e) => PageCountChanged(d, e)));
        //页内数据量
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register(PageSizePropertyName,
      typeof(int), typeof(MyPagination), new UIPropertyMetadata((d, e) => PageSizeChanged(d, e)));

        //刷新命令属性
        public static readonly DependencyProperty PaginationCommandProperty = DependencyProperty.Register(PaginationCommandPropertyName,
             typeof(RelayCommand), typeof(MyPagination), new UIPropertyMetadata(null));
        //总数据量属性
        public static readonly DependencyProperty TotalCountProperty = DependencyProperty.Register(TotalCountPropertyName, typeof(int), typeof(MyPagination),
            new PropertyMetadata());
        private int _endIndex;

        /// <summary>
        /// 下一页命令
        /// </summary>
        private RelayCommand _nextPage;

        /// <summary>
        /// 上一页命令
        /// </summary>
        private RelayCommand _previousPage;
        /// <summary>
        /// For more than ten pages this list holds eleven entries: page 1, the leading ellipsis,
        /// seven sliding numbers at indices 2 to 8, the trailing ellipsis, and the last page.
        /// </summary>
        List<Button> AllNumberButton = new List<Button>();
        private int _startIndex;

        #endregion


        static MyPagination()
        {
            // The template comes from the default style keyed by this type; CheckRange looks up
            // PreviousPageBtn and NextPageBtn in it.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MyPagination), new FrameworkPropertyMetadata(typeof(MyPagination)));
        }

        #region 属性定义

        public string DescriptionText
        {
            get { return (string)GetValue(DescriptionTextProperty); }
            set { SetValue(DescriptionTextProperty, value); }
        }
        public int VisbleCount
        {
            get { return (int)GetValue(VisbleCountProperty); }
            set { SetValue(VisbleCountProperty, value); }
        }
        /// <summary>
        /// 界面显示方式
        /// </summary>
        public VisbleMode DescriptionMode
        {
            get { return (VisbleMode)GetValue(DescriptionModeProperty); }
            set { SetValue(DescriptionModeProperty, value); }
        }
        /// <summary>
        ///     获取或设置控件的内容。
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// 当前的加载状态
        /// </summary>
        public LoadingStatusType LoadingStatus
        {
            get { return (LoadingStatusType)GetValue(LoadingStatusProperty); }
            set { SetValue(LoadingStatusProperty, value); }
        }

        /// <summary>
        /// 分页按钮的布局模板
        /// </summary>
        public UIElement PaginationContent
        {
            get { return (UIElement)GetValue(PaginationContentProperty); }
            set { SetValue(PaginationContentProperty, value); }
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int CurrentPageNumber
        {
            get { return (int)GetValue(CurrentPageNumberProperty); }
            set { SetValue(CurrentPageNumberProperty, value); }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount
        {
            get { return (int)GetValue(PageCountProperty); }
            set { SetValue(PageCountProperty, value); }
        }

        /// <summary>
        /// 页内数据条数
        /// </summary>
        public int PageSize
        {
            get { return (int)GetValue(PageSizeProperty); }
            set { SetValue(PageSizeProperty, value); }
        }

        /// <summary>
        /// 总数据条数
        /// </summary>
        public int TotalCount
        {
            get { return (int)GetValue(TotalCountProperty); }
            set { SetValue(TotalCountProperty, value); }
        }
        /// <summary>
        /// 数据刷新命令，由子类来实现，父类来执行命令。因为属性通知的原因，必须使用依赖属性
        /// </summary>
        public RelayCommand PaginationCommand
        {
            get { return (RelayCommand)GetValue(PaginationCommandProperty); }
            set { SetValue(PaginationCommandProperty, value); }
        }

        private static void CurrentPageNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyPagination p = d as MyPagination;
            // A page beyond PageCount leaves the button states unchanged, although the new value
            // is already stored.
            if (p.PageCount < int.Parse(e.NewValue.ToString())) return;
            // The old button is found before UpdataSelectIndex relabels the window, so it is the
            // one that showed the old page. Buttons are matched by their text, which "..." never
            // equals.
            Button oldButton = p.AllNumberButton.Where(c => c.Content.ToString() == e.OldValue.ToString()).FirstOrDefault();
            if (oldButton != null)
            {
                oldButton.IsEnabled = true;
            }
            p.UpdataSelectIndex();
            // After relabelling, the button now showing the new page is disabled to mark it as
            // current.
            Button newButton = p.AllNumberButton.Where(c => c.Content.ToString() == e.NewValue.ToString()).FirstOrDefault();
            if (newButton != null)
            {
                newButton.IsEnabled = false;
            }

        }
        private static void PageSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyPagination o = d as MyPagination;
            // A page-size change reloads data only while LoadingStatus is Loaded.
            if (o.LoadingStatus == LoadingStatusType.Loaded)
                o.Refresh();

        }

        private static void PageCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// 每页的结束记录
        /// </summary>
        public int EndIndex
        {
            get { return _endIndex; }
            set
            {
                _endIndex = value;
                notifyPropertyChanged("EndIndex");
            }
        }

        /// <summary>
        /// 下一页
        /// </summary>
        public RelayCommand NextPage
        {
            get
            {
                // This command and PreviousPage do not bound the page number; CheckRange disables
                // the template's end buttons on the first and last pages.
                return this._nextPage ?? (this._nextPage = new RelayCommand(
                    () =>
                    {
                        this.CurrentPageNumber++;
                        this.Refresh();
                    }));
            }
        }

        /// <summary>
        /// 上一页
        /// </summary>
        public RelayCommand PreviousPage
        {
            get
            {
                return this._previousPage ?? (this._previousPage = new RelayCommand(() =>
                {
                    this.CurrentPageNumber--;
                    this.Refresh();
                }));
            }
        }
        /// <summary>
        /// 刷新当前页
        /// </summary>
        private RelayCommand _refreshPage;
        public RelayCommand RefreshPage
        {
            get
            {
                return _refreshPage ?? (_refreshPage = new RelayCommand(() => { Refresh(); }));
            }

        }

        /// <summary>
        /// 每页的开始记录
        /// </summary>
        public int StartIndex
        {
            get { return _startIndex; }
            set
            {
                _startIndex = value;
                notifyPropertyChanged("StartIndex");
            }
        }

        /// <summary>
        /// 检查查询的记录是否越界(方法在全局的刷新或者生成分页控件时执行，以检查)
        /// </summary>
        public void CheckRange()
        {
            // The template must be applied. Without PreviousPageBtn this method does nothing, and
            // NextPageBtn is expected whenever PreviousPageBtn exists.
            if (base.Template == null) return;
            FrameworkElement first = base.Template.FindName("PreviousPageBtn", this) as FrameworkElement;
            FrameworkElement last = base.Template.FindName("NextPageBtn", this) as FrameworkElement;
            if (first == null) return;

            // Example: page 3 with PageSize 20 gives StartIndex 40 and EndIndex 60.
            this.StartIndex = (CurrentPageNumber - 1) * PageSize;
            this.EndIndex = CurrentPageNumber * PageSize;

            //判断是否为首页
            if (CurrentPageNumber == 1)
            {
                first.SetValue(UIElement.IsEnabledProperty, false);
                // On the first page StartIndex is overwritten to 1, so page 1 with PageSize 20
                // reads 1 to 20.
                this.StartIndex = 1;
            }
            else
            {
                first.SetValue(UIElement.IsEnabledProperty, true);
            }
            if (CurrentPageNumber == PageCount)
            {
                last.SetValue(UIElement.IsEnabledProperty, false);
                // On the last page the end is clamped to TotalCount: with 45 records, size 20 and
                // 3 pages, page 3 reads 40 to 45. VisbleCount takes TotalCount as well.
                VisbleCount = EndIndex = TotalCount;
                return;
            }
            else
            {
                last.SetValue(UIElement.IsEnabledProperty, true);
            }

        }

        /// <summary>
        /// 加载页码按钮，并插入到布局中
        /// 页码按钮部分显示规则：显示策略是小于等于10全部显示，如果
        /// 大于10则以条状风格显示(总页数减1用于去除最后一页)。
        /// </summary>
        public void LoadIndexButton()
        {
            AllNumberButton.Clear();

            StackPanel mainPanel = new StackPanel() { Orientation = Orientation.Horizontal };
            Content = mainPanel;
            // max counts the buttons placed before the last-page button. PageCount 5 gives 1 to 4,
            // then 5. More than ten pages gives 1 to 8, then the last page, and UpdataSelectIndex
            // later relabels 2 to 8.
            int max = this.PageCount > 10 ? 8 : PageCount - 1;
            // A single page (max 0) leaves an empty panel with no buttons.
            if (max == 0)
                return;

                for (int i = 1; i <= max; i++)
                    AddIndexButton().Content = i;
                AddIndexButton().Content = this.PageCount;
                Button first = new Button(), last = new Button();
                first.Margin = last.Margin = new Thickness(3, 0, 3, 0);
                first.Content = last.Content = "...";
                first.IsEnabled = last.IsEnabled = false;
                first.BorderThickness = last.BorderThickness = new Thickness(0);
                first.Visibility = last.Visibility = Visibility.Collapsed;
                // Ellipses go after page 1 and before the last page. For PageCount 5 the list
                // becomes 1, …, 2, 3, 4, …, 5 with both ellipses collapsed; for more pages this
                // builds the eleven-entry layout.
                AllNumberButton.Insert(1, first);
                AllNumberButton.Insert(max + 1, last);
                foreach (Button item in AllNumberButton)
                {
                    mainPanel.Children.Add(item);
                }

            Content = mainPanel;
            //条状显示风格根据Index来选择性显示
            this.UpdataSelectIndex();
            // Matched by text after the window has been relabelled.
            foreach (Button item in AllNumberButton)
            {
                if (item.Content.ToString() == this.CurrentPageNumber.ToString()) item.IsEnabled = false;
            }
        }

        /// <summary>
        /// 主动刷新数据，此方法将调用PaginationCommand命令执行
        /// </summary>
        public void Refresh()
        {
            // With no PaginationCommand, or with CanExecute false, the paging commands change
            // CurrentPageNumber without loading anything.
            if (this.PaginationCommand != null && this.PaginationCommand.CanExecute(null))
                this.PaginationCommand.Execute(null);
        }

        /// <summary>
        /// 添加一个数字按钮到按钮列表
        /// </summary>
        private Button AddIndexButton()
        {
            Button b = new Button();
            b.Width = 25;
            b.Margin = new Thickness(5, 0, 5, 0);
            // FindResource throws if no resource keyed btn-Pagination is reachable from this
            // control.
            b.Style = this.FindResource("btn-Pagination") as System.Windows.Style;
            // Only numbered buttons get this handler; the ellipsis buttons are built separately
            // and stay disabled.
            b.Click += new RoutedEventHandler(ChangeIndex_Click);
            AllNumberButton.Add(b);
            return b;

        }

        /// <summary>
        /// 刷新UI及其控制条状风格的显示
        /// </summary>
        void RefreshUI()
        {
            LoadIndexButton();
            UpdataSelectIndex();
            CheckRange();
        }

        private void ChangeIndex_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            // Every numbered button holds a boxed int, so the unboxing cast holds. Clicking the
            // current page does nothing.
            if ((int)b.Content != this.CurrentPageNumber)
            {
                this.CurrentPageNumber = (int)b.Content;
                this.Refresh();
            }
        }

        /// <summary>
        /// 更新数字变化
        /// </summary>
        private void UpdataSelectIndex()
        {
            // With ten pages or fewer every number is already shown. Otherwise this needs the
            // eleven-entry list that LoadIndexButton builds.
            if (this.PageCount > 10)
            {
                AllNumberButton.Last().Content = this.PageCount;

                int i = 0;
                // Near the end, for example PageCount 20 and page 15 (15+6 > 20), indices 2 to 8
                // show 13 to 19. The trailing ellipsis is hidden and the leading one shown.
                if (CurrentPageNumber + 6 > this.PageCount)
                {
                    AllNumberButton[AllNumberButton.Count - 2].Visibility = System.Windows.Visibility.Collapsed;
                    AllNumberButton[1].Visibility = System.Windows.Visibility.Visible;
                    i = this.PageCount - 7;
                }
                else
                {
                    AllNumberButton[AllNumberButton.Count - 2].Visibility = System.Windows.Visibility.Visible;
                    // Away from the end the window centres on the current page: page 10 shows 7 to
                    // 13 between both ellipses. Pages 1 to 6 show 2 to 8 with no leading ellipsis.
                    if (CurrentPageNumber >= 7)
                    {
                        AllNumberButton[1].Visibility = System.Windows.Visibility.Visible;
                        i = CurrentPageNumber - 3;
                    }
                    else
                    {
                        AllNumberButton[1].Visibility = System.Windows.Visibility.Collapsed;
                        i = 2;
                    }
                }
                for (int j = 2; j <= 8; j++)
                    AllNumberButton[j].Content = i++;
            }
        }

        #endregion

        #region 异常状态呈现

        /// <summary>
        /// Token of the pending Loading timeout; every status change cancels it and replaces it.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();
        /// <summary>
        /// 加载状态变化
        /// </summary>
        private void UpdateShowContext()
        {
            // A timeout continuation from an earlier Loading state is cancelled if it has not yet
            // run. The UI-thread check below also requires the status to still be Loading.
            cts.Cancel();
            cts = new CancellationTokenSource();
            switch (this.LoadingStatus)
            {
                case LoadingStatusType.Loading:
                    DescriptionText = "正在加载，请稍候...";
                    // If Loading lasts about ten seconds, the status switches to Error on the UI
                    // thread. Thread.Sleep does not watch the token; the token only cancels work
                    // that has not started.
                    Task.Factory.StartNew(() =>
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(10));
                    }, cts.Token).ContinueWith(t =>
                    {
                        CommonHelper.InvokeOnUI(() =>
                        {
                            if (LoadingStatus == LoadingStatusType.Loading)
                            {
                                LoadingStatus = LoadingStatusType.Error;
                            }
                        });

                    }, cts.Token);
                    break;
                case LoadingStatusType.Loaded:
                    // Rebuilding first computes StartIndex, EndIndex and VisbleCount before the
                    // text uses them.
                    this.RefreshUI();
                    if (DescriptionMode == VisbleMode.Part)
                        DescriptionText = string.Format("总共{0}条记录，显示{1}到{2}条", TotalCount, StartIndex, EndIndex);
                    else
                        DescriptionText = string.Format("总共{0}条记录，显示{1}条", TotalCount, VisbleCount);
                    break;
                case LoadingStatusType.LoadedAndNoOne:
                    //已检索到,但没有内容
                    this.TotalCount = 0;
                    DescriptionText = "获取成功，没有查询到数据";
                    break;
                case LoadingStatusType.Error:
                    this.TotalCount = 0;
                    DescriptionText = "获取失败，请重新尝试";
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
