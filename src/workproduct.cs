/*
 * Manifest entry whose constructor builds the component, which in turn builds option and
 * MenuEntry, so the whole chain exists on creation.
 */
using System;
using System.Xml.Serialization;
namespace SRM
{
    [Serializable()]
    public class workproduct
    {
        public string NAME;
        public string VERSION;
        public string TYPE;
        public component COMPONENT ;

        public workproduct() //Instatiable Constructor
        {
            COMPONENT = new component();
        }
    }
}
