/*
 * Holds a settable flag, set at construction, for whether a star shows.
 */
using QuavoTor.ViewModel;
using System.Linq.Expressions;
using Newtonsoft.Json;

namespace WelneTia.ViewModel
{
    public class ShowStar
    {
        public ShowStar(bool isShowStar)
        {
            IsShowStar = isShowStar;
        }

        public bool IsShowStar { get; set; }
    }
}
