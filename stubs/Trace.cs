// Stand-in for Obrotro.Diagnostics, the tracing library that part 005's Tracer derives from.
// Only the members 005 calls are here; each record goes, with its module's name, to
// System.Diagnostics.Trace.
using System;
using System.Globalization;
using System.Reflection;

namespace Obrotro.Diagnostics
{
    /// <summary>
    /// Writes trace records for one trace module.
    /// </summary>
    public class Trace
    {
        /// <summary>
        /// The trace categories a record belongs to.
        /// </summary>
        public enum Category
        {
            Error,
            Warning,
            Paranoid
        }

        private readonly string moduleName;

        /// <summary>
        /// The module's name comes from its TracingModuleAttribute, or else from the type's name.
        /// </summary>
        protected Trace(Type traceModuleType)
        {
            var attribute = traceModuleType.GetCustomAttribute<TracingModuleAttribute>();
            moduleName = attribute != null ? attribute.Name : traceModuleType.Name;
        }

        /// <summary>
        /// Every category and severity is recorded.
        /// </summary>
        public bool IsEnabled(Category category, Enum severity)
        {
            return true;
        }

        /// <summary>
        /// Writes one record. The format is used as it is when there are no arguments, so a record
        /// text holding braces is written unchanged.
        /// </summary>
        public void RecordTrace(Category category, Enum severity, string format, params object[] args)
        {
            string text = (args == null || args.Length == 0) ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0}] {1} {2}: {3}", moduleName, category, severity, text));
        }

        /// <summary>
        /// Records an error when the condition is false.
        /// </summary>
        public void Assert(bool condition, string format, params object[] args)
        {
            if (!condition)
            {
                RecordTrace(Category.Error, null, "Assertion failed: " + format, args);
            }
        }
    }

    /// <summary>
    /// Base class of a library's trace module.
    /// </summary>
    public class TraceModule
    {
    }

    /// <summary>
    /// Names a trace module; its identifier is not used here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class TracingModuleAttribute : Attribute
    {
        public TracingModuleAttribute(string name, string guid)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
