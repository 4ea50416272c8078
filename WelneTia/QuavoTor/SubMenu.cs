/*
 * A second-level menu entry stored as XML attributes. Its Key joins Page and Param, and its
 * HintMsg notifies bound views when it changes.
 */
using GalaSoft.MvvmLight;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
namespace QuavoTor
{
    public class SubMenu : ObservableObject
    {
        private string _hintMsg;

        [XmlIgnore]
        public bool AccessEnable { get; set; } = true;

        public SubMenu(string name)
        {
            this.Name = name;
            this.ShowSubHeader = true;
            this.Visible = true;
        }

        /// <summary>
        /// XmlSerializer uses this constructor, so when the XML has no ShowSubHeader or Visible
        /// attribute, both stay true.
        /// </summary>
        public SubMenu()
        {
            this.ShowSubHeader = true;
            this.Visible = true;
        }

        [XmlIgnore]
        public string Key
        {
            get
            {
                // Page "Orders" with no Param gives "Orders", and with Param "7" it gives
                // "Orders-7". An empty Param counts as absent.
                if (string.IsNullOrEmpty(this.Param))
                {
                    return this.Page;
                }
                return this.Page + "-" + this.Param;
            }
        }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Page")]
        public string Page { get; set; }

        [XmlAttribute("Param")]
        public string Param { get; set; }


        [XmlAttribute("ShowSubHeader")]
        public bool ShowSubHeader { get; set; }

        [XmlAttribute("Visible")]
        public bool Visible { get; set; }

        [XmlIgnore]
        public string HintMsg
        {
            get => _hintMsg;
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the value
                // differs. AccessEnable, by contrast, never notifies.
                Set(() => this.HintMsg, ref _hintMsg, value);
            }
        }
    }
}
