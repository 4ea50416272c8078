/*
 * Wraps a brand contract as a grid row that shows the brand's text and notifies an optional
 * callback when the row is selected.
 */
using System;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowBrandModel : BaseDataGridModel
    {
        public ShowBrandModel(Model.Contract.Brand info)
        {
            this.Info = info;
        }
        public Model.Contract.Brand Info { get; set; }

        public Action<ShowBrandModel> OnSelectedAction;

        public override void OnSelected(bool value)
        {
            base.OnSelected(value);

            // Only a selection fires the callback; deselection just updates the base state.
            if (value)
            {
                if (OnSelectedAction !=null)
                {
                    OnSelectedAction(this);
                }
            }
        }

        public override string ToString()
        {
            return this.Info.ToString();
        }
    }
}
