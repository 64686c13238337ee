/*
 * Defines the XML shape of the UD form probe results: a UDFormData root holding a list of t-UDForm
 * elements. Each element carries a form name, an optional menu ID and description, and parent and
 * child row counts.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Brironix.ERPAnalyser.Probe
{
    /// <summary>
    /// The class to hold UD Form information.
    /// </summary>
    [XmlRoot(ElementName = "t-UDForm")]
    public class UDForm
    {
        [XmlElement(ElementName = "UDFormName")]
        public string UDFormName { get; set; }
        [XmlElement(ElementName = "MenuID")]
        public string MenuID { get; set; }
        [XmlElement(ElementName = "MenuDesc")]
        public string MenuDesc { get; set; }
        [XmlElement(ElementName = "NumParentRows")]
        public int NumParentRows { get; set; }
        /// <summary>
        /// Stays zero for forms UD01 to UD40, because the script sets only their parent count.
        /// </summary>
        [XmlElement(ElementName = "NumChildRows")]
        public int NumChildRows { get; set; }
    }

    [XmlRoot(ElementName = "UDFormData")]
    public class UDFormData
    {
        [XmlElement(ElementName = "t-UDForm")]
        public List<UDForm> UDForm { get; set; }
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }
    }
}
