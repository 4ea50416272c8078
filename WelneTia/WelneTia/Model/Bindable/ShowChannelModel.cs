/*
 * Wraps a Channel record as an editable grid row whose only editable value is Name, seeded from
 * the record's pricetypeName. Each write to Name reruns CheckChanged, which marks the row changed
 * while Name differs from the stored name, and GetChangedModel packages the edit with the record's
 * id and flag.
 */
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Global.Extension;

namespace WelneTia.Model.Bindable
{
    public class ShowChannelModel : BaseDataGridModel
    {      
        private string _name;
        
        public ShowChannelModel()
        {
        }

        public ShowChannelModel(Channel info)
        {
            Info = info;
            long createTime;
            // Numeric timestamps go through GetDateTime and show as a short date, and zero shows
            // as empty. Text that does not parse, such as "abc", is shown unchanged.
            if (long.TryParse(info.created, out createTime))
            {
                CreateTime = createTime == 0 ? string.Empty : createTime.GetDateTime().ToShortDateString();
            }
            else
            {
                CreateTime = info.created;
            }
            
            long updateTime;
            if (long.TryParse(info.updated, out updateTime))
            {
                UpdateTime = updateTime == 0 ? string.Empty : updateTime.GetDateTime().ToShortDateString();
            }
            else
            {
                UpdateTime = info.updated;
            }
            
            ResetData();
        }
        public string CreateTime { get; set; }

        public Channel Info { get; private set; }
        public string Name
        {
            get { return _name; }
            set
            {
                Set(() => Name, ref _name, value);
                CheckChanged(false);
            }
        }

        public string UpdateTime { get; set; }

        public override void CheckChanged(bool fromVm = false)
        {
            if (Name != Info.pricetypeName)
            {
                DataChanged = true;
            }
            else
            {
                DataChanged = false;
            }
            base.CheckChanged();
        }
        public ChannelModify GetChangedModel()
        {
            ChannelModify model = new ChannelModify
            {
                id = Info.pricetypeId,
                pricetypeName = Name,
                flag = Info.flag
            };
            return model;
        }

        public override void ResetData()
        {            
            // Writes the field through Set rather than the Name setter, so CheckChanged does not
            // run and DataChanged is not recomputed here.
            Set(() => Name, ref _name, Info.pricetypeName);
        }
    }
}
