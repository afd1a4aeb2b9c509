/*
 * Drives the game through scripted clicks to check purchases: unpaid purchases show the sorry
 * panel and save no prefs, while paid ones save prefs, hide both purchase buttons and keep ads out
 * of later play.
 */
using Xunit;

public class PurchaseTests : GameTest
{
	[Fact]
	public void UnpaidPurchasesGrantNothingAndSaySorry ()
	{
		Start ();
		Do ("click removeads");
		Active ("sorrypanel", true);
		Do ("click sorrypanel", "click unlockall");
		Active ("sorrypanel", true);
		// Empty prefs output means nothing was saved.
		Assert.Equal ("", Do ("prefs"));
		Active ("removeadsbtn", true);
		Active ("unlockalllevelsbtn", true);
	}

	[Fact]
	public void PaidPurchasesRemoveAdsAndUnlockEveryLevel ()
	{
		Start ();
		Store.pays = true;
		try {
			Do ("click removeads", "click unlockall");
		} finally {
			Store.pays = false;
		}
		Assert.Equal ("Removeads=1\nlevels=14\n", Do ("prefs"));
		Active ("removeadsbtn", false);
		Active ("unlockalllevelsbtn", false);
		Active ("sorrypanel", false);
		Assert.DoesNotContain ("ad:", Start (null) + Do ("click play", "click selectionplay", "click level15", "wait 3"));
		Assert.Contains ("text=7:00", Do ("show timer"));
	}
}
