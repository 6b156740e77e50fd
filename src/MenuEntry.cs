using System;
using System.Xml.Serialization;

namespace SRM
{
    /// <summary>
    /// Field names are emitted unchanged as XML element names.
    /// </summary>
    [Serializable()]
    public class MenuEntry
    {
        // Title in Menu
        public string PRODUCT;
        // Head Under which Title will be displayed
        public string MENU;
        public string MENUNAME;
        public string TARGET;
       
    }
}
