/*
 * Fetches current sales on every load and keeps only the entries whose type is "5" in AllSales. A
 * failure leaves AllSales unchanged and shows the message.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuavoTor.ViewModel;
using QuavoTor.Global.Extension;
using QuavoTor.Service;


namespace WelneTia.ViewModel
{
    public class CurrentSalesViewModel : BaseViewModel
    {
        private List<BrandTree399> _allSales;
        public List<BrandTree399> AllSales
        {
            get
            {
                return _allSales;
            }
            set
            {
                Set(() => AllSales, ref _allSales, value);
            }
        }
        public CurrentSalesViewModel()
        {
            if (IsInDesignModeStatic)
            { }
        }

        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            HomeManager.GetCurrentSales(successStr =>
            {
                // Entries of any other type are dropped, and AllSales is replaced with a new list
                // on each successful load.
                AllSales = successStr.list.Where(s=>s.type=="5").ToList();
            }, failedStr =>
            {
                DialogService.ShowMessage(failedStr, "提示");
            });
        }
    }
}
