// Stand-in for Xamarin.Insights: the crash reporting service; a report goes to stderr.
using System;
using System.Collections.Generic;

namespace Xamarin
{
    public static class Insights
    {
        public enum Severity { Warning, Error }

        public static void Report(Exception exception, Severity severity = Severity.Warning)
        {
            Report(exception, null, severity);
        }

        public static void Report(Exception exception, IDictionary<string, string> extraData, Severity severity = Severity.Warning)
        {
            // Nothing is queued or uploaded here, unlike Xamarin.Insights, which sends reports to
            // its service.
            Console.Error.WriteLine("insights " + severity + ": " + exception);
            if (extraData != null)
                foreach (var pair in extraData) Console.Error.WriteLine("  " + pair.Key + " = " + pair.Value);
        }
    }
}
