// Stand-in for the phone's share sheet: sharing prints one line.
public static class SocialNetworks
{
	public static void ShareURL (string title, string url) { System.Console.WriteLine ("share: " + title + " " + url); }
}
