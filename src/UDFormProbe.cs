/*
 * Runs the "UDForms" probe script and turns each returned form into a schema record, which is
 * appended to the report's custom list of user-defined forms.
 */
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Schema;
using System.Collections.Generic;
using System.Linq;

namespace Brironix.ERPAnalyser.Probe
{
    public class UDFormProbe : ProbeBase
    {
        public override string ProbeName
        {
            get { return "UD Forms"; }
        }

        protected override void RunInternal(ReportAnalysis reportAnalysis)
        {
            var data = Utils.RunProbeScript<UDFormData>("UDForms");
            // Every form is marked compatible, and the form name, such as UD05, stands in as the
            // description when no menu description was found.
            reportAnalysis.Custom.UserDefinedForms.AddRange(data.UDForm.Select(f => new Schema.UserDefinedForm
            {
                Compatible = true,
                UDFormName = f.UDFormName,
                ParentCount = f.NumParentRows,
                ChildCount = f.NumChildRows,
                MenuID = f.MenuID,
                Description = string.IsNullOrEmpty(f.MenuDesc) ? f.UDFormName : f.MenuDesc
            }));
        }
    }
}
