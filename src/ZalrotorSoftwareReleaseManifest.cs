/*
 * Manifest root; XmlElement writes each workproduct as a WORKPRODUCT element without a wrapping
 * array element.
 */
using System;
using System.Xml.Serialization;

namespace SRM
{
    [Serializable()]
    public class ZalrotorSoftwareReleaseManifest
    {
        [XmlElement]
        public workproduct[] WORKPRODUCT ;
        // Array of WorkProducts
    }
}
