using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Threading;
using Obrotro.Diagnostics;

namespace Obrotro.GroupPolicy.Accessors
{
    /// <summary>
    /// Maps member visibility to a trace severity, so less visible members trace at less
    /// significant levels. Entry and Exit cast these values straight to Severity.
    /// </summary>
    internal enum Accessibility
    {
        Public = (int)Severity.Informational,
        ProtectedInternal = (int)Severity.InformationalDetailed,
        Internal = (int)Severity.Notable,
        Protected = (int)Severity.NotableDetailed,
        Private = (int)Severity.Insignificant
    }

    internal sealed class Tracer
    {
        private CdfTraceHelper m_trace;
        private static Tracer _accessors;
        /// <summary>
        /// Created on first use.
        /// </summary>
        public static Tracer Accessors
        {
            get
            {
                if (_accessors == null)
                    _accessors = new Tracer(typeof(AccessorsTraceModule));

                return _accessors;
            }
        }

        private Tracer(Type traceModuleType)
        {
            m_trace = new CdfTraceHelper(traceModuleType);
        }

        // Hide the more complex CDF method calls
        /// <summary>
        /// Tests the truth value of a predicate.
        /// </summary>
        /// <param name="condition">The variable or expression that contains the condition to check.</param>
        /// <param name="format">The format string; can be null.</param>
        /// <param name="args">The compound format string parameters; can be null.</param>
        public void Assert(bool condition, string format, params object[] args)
        {
            m_trace.Assert(condition, format, args);
        }

        /// <summary>
        /// Attempts to log a trace message to the tracing infrastructure with 'Critical' severity in the 'Error' Trace Category.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The compound format string parameters.</param>
        public void Error(string format, params object[] args)
        {
            // Errors without an explicit severity are logged as Critical.
            m_trace.Log(Trace.Category.Error, Severity.Critical, format, args);
        }

        /// <summary>
        /// Attempts to log a trace message to the tracing infrastructure in the 'Error' Trace Category.
        /// </summary>
        /// <param name="severity">The trace severity.</param>
        /// <param name="format">The format string.</param>
        /// <param name="args">The compound format string parameters.</param>
        public void Error(Severity severity, string format, params object[] args)
        {
            m_trace.Log(Trace.Category.Error, severity, format, args);
        }

        /// <summary>
        /// Attempts to log a trace message to the tracing infrastructure with 'Significant' severity in the 'Warning' Trace Category.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The compound format string parameters.</param>
        public void Warning(string format, params object[] args)
        {
            m_trace.Log(Trace.Category.Warning, Severity.Significant, format, args);
        }

        /// <summary>
        /// Attempts to log a trace message to the tracing infrastructure in the 'Warning' Trace Category.
        /// </summary>
        /// <param name="severity">The trace severity.</param>
        /// <param name="format">The format string.</param>
        /// <param name="args">The compound format string parameters.</param>
        public void Warning(Severity severity, string format, params object[] args)
        {
            m_trace.Log(Trace.Category.Warning, severity, format, args);
        }

        /// <summary>
        /// Attempts to log an informational trace message to the tracing infrastructure with 'Critical' severity in the 'Warning' Trace Category.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The compound format string parameters.</param>
        public void Info(string format, params object[] args)
        {
            m_trace.Log(Trace.Category.Warning, Severity.Critical, format, args);
        }

        /// <summary>
        /// Attempts to log an informational trace message to the tracing infrastructure in the 'Warning' Trace Category.
        /// </summary>
        /// <param name="severity">The trace severity.</param>
        /// <param name="format">The format string.</param>
        /// <param name="args">The compound format string parameters.</param>
        public void Info(Severity severity, string format, params object[] args)
        {
            m_trace.Log(Trace.Category.Warning, severity, format, args);
        }

        /// <summary>
        /// Constructs a common method entrance format.
        /// </summary>
        /// <param name="type">The trace severity of the entry.</param>
        /// <param name="className">The name of the current class (or structure) that owns the method.</param>
        /// <param name="methodName">The name of the current method.</param>
        public void Entry(Accessibility type, string className, string methodName)
        {
            m_trace.LogEntryExit(true, (Severity)type, className, methodName);
        }

        /// <summary>
        /// Constructs a common method entrance format.
        /// </summary>
        /// <param name="type">The trace severity of the entry.</param>
        /// <param name="className">The name of the current class (or structure) that owns the method.</param>
        /// <param name="methodName">The name of the current method.</param>
        /// <param name="format">The format string.</param>
        /// <param name="args">The compound format string parameters.</param>
        public void Entry(Accessibility type, string className, string methodName, string format, params object[] args)
        {
            m_trace.LogEntryExit(true, (Severity)type, className, methodName, format, args);
        }

