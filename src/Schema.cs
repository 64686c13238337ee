/*
 * XmlSerializer writes this report model out. The initializers mean that a new ReportAnalysis
 * already holds a Custom with an empty form list for probes to add to.
 */
using System.Collections.Generic;

namespace Brironix.ERPAnalyser.Schema
{
    public class ReportAnalysis
    {
        public CustomAnalysis Custom { get; set; } = new CustomAnalysis();
    }

    public class CustomAnalysis
    {
        public List<UserDefinedForm> UserDefinedForms { get; set; } = new List<UserDefinedForm>();
    }

    public class UserDefinedForm
    {
        public bool Compatible { get; set; }
        public string UDFormName { get; set; }
        public int ParentCount { get; set; }
        public int ChildCount { get; set; }
        public string MenuID { get; set; }
        public string Description { get; set; }
    }
}
