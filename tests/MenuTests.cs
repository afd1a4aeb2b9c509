/*
 * Exercises the menu scene: prefs read at launch, panel navigation, the showroom's prices and
 * locks, buying with coins, level buttons, quit, sound, links and dialogs, judged by shown
 * objects, the printed ad and link lines, and the prefs file.
 */
using System.Linq;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuStartReadsCoinsLevelsAndPurchases ()
	{
		// Removeads=1 is expected to suppress the banner ad that a launch without it prints.
		Assert.DoesNotContain ("ad: banner", Start ("totalcoins=250 levels=2 Removeads=1"));
		Assert.Contains ("coins: 250", Do ("show"));
		Active ("removeadsbtn", false);
		Active ("unlockalllevelsbtn", true);
		Do ("click play", "click selectionplay");
		// With levels=2, level buttons 1 to 3 are open and level 4 is not.
		Assert.Contains ("interactable=True", Do ("show level3"));
		Assert.Contains ("interactable=False", Do ("show level4"));
		// levels=14 is expected to hide the unlock-all button and still show the banner.
		Assert.Contains ("ad: banner", Start ("levels=14"));
		Active ("removeadsbtn", true);
		Active ("unlockalllevelsbtn", false);
	}

	[Fact]
	public void PanelsOpenAndGoBack ()
	{
		Start ();
		Do ("click play", "click Next");
		Active ("Mainmenu_panel", false);
		Active ("lockpanel", true);
		Do ("click selectionplay");
		Active ("maincamera", false);
		Active ("levels_panel", true);
		Active ("levels_panel_2", true);
		Active ("selection_panel", false);
		Do ("click levelsback");
		Active ("maincamera", true);
		Active ("levels_panel", false);
		Active ("selection_panel", true);
		Do ("click selectionback");
		Active ("Mainmenu_panel", true);
		Active ("selection_panel", false);
	}

	[Fact]
	public void ShowroomCyclesAndShowsLocksAndPrices ()
	{
		Start ("unlock2=1");
		Do ("click play");
		Active ("lockpanel", false);
		// Next from vehicle 0 walks 1, 2, 3 and back to 0; each tuple gives the expected price and
		// whether the lock shows, with vehicle 2 free through unlock2=1.
		foreach (var (bike, price, locked) in new[] { (1, "3000 $", true), (2, "6000 $", false), (3, "9000 $", true), (0, "0 $", false) }) {
			Do ("click Next");
			// Exactly one vehicle may be active after each step.
			Assert.Equal (new[] { bike }, Enumerable.Range (0, 4).Where (b => Do ("show bike" + b).Contains (": active")));
			Assert.Contains ("bike=" + bike, Do ("prefs"));
			Assert.Contains ("text=" + price, Do ("show price"));
			Active ("lockpanel", locked);
			Active ("priceimage", locked);
		}
		Do ("click Previous");
		Active ("bike3", true);
		Assert.Contains ("text=9000 $", Do ("show price"));
	}

	[Fact]
	public void BuyingAVehicleNeedsItsPrice ()
	{
		Start ("totalcoins=7000");
		Do ("click play", "click Next", "click Next", "click PurchasBike");
		// Buying vehicle 2 for 6000 out of 7000 leaves 1000, and the prefs file gains unlock2 and
		// car.
		Assert.Equal ("bike=2\ncar=1\ntotalcoins=1000\nunlock2=1\n", Do ("prefs"));
		Active ("lockpanel", false);
		Assert.Contains ("text=1000", Do ("show coins"));
		// Vehicle 3 costs 9000, more than the 1000 left, so the no-coins panel opens and only bike
		// changes in the prefs.
		Do ("click Next", "click PurchasBike");
		Active ("nocoins", true);
		Assert.Equal ("bike=3\ncar=1\ntotalcoins=1000\nunlock2=1\n", Do ("prefs"));
		Do ("click close");
		Active ("nocoins", false);
		// null keeps the prefs file, so the spent coins survive a relaunch.
		Start (null);
		Assert.Contains ("text=1000", Do ("show coins"));
	}

	[Fact]
	public void LevelButtonsLoadAfterThreeSecondsUnlessLocked ()
	{
		Start ("levels=4");
		Do ("click play", "click selectionplay");
		Assert.Contains ("not an interactable button", Do ("click level6"));
		// Here level4 only raises the unlock alert and the menu stays in scene 0; after a launch
		// that also has car=1 and Removeads=1, the same click loads the level with no
		// interstitial.
		Do ("click level4", "wait 3");
		Active ("unlockalert", true);
		Active ("loading_panel", false);
		Assert.StartsWith ("scene 0", Do ("show"));
		Assert.DoesNotContain ("ad: interstitial", Start ("levels=4 car=1 Removeads=1"));
		Assert.DoesNotContain ("ad: interstitial", Do ("click play", "click selectionplay", "click level4", "wait 2.9"));
		Active ("loading_panel", true);
		Assert.StartsWith ("scene 0", Do ("show"));
		// The load lands between 2.9 and 3.0 s after the click.
		Assert.StartsWith ("scene 1", Do ("wait 0.1", "show"));
		Assert.Contains ("text=3:05", Do ("show timer"));
	}

	[Fact]
	public void QuitAsksAndEscapeToggles ()
	{
		Start ();
		Assert.DoesNotContain ("ad: quit", Do ("click quit"));
		Active ("quit_panel", true);
		// The quit ad is printed only after a short delay, within 0.2 s of the click.
		Assert.Contains ("ad: quit", Do ("wait 0.2"));
		Do ("click no");
		Active ("Mainmenu_panel", true);
		// Escape opens the quit panel and a second escape closes it again.
		Assert.Contains ("ad: quit", Do ("key escape"));
		Active ("quit_panel", true);
		Do ("key escape");
		Active ("quit_panel", false);
		Active ("Mainmenu_panel", true);
		Start ("Removeads=1");
		Assert.DoesNotContain ("ad: quit", Do ("click quit", "wait 0.2", "click no", "key escape"));
		Assert.Equal ("quit\n", Do ("click yes"));
	}

	[Fact]
	public void SoundToggleStoresAndPausesAudio ()
	{
		Start ();
		Do ("click Sound");
		// The Sound pref is expected to count up with each click, 2 then 3, while audio pauses and
		// resumes.
		Assert.Contains ("Sound=2", Do ("prefs"));
		Assert.Contains ("audio paused: True", Do ("show"));
		Do ("click Sound");
		Assert.Contains ("Sound=3", Do ("prefs"));
		Assert.Contains ("audio paused: False", Do ("show"));
	}

	[Fact]
	public void LinksOpenTheStoreAndShareTheGame ()
	{
		Start ();
		var rate = Do ("click rateus").Trim ();
		var more = Do ("click more").Trim ();
		Assert.StartsWith ("open: https://", rate);
		Assert.StartsWith ("open: https://", more);
		Assert.NotEqual (rate, more);
		var share = Do ("click share").Trim ();
		Assert.StartsWith ("share: ", share);
		// The share line is expected to end with the same address that rating opens.
		Assert.EndsWith (" " + rate.Substring (6), share);
	}

	[Fact]
	public void DialogsCloseThemselves ()
	{
		Start ();
		Do ("click inapppanel");
		Active ("inapppanel", false);
		Assert.True (MM_Manager.inappbool);
		Do ("click play", "click watchrewarded", "click selectionplay", "click level4", "click unlockalert");
		Assert.True (MM_Manager.rewardcoins_bool);
		Active ("unlockalert", false);
	}
}
