// Plain stand-in for Unity Analytics (UnityEngine.Analytics): not the service. No network: each event is
// written as one line to standard output, "analytics: NAME key=value key=value".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, InvalidData }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, new Dictionary<string, object>());

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
            Console.WriteLine(string.Join(" ", new[] { "analytics:", customEventName }
                .Concat(eventData.Select(pair => pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)))));
            return AnalyticsResult.Ok;
        }
    }
}
