/*
 * Probes fill in a shared ReportAnalysis: ProbeBase.Run simply hands it to each subclass's
 * RunInternal. Probe scripts are classes tagged with ProbeScriptAttribute that
 * Utils.RunProbeScript finds by reflection. Utils.Db must be set before that call, because it is
 * copied onto each new script instance before Run is called.
 */
using System;
using System.Data.Linq;
using System.Linq;
using Brironix.ERPAnalyser.Schema;

namespace Brironix.ERPAnalyser.Core
{
    public abstract class ProbeBase
    {
        public abstract string ProbeName { get; }

        protected abstract void RunInternal(ReportAnalysis reportAnalysis);

        public void Run(ReportAnalysis reportAnalysis)
        {
            RunInternal(reportAnalysis);
        }
    }

    /// <summary>
    /// Registers a probe script under the name that Utils.RunProbeScript looks it up by.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ProbeScriptAttribute : Attribute
    {
        public ProbeScriptAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public abstract class ProbeScript<T>
    {
        public DataContext Db { get; set; }

        public abstract T Run();
    }

    public static class Utils
    {
        /// <summary>
        /// The program's DataContext, handed to every probe script.
        /// </summary>
        public static DataContext Db { get; set; }

        public static T RunProbeScript<T>(string name)
        {
            // Single throws if no type, or more than one type, in this assembly carries the name;
            // attributes inherited from a base class are ignored.
            var type = typeof(Utils).Assembly.GetTypes().Single(t =>
                t.GetCustomAttributes(typeof(ProbeScriptAttribute), false).Any(a => ((ProbeScriptAttribute)a).Name == name));
            // The type needs a parameterless constructor and must derive from ProbeScript<T> with
            // this same T, or the cast throws.
            var script = (ProbeScript<T>)Activator.CreateInstance(type);
            script.Db = Db;
            return script.Run();
        }
    }
}
