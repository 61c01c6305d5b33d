/*
 * Drives the game only through the console host's commands. Each test resets the engine's static
 * state in the constructor and loads the menu. Do sends a run of commands, and Find, Shown and
 * Ducks read the resulting scene. Every command runs frames of 0.02 seconds, so "wait 2.9" plays
 * 145 of them, and timings in the asserts follow from that frame count.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, played through the host's scenes and commands. The engine's state is static,
/// so each test resets it; xunit runs the tests of one class one after another.
/// </summary>
public class GameTests
{
	/// <summary>
	/// PlayerPrefs must be cleared before Host.Start, because the menu's start writes the defaults
	/// that the first test reads back. Time.timeScale is reset here because a finished level leaves
	/// it at 0.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		MenuGUI.selectedLevel = MenuGUI.toKill = GameGUI.killedDucks = 0;
		GameGUI.whistle = WeaponBehavior.isoutofAmmo = Player.quit = AudioListener.pause = false;
		Time.timeScale = 1;
		Host.Start ();
	}

	/// <summary>
	/// The command text is the assert message, so a command the host rejects fails the test and
	/// names itself instead of passing silently.
	/// </summary>
	static void Do (params string[] lines)
	{
		foreach (var line in lines)
			Assert.True (Host.Command (line), line);
	}

	/// <summary>
	/// Takes the first match in scene order and throws if none exists. In the menu the only Image
	/// is the sound button's, and in a level the only Button is the whistle button.
	/// </summary>
	static T Find<T> () => Player.scene.Select (o => o.GetComponent<T> ()).First (c => c != null);

	static bool Shown (string name) => Player.scene.Any (o => o.name == name && o.activeInHierarchy);

	/// <summary>
	/// Ducks are children of the levelObjects groups, so only the shown level's ducks count. Level
	/// n has n + 1 ducks, so Level3 gives 4.
	/// </summary>
	static int Ducks () => Player.scene.Count (o => o.activeInHierarchy && o.GetComponent<SpeedUp> () != null);

	[Fact]
	public void MenuStartStoresDefaultsAndSoundToggles ()
	{
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
		Assert.Equal (20, PlayerPrefs.GetInt ("Score"));
		Assert.Equal ("soundOn", Find<Image> ().sprite.name);
		Do ("Sound");
		Assert.Equal ("soundOff", Find<Image> ().sprite.name);
		Assert.True (AudioListener.pause);
		Do ("Sound");
		Assert.Equal ("soundOn", Find<Image> ().sprite.name);
		Assert.False (AudioListener.pause);
		PlayerPrefs.SetInt ("Sound", 0);
		// Reloads the menu without clearing prefs, so the stored Sound of 0 is read at start.
		Host.Start ();
		Assert.Equal ("soundOff", Find<Image> ().sprite.name);
		Assert.True (AudioListener.pause);
	}

	[Fact]
	public void MenuPanelsStepForwardAndBack ()
	{
		Do ("Play");
		Assert.True (Shown ("SelectModePanel") && !Shown ("MainMenuPanel"));
		Do ("Lake");
		Assert.True (Shown ("SelectLevelPanel"));
		Do ("Back");
		Assert.True (Shown ("SelectModePanel") && !Shown ("SelectLevelPanel"));
		Do ("Back");
		Assert.True (Shown ("MainMenuPanel") && !Shown ("SelectModePanel"));
		Do ("key Escape");
		Assert.True (Shown ("QuitPanel") && !Shown ("MainMenuPanel"));
		Do ("No");
		Assert.True (Shown ("MainMenuPanel") && !Shown ("QuitPanel"));
		Do ("key Escape", "Yes");
		Assert.True (Player.quit);
	}

	[Fact]
	public void HuntLoadsLakeWithTheChosenLevel ()
	{
		// With selectedLevel still 0 from the constructor, no level group is shown and no duck is
		// active.
		Do ("Play", "Lake", "Hunt");
		Assert.Equal ("Lake", Application.loadedLevelName);
		Assert.Equal (0, Ducks ());
		Do ("Home", "Play", "Lake", "Level3", "Hunt");
		Assert.Equal (2, Application.loadedLevel);
		Assert.True (Shown ("levelObjects[2]"));
		Assert.Equal (4, Ducks ());
		Assert.Equal ("0 / 4", Find<GameGUI> ().DucksCount.text);
		Do ("Home", "Sound", "Play", "Lake", "Hunt");
		Assert.True (AudioListener.pause);
		// With sound turned off, resuming from pause keeps the audio paused.
		Do ("Pause", "Resume");
		Assert.True (AudioListener.pause);
	}

	[Fact]
	public void ChampionshipShowsItsHintsOnlyOnTheFirstVisit ()
	{
		// The first hint is not shown after 4.9 seconds (245 frames) but is shown after 0.1
		// seconds more.
		Do ("Play", "Championship", "wait 4.9");
		Assert.Equal (3, Application.loadedLevel);
		Assert.False (Shown ("Tutorial1Obj"));
		Do ("wait 0.1");
		Assert.True (Shown ("Tutorial1Obj"));
		Do ("wait 5");
		Assert.True (Shown ("Tutorial2Obj") && !Shown ("Tutorial1Obj"));
		Do ("wait 4");
		Assert.True (Shown ("Tutorial3Obj") && !Shown ("Tutorial2Obj"));
		// On a second visit no hint is shown, even after 15 seconds.
		Do ("Home", "Play", "Championship", "wait 15");
		Assert.DoesNotContain (Player.scene, o => o.name.StartsWith ("Tutorial") && o.activeInHierarchy);
	}

	[Fact]
	public void ShootingTheTargetCompletesTheLevelThreeSecondsLater ()
	{
		// Level2 has three ducks, so three hits kill them all. The complete panel shows 3 seconds
		// later and unlocks level 3, and a later win on Level1 does not lower that.
		Do ("Play", "Lake", "Level2", "Hunt", "shoot", "shoot", "shoot", "wait 2.9");
		Assert.False (Shown ("LevelCompletePanel"));
		Do ("wait 0.1");
		Assert.True (Shown ("LevelCompletePanel"));
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevels"));
		Assert.Equal (0, Time.timeScale);
		Do ("Home", "Play", "Lake", "Level1", "Hunt", "shoot", "shoot", "wait 3");
		Assert.True (Shown ("LevelCompletePanel"));
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevels"));
	}

	[Fact]
	public void AnEmptyGunFailsTheLevelTwoSecondsLater ()
	{
		// One hit plus seven misses spends all 8 rounds.
		Do ("Play", "Lake", "Level1", "Hunt", "shoot");
		Do (Enumerable.Repeat ("miss", 7).ToArray ());
		Do ("wait 1.9");
		Assert.False (Shown ("LevelFailed"));
		Do ("wait 0.1");
		Assert.True (Shown ("LevelFailed") && AudioListener.pause);
		Assert.Equal (0, GameGUI.killedDucks);
		// With no rounds left the shot hides nothing, so one of Level1's two ducks stays active.
		Do ("shoot");
		Assert.Equal (1, Ducks ());
		Assert.Equal (0, GameGUI.killedDucks);
		Do ("Home", "Play", "Championship");
		Do (Enumerable.Repeat ("miss", 8).ToArray ());
		// The new scene's gun starts with full ammo, so emptying the last gun does not fail this
		// level.
		Do ("Home", "Play", "Lake", "Hunt", "wait 3");
		Assert.False (Shown ("LevelFailed"));
	}

	[Fact]
	public void PauseStallsTheWhistleCooldown ()
	{
		// While paused, timeScale 0 makes deltaTime 0, so "wait 10" does not advance the whistle's
		// timer. After resuming, the button stays disabled until 8 more seconds pass.
		Do ("Play", "Lake", "Level1", "Hunt", "WhistlePressed", "Pause");
		Assert.True (GameGUI.whistle);
		Assert.True (Shown ("PausedPanel"));
		Assert.Equal (0, Time.timeScale);
		Do ("wait 10", "Resume");
		Assert.False (Shown ("PausedPanel"));
		Do ("wait 7.9");
		Assert.False (Find<Button> ().interactable);
		Do ("wait 0.1");
		Assert.True (Find<Button> ().interactable);
	}

	[Fact]
	public void NextRestartAndHomeReload ()
	{
		// Next from Level4 shows the fifth group. Next on the last level leaves selectedLevel at
		// 5.
		Do ("Play", "Lake", "Level4", "Hunt", "Next");
		Assert.True (Shown ("levelObjects[4]"));
		Do ("Next");
		Assert.Equal (5, MenuGUI.selectedLevel);
		// Restart brings back all six ducks of level 5 and resets the count text.
		Do ("shoot", "Restart");
		Assert.Equal (6, Ducks ());
		Assert.Equal ("0 / 6", Find<GameGUI> ().DucksCount.text);
		Do ("Home");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void DeleteKeyClearsThePrefs ()
	{
		Do ("key Delete");
		Assert.False (PlayerPrefs.HasKey ("Sound"));
	}

	[Fact]
	public void RateMoreAndShareHandTheirAddressesOn ()
	{
		var output = new StringWriter ();
		Console.SetOut (output);
		Do ("Rate", "More", "Share");
		Assert.Equal (new [] {
			"open https://play.google.com/store/apps/details?id=com.dalnonia.duck.hunting.game3d.free",
			"open https://play.google.com/store/apps/developer?id=Sample+Dev+Studio",
			"share \"Duck Hunting game 3D\" https://play.google.com/store/apps/details?id=com.dalnonia.duck.hunting.game3d.free",
		}, output.ToString ().Split (Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void PopUpBouncesAndSpeedUpSetsTheFlySpeed ()
	{
		var pop = Find<PopUp> ();
		float high = 1, low = 1;
		// This samples 100 frames, 2 seconds in all. The bounce must reach max and min within 2
		// percent.
		for (int i = 0; i < 100; i++) {
			Do ("wait 0.02");
			high = Math.Max (high, pop.transform.localScale.x);
			low = Math.Min (low, pop.transform.localScale.x);
		}
		Assert.InRange (high, pop.max, pop.max * 1.02f);
		Assert.InRange (low, pop.min * 0.98f, pop.min);
		// The scale returns to 1 only through the OnDisable that SetActive sends.
		pop.gameObject.SetActive (false);
		Assert.Equal (1, pop.transform.localScale.x);
		Do ("Play", "Lake", "Level1", "Hunt");
		// Level1 ducks have speed 1.5, and the fly clip must match it.
		Assert.Equal (Find<SpeedUp> ().speed, Find<Animation> () ["fly"].speed);
	}
}
