/*
 * Tests run Program.Main against the database named by the "ERP" connection string. Each test
 * seeds Ice tables through raw SQL, captures Console.Out and reads the report back by
 * deserializing the XML. Parallel runs are off because the tests share that database and replace
 * the process-wide console writers.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Brironix.ERPAnalyser.Schema;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brironix.ERPAnalyser.Tests
{
    /// <summary>
    /// Runs the program's start against the stand-in database of stubs/erp-db.sh.
    /// </summary>
    public class UDFormsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with these six tables
        /// empty.
        /// </summary>
        public UDFormsTests()
        {
            Sql("DELETE FROM Ice.Menu; DELETE FROM Ice.UD05; DELETE FROM Ice.UD40; DELETE FROM Ice.UD101A; DELETE FROM Ice.UD110; DELETE FROM Ice.UD110A");
        }

        [Fact]
        public void StartReportsFormsWithRowsOrMenus()
        {
            Rows("UD05", 2);
            Rows("UD101A", 1);
            Menu("M05", "Five", "Ice.UI.UD05Entry.dll");
            Menu("M07", "", "Ice.UI.UD07Entry.dll");
            Menu("MX", "Other", "Erp.UI.Other.dll");
            var error = new StringWriter();
            Console.SetError(error);
            // UD05 has 2 parent rows and menu M05. UD101 has 1 child row from UD101A and no menu,
            // so MenuID is blank and Description is the name. UD07 has no rows, and its menu's
            // empty description becomes the name. The Erp menu adds no entry.
            Assert.Equal("UD05 2 0 M05 Five True;UD101 0 1  UD101 True;UD07 0 0 M07 UD07 True", Start());
            // Main writes each probe's name to standard error before running it.
            Assert.Contains("UD Forms", error.ToString());
        }

        [Fact]
        public void LastFormsOfBothRangesKeepTheirCounts()
        {
            Rows("UD40", 3);
            Rows("UD110", 1);
            Rows("UD110A", 2);
            Assert.Equal("UD40 3 0  UD40 True;UD110 1 2  UD110 True", Start());
        }

        [Fact]
        public void FirstOfMenusSharingAProgramIsUsed()
        {
            Menu("M1", "First", "Ice.UI.UD05Entry.dll");
            Menu("M2", "Second", "Ice.UI.UD05Entry.dll");
            Assert.Equal("UD05 0 0 M1 First True", Start());
        }

        static string Start()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            Program.Main();
            var report = (ReportAnalysis)new XmlSerializer(typeof(ReportAnalysis)).Deserialize(new StringReader(output.ToString()));
            // An empty or missing MenuID prints as nothing, so the expected strings hold two
            // spaces there.
            return string.Join(";", report.Custom.UserDefinedForms.Select(f =>
                $"{f.UDFormName} {f.ParentCount} {f.ChildCount} {f.MenuID} {f.Description} {f.Compatible}"));
        }

        static void Rows(string table, int count)
        {
            for (int key = 1; key <= count; key++)
                Sql("INSERT INTO Ice." + table + " VALUES (@p0)", key);
        }

        static void Menu(string menuID, string menuDesc, string program)
        {
            Sql("INSERT INTO Ice.Menu VALUES (@p0, @p1, @p2)", menuID, menuDesc, program);
        }

        static void Sql(string sql, params object[] values)
        {
            var setting = ConfigurationManager.ConnectionStrings["ERP"];
            using (var connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection())
            {
                connection.ConnectionString = setting.ConnectionString;
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = values[i];
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }
    }
}
