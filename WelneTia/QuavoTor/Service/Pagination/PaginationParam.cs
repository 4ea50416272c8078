using GalaSoft.MvvmLight;

namespace QuavoTor.Service.Pagination
{
    /// <summary>
    /// 分页参数：当前页、每页条数、总条数、总页数、当前显示条数
    /// </summary>
    public class PaginationParam : ObservableObject
    {
        private int _pageNumber = 1;
        public int PageNumber { get { return _pageNumber; } set { Set(() => PageNumber, ref _pageNumber, value); } }

        private int _pageCount = 20;
        /// <summary>每页条数</summary>
        public int PageCount { get { return _pageCount; } set { Set(() => PageCount, ref _pageCount, value); } }

        private int _totalCount;
        public int TotalCount { get { return _totalCount; } set { Set(() => TotalCount, ref _totalCount, value); } }

        private int _totalPage;
        public int TotalPage { get { return _totalPage; } set { Set(() => TotalPage, ref _totalPage, value); } }

        private int _visibleCount;
        public int VisibleCount { get { return _visibleCount; } set { Set(() => VisibleCount, ref _visibleCount, value); } }
    }
}
