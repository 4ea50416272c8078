/*
 * A top-level menu entry read and written by XmlSerializer. Name, Id and Visible are XML
 * attributes, Items holds its SubMenu children, and two computed icon URIs are built from Id.
 */
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using QuavoTor.Model;
namespace QuavoTor
{
    public class MainMenu : BaseModel
    {
        public MainMenu(string name)
        {
            this.Name = name;
            this.Visible = true;
        }

        /// <summary>
        /// XmlSerializer builds objects through this parameterless constructor, so a menu whose XML
        /// has no Visible attribute stays visible.
        /// </summary>
        public MainMenu()
        {
            this.Visible = true;
        }

        [XmlAttribute("Id")]
        public string Id { get; set; }

        [XmlIgnore]
        public Uri IconUri_Selected
        {
            get
            {
                // An Id of "home" gives ".../Resource/img/home_s.png" here and "home.png" below. A
                // null Id is joined as empty text, giving "_s.png".
                return new Uri("pack://application:,,,/QuavoTor;component/Resource/img/" + Id + "_s.png", UriKind.RelativeOrAbsolute);
            }
        }

        [XmlIgnore]
        public Uri IconUri_UnSelected
        {
            get
            {
                return new Uri("pack://application:,,,/QuavoTor;component/Resource/img/" + Id + ".png", UriKind.RelativeOrAbsolute);
            }
        }

        public List<QuavoTor.SubMenu> Items { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Visible")]
        public bool Visible { get; set; }
    }
}
