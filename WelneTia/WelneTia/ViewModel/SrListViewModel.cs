/*
 * Popup that, on load, takes the ShowStoreModel from DeliverContext.Info, shows its name and
 * fetches that store's sr list through StoreManager.GetStoreSrList. Without a store row carrying
 * Info, it loads nothing.
 */
using System.Collections.Generic;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 门店的业代（品牌、姓名、手机号）。DeliverContext.Info 为门店行
    /// </summary>
    public class SrListViewModel : BasePopViewModel
    {
        private List<StoreSr> _srList;
        private string _storeName;

        public List<StoreSr> SrList
        {
            get { return _srList; }
            set { Set(() => SrList, ref _srList, value); }
        }

        public string StoreName
        {
            get { return _storeName; }
            set { Set(() => StoreName, ref _storeName, value); }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            var store = DeliverContext?.Info as ShowStoreModel;
            if (store?.Info == null)
            {
                return;
            }
            StoreName = store.StoreName;
            StoreManager.GetStoreSrList(store, (list, msg) =>
            {
                // A null list means the call failed. The message is shown, and SrList is still set
                // to null, which clears old rows.
                if (list == null)
                {
                    DialogService.ShowMessage(msg, "提示");
                }
                SrList = list;
            });
        }
    }
}
