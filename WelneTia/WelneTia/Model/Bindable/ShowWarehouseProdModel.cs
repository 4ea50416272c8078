/*
 * Data-grid row for one warehouse inventory record, storing the record and its sort position
 * without converting any of its fields.
 */
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.ViewModel;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    public class ShowWarehouseProdModel : BaseDataGridModel
    {
        public R1504findWarehouseInventionList Info { get; set; }
        /// <summary>
        /// Info is stored as given; callers read the record's values through it.
        /// </summary>
        public ShowWarehouseProdModel(int index, R1504findWarehouseInventionList info)
        {
            SortIndex = index;
            Info = info;
        }
    }
}
