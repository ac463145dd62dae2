// Stand-in for the Adjust SDK (com.adjust.sdk): an attribution/analytics service. Nothing is sent;
// each event tracked is recorded, with its revenue, so a test can read it.
using System.Collections.Generic;

namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public string eventToken { get; }
		public double? revenue { get; private set; }
		public string currency { get; private set; }

		public AdjustEvent(string eventToken) { this.eventToken = eventToken; }

		public void setRevenue(double amount, string currency)
		{
			revenue = amount;
			this.currency = currency;
		}
	}

	public static class Adjust
	{
		/// <summary>The events tracked, in order.</summary>
		public static readonly List<AdjustEvent> Tracked = new List<AdjustEvent>();

		public static void trackEvent(AdjustEvent adjustEvent) => Tracked.Add(adjustEvent);
	}
}
