// Stand-in for the platform app store that sells the in-app products. It answers unpaid: a
// purchase never completes and is reported as a declined payment (the store's own message is printed). Only code under tests/ can switch
// it to paid (the setter of Paid is visible to the tests assembly alone); a purchase then completes
// with a new transaction id. Offline, a purchase fails as a network error.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Program.Tests")]

namespace Store
{
	public enum PurchaseFailureReason { PaymentDeclined, NetworkUnavailable }

	/// <summary>What the store hands back for a completed purchase.</summary>
	public sealed class Receipt
	{
		public string productId;
		public string transactionId;
		public double price;
		public string currency;
	}

	public static class AppStore
	{
		static int transactions;

		/// <summary>Whether purchases are paid. False here; only tests may set it.</summary>
		public static bool Paid { get; internal set; }

		/// <summary>The products listed with their price (shown text, amount, currency); an unlisted product shows no price.</summary>
		public static readonly Dictionary<string, (string text, double amount, string currency)> Prices =
			new Dictionary<string, (string, double, string)>();

		/// <summary>Every product a purchase was asked for, in order.</summary>
		public static readonly List<string> Requests = new List<string>();

		public static string PriceString(string productId) =>
			productId != null && Prices.TryGetValue(productId, out var p) ? p.text : string.Empty;

		/// <summary>Asks to buy a product: completes only when paid, otherwise reports why it failed.</summary>
		public static void Purchase(string productId, Action<Receipt> onPurchased, Action<PurchaseFailureReason> onFailed)
		{
			Requests.Add(productId);
			if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
			{
				onFailed?.Invoke(PurchaseFailureReason.NetworkUnavailable);
				return;
			}
			if (!Paid)
			{
				Console.WriteLine("[phone] store: the purchase of " + productId + " was declined");
				onFailed?.Invoke(PurchaseFailureReason.PaymentDeclined);
				return;
			}
			Prices.TryGetValue(productId, out var price);
			onPurchased?.Invoke(new Receipt
			{
				productId = productId,
				transactionId = "transaction-" + (++transactions),
				price = price.amount,
				currency = price.currency ?? string.Empty,
			});
		}
	}
}
