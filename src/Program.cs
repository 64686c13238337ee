using System;
using System.Configuration;
using System.Data.Common;
using System.Data.Linq;
using System.Xml.Serialization;
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Probe;
using Brironix.ERPAnalyser.Schema;

namespace Brironix.ERPAnalyser
{
    public static class Program
    {
        /// <summary>
        /// Runs the probes against the database of the "ERP" connection string and writes the
        /// report as XML to standard output.
        /// </summary>
        public static void Main()
        {
            var setting = ConfigurationManager.ConnectionStrings["ERP"];
            var connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            connection.ConnectionString = setting.ConnectionString;
            Utils.Db = new DataContext(connection);
            var reportAnalysis = new ReportAnalysis();
            foreach (var probe in new ProbeBase[] { new UDFormProbe() })
            {
                Console.Error.WriteLine(probe.ProbeName);
                probe.Run(reportAnalysis);
            }
            new XmlSerializer(typeof(ReportAnalysis)).Serialize(Console.Out, reportAnalysis);
        }
    }
}
