/*
 * Drives the level HUD. On Start it applies the saved sound setting, turns on the selected level's
 * objects and sets MenuGUI.toKill. In the Championship scene it also schedules a tutorial that
 * runs only once. Each frame Update refreshes the kill and score texts. In the Lake scene it also
 * starts the win sequence once the target is reached, or schedules the failure panel when
 * WeaponBehavior flags no ammo. Button handlers pause, resume, restart, advance or go home, and
 * each one that loads a scene sets Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameGUI : MonoBehaviour
{
	/// <summary>
	/// Set true by WhistlePressed and never cleared in this class.
	/// </summary>
	public static bool whistle;
	public GameObject whistleButton;
	/// <summary>
	/// Static, so it outlives scene loads; Start, Restart, Next and ActiveFailedPanel reset it to
	/// zero.
	/// </summary>
	public static int killedDucks;
	public static int score = 20;
	/// <summary>
	/// Guards Update so the LevelComplete coroutine starts only once per scene load.
	/// </summary>
	bool once;

	public GameObject LevelCompletePanel,LevelFailed,PausedPanel,HUDPanel;
	public Text ScoreText,DucksCount;
	public GameObject Tutorial1Obj, Tutorial2Obj, Tutorial3Obj; 
	public GameObject[] levelObjects;
	// Use this for initialization
	void Start ()
	{
		// Only a stored 1 unmutes; a missing key reads as 0 and pauses audio.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			AudioListener.pause = false;
		} else {
			AudioListener.pause = true;
		}

		// The "Once" key is written at once, so later loads skip the 5, 10 and 14 second tutorial
		// steps.
		if (Application.loadedLevelName == "Championship" && !PlayerPrefs.HasKey("Once")) {
			Invoke ("Tutorial1", 5f);
			Invoke ("Tutorial2", 10f);
			Invoke ("Tutorial3", 14f);
			PlayerPrefs.SetInt ("Once",1);
		}

		Time.timeScale=1f;
		killedDucks = 0;
		once = false;
		// Level n turns on levelObjects[n-1] and needs n+1 kills; for example, level 3 uses index
		// 2 and a target of 4. Any other value turns on nothing and leaves toKill unchanged.
		if (MenuGUI.selectedLevel== 1) {
			levelObjects[0].SetActive (true);
			MenuGUI.toKill = 2;
		}
		else if (MenuGUI.selectedLevel== 2) {
			levelObjects[1].SetActive (true);
			MenuGUI.toKill = 3;
		}
		else if (MenuGUI.selectedLevel== 3) {
			levelObjects[2].SetActive (true);
			MenuGUI.toKill = 4;
		}
		else if (MenuGUI.selectedLevel== 4) {
			levelObjects[3].SetActive (true);
			MenuGUI.toKill = 5;
		}
		else if (MenuGUI.selectedLevel== 5) {
			levelObjects[4].SetActive (true);
			MenuGUI.toKill = 6;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (DucksCount != null) {
			DucksCount.text = killedDucks + " / " + MenuGUI.toKill;
		}
		if (ScoreText != null) {
			// Shows the stored value before saving the static score, so the text is one frame
			// behind.
			ScoreText.text = PlayerPrefs.GetInt ("Score").ToString ();
			PlayerPrefs.SetInt("Score",score);
		}


		Debug.Log ("To Kill : " + MenuGUI.toKill);
		Debug.Log ("Killed : " + killedDucks);

		if (Application.loadedLevelName == "Lake") {
			if (killedDucks >= MenuGUI.toKill && once==false) {
				StartCoroutine(LevelComplete());
				once = true;
			}

			// Clearing the flag right away means the panel is scheduled once, two seconds later.
			if (WeaponBehavior.isoutofAmmo == true) {
				Invoke("ActiveFailedPanel",2f);
				WeaponBehavior.isoutofAmmo = false;
			}
		}
	}

	void ActiveFailedPanel(){
		LevelFailed.SetActive (true);
		AudioListener.pause = true;
		killedDucks = 0;
		AdsManager.Instance.ShowUnityAdmobHeyzap ();
	}

	public void WhistlePressed ()
	{
		whistle = true;
		whistleButton.GetComponent<Button> ().interactable = false;	
		// Invoke runs on scaled time, so a pause stretches this 8 second cooldown.
		Invoke ("EnableButton", 8);
	}
	public void EnableButton ()
	{
		whistleButton.GetComponent<Button> ().interactable = true;	
	}
	/// <summary>
	/// Pausing the game when Pause Button is Pressed ... and open the Paused panel.
	/// </summary>
	public void Pause ()
	{
		AdsManager.Instance.ShowUnityAdmobHeyzap ();
		PausedPanel.SetActive (true);
		AudioListener.pause = true;
		Time.timeScale = 0f;
	}
	/// <summary>
	/// Resume the game when resume button is Pressed
	/// </summary>
	public void Resume ()
	{
		Time.timeScale = 1;
		PausedPanel.SetActive (false);
		// Restores the same mute rule that Start uses.
		AudioListener.pause = PlayerPrefs.GetInt ("Sound") != 1;
	}

	public void Restart ()
	{
	
		Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1;
		killedDucks = 0;
	}

	public void Next ()
	{
		// Stays at 5 at most; reloading the scene makes Start read the new level.
		if (MenuGUI.selectedLevel < 5) {
			MenuGUI.selectedLevel++;
		} else
		{
			MenuGUI.selectedLevel = 5;
		}
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
		killedDucks = 0;
	}
	public void Home ()
	{
		
		Application.LoadLevel (1);
		Time.timeScale = 1;
	}


	public IEnumerator LevelComplete(){
		yield return new WaitForSeconds (3f);
		LevelCompletePanel.SetActive (true);
		checkLevelToUnLock ();
		AudioListener.pause = true;
		AdsManager.Instance.ShowUnityAdmobHeyzap ();
		// Freezes play; Restart, Next and Home set the scale back to 1.
		Time.timeScale=0f;
	}


	void checkLevelToUnLock(){
		// Only scene index 2 unlocks; a win raises the stored value to selectedLevel + 1.
		if (Application.loadedLevel == 2 && MenuGUI.selectedLevel == 1 && PlayerPrefs.GetInt ("UnlockedLevels") < 2) {
			PlayerPrefs.SetInt ("UnlockedLevels", 2);
		}
		if (Application.loadedLevel == 2 && MenuGUI.selectedLevel == 2 && PlayerPrefs.GetInt ("UnlockedLevels") < 3) {
			PlayerPrefs.SetInt ("UnlockedLevels", 3);
		}
		if (Application.loadedLevel == 2 && MenuGUI.selectedLevel == 3 && PlayerPrefs.GetInt ("UnlockedLevels") < 4) {
			PlayerPrefs.SetInt ("UnlockedLevels", 4);
		}
		if (Application.loadedLevel == 2 && MenuGUI.selectedLevel == 4 && PlayerPrefs.GetInt ("UnlockedLevels") < 5) {
			PlayerPrefs.SetInt ("UnlockedLevels", 5);
		}
		if (Application.loadedLevel == 2 && MenuGUI.selectedLevel == 5 && PlayerPrefs.GetInt ("UnlockedLevels") < 6) {
			PlayerPrefs.SetInt ("UnlockedLevels", 6);
		}
	}

	public void Tutorial1(){
		Tutorial1Obj.SetActive (true);
	}

	public void Tutorial2(){
		Tutorial2Obj.SetActive (true);
		// Each step shows its panel and hides the one before it.
		Tutorial1Obj.SetActive (false);
	}

	public void Tutorial3(){
		Tutorial3Obj.SetActive (true);
		Tutorial2Obj.SetActive (false);
	}
}
