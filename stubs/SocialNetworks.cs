// Stand-in for the phone's share sheet: it prints the text and the address that it would share.
public static class SocialNetworks
{
	public static void ShareURL (string url, string text)
	{
		System.Console.WriteLine ("share \"" + text + "\" " + url);
	}
}
