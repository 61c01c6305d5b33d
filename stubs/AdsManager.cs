// Stand-in for the game's ad services, which are not rebuilt: it shows no ad and only says that one was asked for.
public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager ();

	public void ShowUnityAdmobHeyzap ()
	{
		System.Console.WriteLine ("ad asked for (no ad in this build)");
	}
}
