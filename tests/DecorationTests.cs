/*
 * Checks the menu's decorative scripts by the transform and animator values shown after simulated
 * input and time; each test starts from a fresh launch with empty prefs.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class DecorationTests : GameTest
{
	[Fact]
	public void DragTurnsTheCubeAndSpaceTurnsTheTurntable ()
	{
		Start ();
		Do ("drag 100");
		// A drag of 100 is expected to turn the cube 6 degrees about Y and leave the touch object
		// as it was.
		Assert.Contains ("rotation=(0.00, 6.00, 0.00)", Do ("show cube"));
		Assert.Contains ("rotation=(0.00, 0.00, 0.00)", Do ("show touch"));
		Do ("key space 1");
		Assert.Contains ("rotation=(0.00, 20.00, 0.00)", Do ("show touch"));
		Assert.Contains ("rotation=(0.00, 6.00, 0.00)", Do ("show cube"));
	}

	[Fact]
	public void WheelsTurnAThousandDegreesASecond ()
	{
		Start ();
		Assert.Contains ("rotation=(1000.00, 0.00, 0.00)", Do ("wait 1", "show wheelrotate"));
	}

	[Fact]
	public void CharactersPickAnimationsInTheirRange ()
	{
		Start ();
		var animint = new SortedSet<int> ();
		var dance = new SortedSet<int> ();
		// 250 samples 4 s apart give enough draws to expect every animint value, 1 and 2, and
		// every dance value from 1 to 18.
		for (int i = 0; i < 250; i++) {
			var shown = Do ("show mmanimator", "show spidermandance", "wait 4");
			animint.Add (int.Parse (Regex.Match (shown, "animint=(\\d+)").Groups [1].Value));
			dance.Add (int.Parse (Regex.Match (shown, "dance=(\\d+)").Groups [1].Value));
		}
		Assert.Equal (new[] { 1, 2 }, animint);
		Assert.Equal (18, dance.Count);
		Assert.Equal (1, dance.Min);
		Assert.Equal (18, dance.Max);
	}

	[Fact]
	public void WalkerStopsAtItsTargetOrClimbsTheWall ()
	{
		Start ();
		Assert.Contains ("position=(10.00, 0.00, 0.00)", Do ("wait 5", "show spidermanmove"));
		Assert.Contains ("position=(10.00, 0.00, 0.00)", Do ("wait 1", "show spidermanmove"));
		Start ();
		// Entering the climb trigger at 2 s, before the walker reaches x = 10, should leave it at
		// x = 5, raised to y 3.16.
		Do ("wait 2", "enter spidermanmove climb", "wait 4.5");
		var climbed = Do ("show spidermanmove");
		Assert.Contains ("position=(5.00, 3.16, 0.00)", climbed);
		Assert.Contains ("walk=1", climbed);
		Assert.Contains ("position=(5.00, 3.16, 0.00)", Do ("wait 1", "show spidermanmove"));
	}
}
