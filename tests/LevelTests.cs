/*
 * Plays levels through the menu with the Level helper, which waits 3 s for the load, then checks
 * timers, triggers, pay-outs and unlocks through shown text and the prefs file.
 */
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void CountdownFailsTheLevelAtZero ()
	{
		// levels=2 makes level3's button interactable.
		Start ("levels=2");
		Assert.Contains ("ad: interstitial", Level (3));
		Assert.Contains ("text=3:05", Do ("show timer"));
		Assert.Contains ("text=3:03", Do ("wait 1.5", "show timer"));
		Active ("levelfailpanel", false);
		// After 1.5 + 184 s the countdown from 3:05 has reached zero, and only then does the fail
		// panel open.
		Assert.Contains ("text=0\n", Do ("wait 184", "show timer"));
		Active ("levelfailpanel", true);
	}

	[Fact]
	public void CheckpointsPayOnceAndCoinsAreTaken ()
	{
		Start ();
		Level (1);
		Do ("enter Player checkpoint1");
		Assert.Contains ("text=500", Do ("show levelcoins"));
		Assert.Contains ("playing=True", Do ("show sound"));
		// A second entry fails because the checkpoint has left the scene after paying 500 once.
		Assert.Contains ("no active collider", Do ("enter Player checkpoint1"));
		Assert.Contains ("text=500", Do ("show levelcoins"));
		Do ("enter Player coin1");
		Assert.Contains ("no object named coin1", Do ("show coin1"));
	}

	[Fact]
	public void SpeedZonesForceAndReleaseTheVelocity ()
	{
		Start ();
		Level (1);
		var up = Do ("enter Player speedup", "wait 0.1", "show bike0");
		// After the speed-up zone, z velocity is forced to 15 and mass doubled from 1500.
		Assert.Contains ("velocity=(0.00, 0.00, 15.00)", up);
		Assert.Contains ("mass=3000", up);
		Do ("enter Player speeddown");
		Assert.DoesNotContain ("speeding up", Do ("wait 0.1"));
		Assert.Contains ("mass=1500", Do ("show bike0"));
	}

	[Fact]
	public void FinishSavesTheCoinsOnceAndUnlocksTheNextLevel ()
	{
		Start ("totalcoins=100");
		Level (1);
		Do ("enter Player checkpoint1", "enter Player finish", "wait 0.5");
		Active ("levelcompletepanel", false);
		// The complete panel is expected only a second after the finish, not at half a second.
		Assert.Contains ("text=2:0", Do ("wait 0.5", "show timer"));
		Active ("levelcompletepanel", true);
		Do ("click home");
		Assert.Contains ("text=600", Do ("show coins"));
		Assert.Contains ("interactable=True", Do ("show level2"));
		Level (1);
		// A failed replay adds nothing to the 600 saved by the earlier win.
		Do ("enter Player fail", "click home");
		Assert.Contains ("text=600", Do ("show coins"));
	}

	[Fact]
	public void TheFinishWinsTheLastSecondAndUnlocksOnlyUpTo14 ()
	{
		Start ("levels=5");
		Level (1);
		// The finish is entered late, 123.5 s after the load, and the complete panel rather than
		// the fail one is expected a second later.
		Do ("wait 123.5", "enter Player finish", "wait 1");
		Active ("levelcompletepanel", true);
		Active ("levelfailpanel", false);
		Do ("click home");
		// A win of level 1 never lowers a saved levels value of 5.
		Assert.Contains ("levels=5", Do ("prefs"));
		Start ("levels=14");
		Level (15);
		Do ("enter Player finish", "wait 1", "click home");
		Assert.Contains ("levels=14", Do ("prefs"));
	}

	[Fact]
	public void NextOpensSelectionUntilHomeIsClicked ()
	{
		Start ();
		Level (1);
		Do ("enter Player finish", "wait 1", "click next");
		Active ("selection_panel", true);
		Active ("Mainmenu_panel", false);
		Do ("click selectionplay", "click level1", "wait 3", "enter Player fail", "click home");
		Active ("Mainmenu_panel", true);
	}

	[Fact]
	public void FailTriggerEndsTheLevelWithNoCoins ()
	{
		Start ("totalcoins=100");
		Level (1);
		Do ("enter Player checkpoint1", "enter Player fail");
		Active ("levelfailpanel", true);
		Do ("click home");
		Assert.Contains ("text=100", Do ("show coins"));
	}

	[Fact]
	public void IntroTurnsForSevenSecondsThenShowsTheLights ()
	{
		Start ();
		Level (1);
		// The intro camera is expected at 50 degrees about Y after 2 s.
		Assert.Contains ("rotation=(0.00, 50.00, 0.00)", Do ("wait 2", "show camrotate"));
		Active ("lightspanel", false);
		Do ("wait 5");
		Active ("lightspanel", true);
		Active ("camrotate", false);
		Active ("dramascene", false);
	}

	[Fact]
	public void TheLevelDrivesTheVehicleChosenInTheShowroom ()
	{
		Start ();
		Do ("click play", "click Next", "click selectionplay", "click level1", "wait 3");
		Active ("bike1", true);
		Active ("bike0", false);
		Assert.Contains ("mass=3000", Do ("enter Player speedup", "show bike1"));
	}
}
