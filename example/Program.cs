// The console player host: it plays the Unity player's part of loading scenes and passing input.
// One command a line on standard input (see the README); after each, one line of the scene's state.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Host.Start ();
Console.WriteLine (Host.State ());
string line;
while (!Player.quit && (line = Console.ReadLine ()) != null)
	Console.WriteLine (Host.Command (line) ? Host.State () : "'" + line + "' is no command here");

/// <summary>
/// The player's part: it builds the scenes, passes the typed commands in and reads the state out.
/// </summary>
public static class Host
{
	public static void Start ()
	{
		Player.builder = Build;
		Player.Load (1);
		Player.Frame (0.02f);
	}

	/// <summary>Runs one typed command and the frames it takes; false when it is no command here.</summary>
	public static bool Command (string line)
	{
		var words = line.Trim ().Split (' ');
		var gui = Player.scene.Select (o => (MonoBehaviour) o.GetComponent<MenuGUI> () ?? o.GetComponent<GameGUI> ()).FirstOrDefault (b => b != null);
		var button = gui?.GetType ().GetMethod (words [0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
		var gun = Player.scene.Select (o => o.GetComponent<WeaponBehavior> ()).FirstOrDefault (w => w != null);
		int frames = 1;
		KeyCode? key = null;
		if (button != null)
			button.Invoke (gui, null);
		else if (words [0] == "key" && words.Length == 2 && Enum.TryParse (words [1], out KeyCode k))
			key = k;
		else if (words [0] == "wait" && words.Length == 2 && float.TryParse (words [1], out var seconds))
			frames = (int) Math.Round (seconds * 50);
		else if (words [0] == "shoot" && gun != null)
			gun.Shoot (Player.scene.FirstOrDefault (o => o.activeInHierarchy && o.GetComponent<SpeedUp> () != null));
		else if (words [0] == "miss" && gun != null)
			gun.Shoot (null);
		else
			return false;
		bool loaded = false;
		for (int i = 0; i < frames; i++)
			loaded = Player.Frame (0.02f, i == 0 ? key : null);
		if (loaded)
			Player.Frame (0.02f);
		return true;
	}

	public static string State ()
	{
		var objects = Player.scene.Where (o => o.activeInHierarchy).Select (o => o.name
			+ (o.GetComponent<Text> () is Text t ? " \"" + t.text + "\"" : "")
			+ (o.GetComponent<Button> () is Button b && !b.interactable ? " (disabled)" : "")
			+ (o.GetComponent<Image> () is Image i ? " [" + i.sprite?.name + "]" : "")
			+ (o.transform.localScale.x != 1 ? " scale " + o.transform.localScale.x.ToString ("0.00") : "")
			+ (o.GetComponent<Animation> () is Animation a ? " fly " + a ["fly"].speed : ""));
		return Application.loadedLevelName + ": " + string.Join (", ", objects) + " | pause " + AudioListener.pause + ", timeScale " + Time.timeScale;
	}

	/// <summary>
	/// Builds the scene of an index as the game numbers them (1 Menu, 2 Lake, 3 Championship), with
	/// only the objects that the scripts' public fields need, and returns its name.
	/// </summary>
	public static string Build (int index)
	{
		if (index == 1) {
			var menu = Make ("MenuGUI").AddComponent<MenuGUI> ();
			menu.MainMenuPanel = Make ("MainMenuPanel");
			menu.SelectModePanel = Make ("SelectModePanel", false);
			menu.QuitPanel = Make ("QuitPanel", false);
			menu.SelectLevelPanel = Make ("SelectLevelPanel", false);
			menu.LoadingPanel = Make ("LoadingPanel", false);
			menu.soundButton = Make ("soundButton").AddComponent<Button> ();
			menu.soundButton.gameObject.AddComponent<Image> ();
			menu.soundOn = new Sprite { name = "soundOn" };
			menu.soundOff = new Sprite { name = "soundOff" };
			var title = Make ("PopUp").AddComponent<PopUp> ();
			title.min = 0.9f;
			title.max = 1.1f;
			return "Menu";
		}
		var gui = Make ("GameGUI").AddComponent<GameGUI> ();
		gui.LevelCompletePanel = Make ("LevelCompletePanel", false);
		gui.LevelFailed = Make ("LevelFailed", false);
		gui.PausedPanel = Make ("PausedPanel", false);
		gui.HUDPanel = Make ("HUDPanel");
		gui.ScoreText = Make ("ScoreText").AddComponent<Text> ();
		gui.DucksCount = Make ("DucksCount").AddComponent<Text> ();
		gui.whistleButton = Make ("whistleButton");
		gui.whistleButton.AddComponent<Button> ();
		gui.Tutorial1Obj = Make ("Tutorial1Obj", false);
		gui.Tutorial2Obj = Make ("Tutorial2Obj", false);
		gui.Tutorial3Obj = Make ("Tutorial3Obj", false);
		gui.levelObjects = new GameObject [5];
		for (int level = 1; level <= 5; level++) {
			gui.levelObjects [level - 1] = Make ("levelObjects[" + (level - 1) + "]", false);
			for (int duck = 1; duck <= level + 1; duck++) {
				var d = Make ("duck" + duck);
				d.transform.parent = gui.levelObjects [level - 1].transform;
				d.AddComponent<Animation> ();
				d.AddComponent<SpeedUp> ().speed = 1 + level * 0.5f;
			}
		}
		Make ("gun").AddComponent<WeaponBehavior> ().ammo = 8;
		return index == 2 ? "Lake" : "Championship";
	}

	static GameObject Make (string name, bool active = true)
	{
		var o = new GameObject (name);
		o.SetActive (active);
		return o;
	}
}
