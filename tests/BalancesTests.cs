// The balances job: coins, tickets and EXP kept by the real managers on the stand-in PlayerPrefs.
using UnityEngine;
using Xunit;

public class BalancesTests : World
{
	readonly GameObject goApp;

	public BalancesTests()
	{
		// Every fact gets its own AppManager object holding a PPManager, then adds only the
		// manager it checks.
		goApp = new GameObject("AppManager");
		goApp.AddComponent<PPManager>();
	}

	[Fact]
	public void CoinsBoughtAreSpentBeforeTheOthersAndTheTotalStaysWithinTheCap()
	{
		var coins = goApp.AddComponent<CoinManager>();
		coins.AddPurchaseCoinUpdate(5);
		coins.CoinUpdate(10);

		// Bought coins are spent first: 5 bought and 10 free, less 3, leave 2 and 10; less 8 more
		// takes the last 2 bought and 6 free, leaving 0 and 4, and Game.Coin holds the total of 4.
		coins.CoinUpdate(-3);
		Assert.Equal((2, 10), (coins.GetCoinQty_Purchase(), coins.GetCoinQty_Free()));
		coins.CoinUpdate(-8);
		Assert.Equal((0, 4), (coins.GetCoinQty_Purchase(), coins.GetCoinQty_Free()));
		Assert.Equal(4, PlayerPrefs.GetInt("Game.Coin"));

		// With 4 held, the check passes while 4 plus the amount stays within 9999999, and fails at
		// 9999996 or when the total would drop to -1.
		Assert.True(coins.CheckPossessoinCoin_MinAndMax(9999999 - 4));
		Assert.False(coins.CheckPossessoinCoin_MinAndMax(9999999 - 3));
		Assert.False(coins.CheckPossessoinCoin_MinAndMax(-5));
	}

	[Fact]
	public void AStageStartUsesAFreeTicketThenABoughtOneThenAStockOne()
	{
		var tickets = goApp.AddComponent<TicketManager>();
		PlayerPrefs.SetInt("Ticket.Free", 1);
		tickets.AddStockTicket(1);
		tickets.AddPurchaseTicket(1);

		// The deletes show the order GetTicketQty returns as free, stock, bought: the second
		// delete empties the third slot.
		tickets.DeleteTicket();
		Assert.Equal(new[] { 0, 1, 1 }, tickets.GetTicketQty());
		tickets.DeleteTicket();
		Assert.Equal(new[] { 0, 1, 0 }, tickets.GetTicketQty());
		tickets.DeleteTicket();
		Assert.Equal(new[] { 0, 0, 0 }, tickets.GetTicketQty());

		tickets.AddFreeTicket();
		Assert.Equal(5, PlayerPrefs.GetInt("Ticket.Free"));
	}

	[Fact]
	public void ExpNeverGoesBelowZero()
	{
		var exp = goApp.AddComponent<ExpManager>();
		exp.ExpUpdate(30);
		exp.ExpUpdate(-50);
		Assert.Equal(0, exp.GetExp());
		Assert.False(exp.CheckPossessoinExp_MinAndMax(-1));
	}
}
