/*
 * Builds the UD form inventory from the row counts of the numbered UD tables. Menu entries whose
 * program is a UD entry DLL then add a menu ID and description. A form found only through a menu
 * is added with zero counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brironix.ERPAnalyser.Core;
using System.Text.RegularExpressions;

namespace Brironix.ERPAnalyser.Probe
{
    [ProbeScript("UDForms")]
    public class UDFormsScript : ProbeScript<UDFormData>
    {
        public override UDFormData Run()
        {
            var udformsList = new List<UDForm>();

            string dbPrefix = "Ice";
            // The "00" format pads single digits, so 1 gives UD01. Only tables that have rows are
            // kept.
            for (int formNumber = 1; formNumber <= 40; formNumber++)
            {
                string tableName = "UD" + formNumber.ToString("00");
                int parentRowCount = GetRowCount(dbPrefix + "." + tableName);
                if (parentRowCount > 0)
                {
                    UDForm udform = new UDForm();
                    udform.UDFormName = tableName;
                    udform.NumParentRows = parentRowCount;
                    udformsList.Add(udform);
                }
            }

            for (int formNumber = 100; formNumber <= 110; formNumber++)
            {
                string tableName = "UD" + formNumber.ToString();
                int parentRowCount = GetRowCount(dbPrefix + "." + tableName);
                // The child table is the parent name plus A, as in UD100A. A form is kept if
                // either table has rows.
                int childRowCount = GetRowCount(dbPrefix + "." + tableName + "A");
                if ((parentRowCount > 0)||(childRowCount>0))
                {
                    UDForm udform = new UDForm();
                    udform.UDFormName = tableName;
                    udform.NumParentRows = parentRowCount;
                    udform.NumChildRows = childRowCount;
                    udformsList.Add(udform);
                }
            }

            // All menus are loaded and then filtered in memory. Grouping by program leaves one
            // group per DLL, and the first row of each group supplies the menu details.
            var menus = Db.GetTable<Menu>().ToList().Where(menu =>
            {
                return new Regex(@"Ice\.UI\.UD[0-9A]+Entry\.dll").IsMatch(menu.Program);
            }).GroupBy(menu => menu.Program);
            foreach (var menu in menus)
            {
                var first = menu.First();
                // For Ice.UI.UD05Entry.dll, the third dot-separated segment is UD05Entry, which
                // becomes UD05 once "Entry" is removed.
                string formName = first.Program.Split('.').Skip(2).First().Replace("Entry", "");
                var udform = udformsList.FirstOrDefault(it => it.UDFormName == formName);
                if (udform == null)
                {
                    udform = new UDForm { UDFormName = formName };
                    udformsList.Add(udform);
                }
                udform.MenuID = first.MenuID;
                udform.MenuDesc = first.MenuDesc;
            }

            return new UDFormData { UDForm = udformsList };
        }

        private int GetRowCount(string tableName)
        {
            // count(*) returns exactly one row, so Single yields that count.
            return Db.ExecuteQuery<int>("select count(*) from " + tableName).Single();
        }
    }
}
