/*
 * Option data under a component; the constructor creates a MenuEntry, so MENUENTRY is non-null
 * unless it is reassigned.
 */
using System;
using System.Xml.Serialization;
namespace SRM
{
    [Serializable()]
    public class option
    {
        public string NAME;
        public int APPNUMBER;
        public string NOMENCLATURE;
        public MenuEntry MENUENTRY;

        public option() //Instatiable Constructor
        {
            MENUENTRY = new MenuEntry();
        }
    }
}
