/*
 * Component with name, version and an option that the constructor creates, so its fields can be
 * set directly.
 */
using System;
using System.Xml.Serialization;

namespace SRM
{
    [Serializable()]
    public class component
    {
        public string NAME;
        public string VER;
        public option OPTION;
        public component() // Instatiable Constructor
        {
            OPTION = new option();
        }
    }
}