        /// <summary>
        /// Constructs a common method exit format.
        /// </summary>
        /// <param name="type">The trace severity of the exit.</param>
        /// <param name="className">The name of the current class (or structure) that owns the method.</param>
        /// <param name="methodName">The name of the current method.</param>
        public void Exit(Accessibility type, string className, string methodName)
        {
            m_trace.LogEntryExit(false, (Severity)type, className, methodName);
        }

        /// <summary>
        /// Constructs a common method exit format.
        /// </summary>
        /// <param name="type">The trace severity of the exit.</param>
        /// <param name="className">The name of the current class (or structure) that owns the method.</param>
        /// <param name="methodName">The name of the current method.</param>
        /// <param name="format">The format string.</param>
        /// <param name="args">The compound format string parameters.</param>
        public void Exit(Accessibility type, string className, string methodName, string format, params object[] args)
        {
            m_trace.LogEntryExit(false, (Severity)type, className, methodName, format, args);
        }

        private class CdfTraceHelper : Trace
        {
            #region Private Variables
            /// <summary>
            /// Spaces added per nesting level.
            /// </summary>
            private const int INDENT_SIZE = 2;
            /// <summary>
            /// Each thread keeps its own nesting depth, starting at 0.
            /// </summary>
            [ThreadStatic]
            private static int s_indentLevel;
            /// <summary>
            /// Reused buffer, cleared at the start of every entry or exit record. Its lock keeps
            /// the records of threads tracing together apart.
            /// </summary>
            private StringBuilder m_sb = new StringBuilder(128);
            #endregion

            #region Constructor
            public CdfTraceHelper(Type traceModuleType)
                : base(traceModuleType)
            {
            }
            #endregion

            #region Public Functions
            public void Log(Trace.Category category, Severity severity, string format, params object[] args)
            {
                // Checking first skips formatting when the category and severity are off.
                if (!IsEnabled(category, severity))
                    return;
                RecordTrace(category, severity, format, args);
            }

            public void LogEntryExit(bool entry, Severity severity, string className, string methodName)
            {
                LogEntryExit(entry, severity, className, methodName, String.Empty);
            }

            public void LogEntryExit(bool entry, Severity severity, string className, string methodName, string format, params object[] args)
            {
                // Entry and exit records appear only when the Paranoid category is enabled at this
                // severity.
                if (!IsEnabled(Trace.Category.Paranoid, severity))
                    return;
                lock (m_sb)
                {
                    m_sb.Length = 0; // Clearout
                    m_sb.Append(Indent(entry));
                    m_sb.Append("(");
                    // The thread name is preferred, and the managed thread ID is used when there is
                    // no name.
                    if (!String.IsNullOrEmpty(Thread.CurrentThread.Name))
                        m_sb.Append(Thread.CurrentThread.Name);
                    else
                        m_sb.Append(Thread.CurrentThread.ManagedThreadId);
                    m_sb.Append(") ");
                    m_sb.Append(className);
                    m_sb.Append(".");
                    m_sb.Append(methodName);
                    m_sb.Append("(");
                    // Args are formatted only with a non-empty format. The short overload passes an
                    // empty format, which gives "()".
                    if (!String.IsNullOrEmpty(format))
                        m_sb.AppendFormat(CultureInfo.CurrentCulture, format, args);
                    m_sb.Append(")");
                    RecordTrace(Trace.Category.Paranoid, severity, m_sb.ToString());
                }
            }
            #endregion

            #region Private Functions
            /// <summary>
            /// Padding reflects the depth before this call; an entry then deepens the level by one
            /// and an exit makes it shallower by one. Example: level 2 gives four spaces. The level
            /// is never allowed below zero.
            /// </summary>
            private static string Indent(bool entry)
            {
                var sb = new StringBuilder(s_indentLevel * INDENT_SIZE);
                sb.Append(' ', s_indentLevel * INDENT_SIZE);
                s_indentLevel += entry ? 1 : -1;
                if (s_indentLevel < 0)
                    s_indentLevel = 0;
                return sb.ToString();
            }
            #endregion
        }
    }

    /// <summary>
    /// RunInstaller lets installer tools pick up this trace module during setup.
    /// </summary>
    [RunInstaller(true)]
    [TracingModule("MX_GroupPolicy_Accessors", "11EC8668-9519-45B8-9EB4-DB5C2CD1596F")]
    public class AccessorsTraceModule : TraceModule
    {
    }
}
