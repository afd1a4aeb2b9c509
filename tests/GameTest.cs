using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Drives the game through the example's host, as a user types commands at the start.
public abstract class GameTest
{
	static readonly StringWriter output = new StringWriter ();

	// A fresh launch with these PlayerPrefs (null keeps the file); returns what the start printed.
	protected static string Start (string prefs = "")
	{
		if (prefs != null) File.WriteAllText (UnityEngine.PlayerPrefs.file, prefs.Replace (' ', '\n'));
		Console.SetOut (output);
		output.GetStringBuilder ().Clear ();
		Host.Start ();
		return output.ToString ();
	}

	// Types the commands and returns what they printed.
	protected static string Do (params string[] commands)
	{
		output.GetStringBuilder ().Clear ();
		foreach (var c in commands) Host.Run (c);
		return output.ToString ();
	}

	protected static string Level (int n)
	{
		return Do ("click play", "click selectionplay", "click level" + n, "wait 3");
	}

	protected static void Active (string name, bool active)
	{
		Assert.Contains (name + (active ? ": active" : ": inactive"), Do ("show " + name));
	}
}

public class HostTests : GameTest
{
	[Fact]
	public void StartOpensTheMenuAndPlayOpensSelection ()
	{
		Start ("totalcoins=42");
		var menu = Do ("show");
		Assert.StartsWith ("scene 0", menu);
		Assert.Contains ("coins: 42", menu);
		Assert.DoesNotContain ("selection_panel", menu);
		Do ("click play");
		Active ("selection_panel", true);
		Assert.Equal ("totalcoins=42\n", Do ("prefs"));
	}

	[Fact]
	public void WhatAUserCannotDoIsRefusedInOneLine ()
	{
		Start ();
		Assert.Equal ("level1 is inactive\n", Do ("click level1"));
		Assert.Equal ("coins is not an interactable button\n", Do ("click coins"));
		Assert.Equal ("no object named nothing\n", Do ("show nothing"));
		Assert.Equal ("no active collider named or tagged Player\n", Do ("enter Player finish"));
		Assert.Equal ("unknown command: fly away\n", Do ("fly away"));
	}
}
