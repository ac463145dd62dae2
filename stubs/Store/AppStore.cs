// Stand-in for the platform app store that sells the in-app products. It lists the game's products
// with their prices in yen (Yen below), as a store does even where it sells nothing. It answers unpaid: a
// purchase never completes and is reported as a declined payment (the store's own message is printed). Only code under tests/ can switch
// it to paid (the setter of Paid is visible to the tests assembly alone); a purchase then completes
// with a new transaction id. Offline, a purchase fails as a network error.
using System;
using System.Collections.Generic;
using System.Globalization;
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

		/// <summary>The products the store lists (the shop's, PaidShop.csv) and their price in yen; an unlisted product shows no price.</summary>
		static readonly Dictionary<string, int> Yen = new Dictionary<string, int>
		{
			{ "tasohote_storyticket_limitedtime_tc", 600 },	// 10 tickets, for five days
			{ "tasohote_storyticket_beginner_tc", 120 },	// 2 tickets, once
			{ "tasohote_storyticket_1_tc", 120 },
			{ "tasohote_storyticket_5_tc", 600 },
			{ "tasohote_storyticket_10_tc", 1100 },
			{ "tasohote_storyticket_20_tc", 2000 },
			{ "tasohote_storyticket_30_tc", 2800 },
			{ "tasohote_storyticket_50_tc", 4400 },
			{ "tasohote_storyticket_80_tc", 6800 },
			{ "tasohote_coin_limitedtime_tc", 600 },		// 1000 coins, for five days
			{ "tasohote_coin_beginner_1_tc", 60 },			// 100 coins, once
			{ "tasohote_coin_beginner_2_tc", 240 },			// 300 coins, once
			{ "tasohote_coin_1_tc", 120 },
			{ "tasohote_coin_2_tc", 360 },
			{ "tasohote_coin_3_tc", 580 },
			{ "tasohote_coin_4_tc", 1100 },
			{ "tasohote_coin_5_tc", 3000 },
			{ "tasohote_coin_6_tc", 4800 },
			{ "tasohote_specialset_tc", 1200 },				// the next three together
			{ "tasohote_specialstory_tc", 480 },
			{ "tasohote_ikuseipower_tc", 360 },
			{ "tasohote_answer_movieskip_tc", 600 },
		};

		/// <summary>Every product a purchase was asked for, in order.</summary>
		public static readonly List<string> Requests = new List<string>();

		/// <summary>The price the store shows for a product ("¥1,100"), or nothing for one it does not list.</summary>
		public static string PriceString(string productId) =>
			productId != null && Yen.TryGetValue(productId, out int yen) ? "¥" + yen.ToString("#,0", CultureInfo.InvariantCulture) : string.Empty;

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
			Yen.TryGetValue(productId, out int yen);
			onPurchased?.Invoke(new Receipt
			{
				productId = productId,
				transactionId = "transaction-" + (++transactions),
				price = yen,
				currency = "JPY",
			});
		}
	}
}
