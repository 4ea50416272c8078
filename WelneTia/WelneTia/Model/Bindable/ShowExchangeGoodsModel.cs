/*
 * Wraps an exchange record, or an exchange export record, as a sortable grid row together with its
 * status pair.
 */
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    public class ShowExchangeGoodsModel : QuavoTor.Model.Bindable.BaseDataGridModel
    {
        public List7906 ExchangeExport { get; set; }

        public List7905 Exchange { get; set; }

        public KeyValuePair<string, string> Status { get; set; }

        private bool _isEnableEdit;

        /// <summary>
        /// Editing is enabled only when the status key is "0"; any other key, including a null key,
        /// sets it false.
        /// </summary>
        public ShowExchangeGoodsModel(List7905 _exchange, int sortIndex,KeyValuePair<string,string> status)
        {
            SortIndex = sortIndex;
            Exchange = _exchange;
            Status = status;
            if (Status.Key == "0")
            {
                IsEnableEdit = true;
            }
            else
            {
                IsEnableEdit = false;
            }
        }

        /// <summary>
        /// The export row sets neither Exchange nor IsEnableEdit, so Exchange stays null and
        /// editing stays disabled.
        /// </summary>
        public ShowExchangeGoodsModel(List7906 item, int sortIndex, KeyValuePair<string, string> status)
        {
            SortIndex = sortIndex;
            ExchangeExport = item;
            Status = status;
        }

        public bool IsEnableEdit
        {
            get { return _isEnableEdit; }
            set { Set<bool>(() => IsEnableEdit, ref _isEnableEdit, value); }
        }
    }
}
