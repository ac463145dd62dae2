// Stand-in for Unity Analytics (UnityEngine.Analytics): nothing leaves the machine; each custom
// event is recorded, with its parameters, so a test can read what the game sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		/// <summary>The custom events sent, in order: their name and parameters (empty when none were given).</summary>
		public static readonly List<(string name, Dictionary<string, object> data)> Sent = new List<(string, Dictionary<string, object>)>();

		public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, null);
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Sent.Add((customEventName, eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData)));
			return AnalyticsResult.Ok;
		}
	}
}
