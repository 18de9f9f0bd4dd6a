// Stand-in for the maker's exception helper (DRAVEVIO.Robotics.Dcl): it traces where an exception
// passed with System.Diagnostics.Trace, then rethrows it unchanged or, for HandleException, ends it.
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;

namespace DRAVEVIO.Robotics.Dcl
{
    public static class ExceptionHelp
    {
        /// <summary>
        /// Traces the exception and throws the same exception again, with its type and stack.
        /// </summary>
        public static void ReThrowException(object sender, string context, Exception exception)
        {
            TraceException(sender, context, exception);
            ExceptionDispatchInfo.Capture(exception).Throw();
        }

        /// <summary>
        /// Traces the exception and returns; the exception goes no further.
        /// </summary>
        public static void HandleException(object sender, string context, Exception exception)
        {
            TraceException(sender, context, exception);
        }

        private static void TraceException(object sender, string context, Exception exception)
        {
            Trace.WriteLine(string.Format("{0} {1}: {2}", sender.GetType().Name, context, exception.Message));
        }
    }
}
