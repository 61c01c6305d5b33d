/*
 * Runs the main menu by switching which panel GameObject is active, driven by button handlers and
 * the Escape key. Start writes default "Sound" and "Score" preferences if they are missing, then
 * applies the stored sound setting, which Sound later flips and saves. Lake or Championship
 * records the chosen mode, and each level button sets the static selectedLevel and toKill, which
 * stay set after a scene loads. Once LoadingPanel is active, Update loads the scene for the chosen
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuGUI : MonoBehaviour {

	public GameObject MainMenuPanel;
	public GameObject SelectModePanel;
	public GameObject QuitPanel;
	public GameObject SelectLevelPanel;
	public GameObject LoadingPanel;

	public bool selectedLake;
	public bool selectedChampionship;

	/// <summary>
	/// Starts false and becomes true in Start only when the stored flag is 1, so the first Sound
	/// call always lands on the opposite of the stored setting.
	/// </summary>
	private bool menuSound;
	public static int selectedLevel;
	public static int toKill;

	public Sprite soundOn;
	public Sprite soundOff;

	public Button soundButton;


	void Start () {

		// Sound
		if(!PlayerPrefs.HasKey("Sound")){
			PlayerPrefs.SetInt("Sound", 1);
		}

		if(!PlayerPrefs.HasKey("Score")){
			// A fresh install starts with a score of 20.
			PlayerPrefs.SetInt("Score",20);
		}

		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			menuSound = true;
			AudioListener.pause = false;
			soundButton.GetComponent<Image> ().sprite = soundOn;
		}
		else
		{	
			AudioListener.pause = true;
			soundButton.GetComponent<Image> ().sprite = soundOff;
		}
	}


	void Update () {

		if(Input.GetKeyUp(KeyCode.Delete)){

			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			Debug.Log("Deleted");
		}

		// Hunt and Championship both activate LoadingPanel, so the scene load happens in the next
		// Update. If neither mode flag is set, nothing loads. 2 and 3 are build indices.
		if (LoadingPanel.activeSelf) {

			if (selectedLake) {

				SceneManager.LoadScene (2);
			} else if (selectedChampionship) {

				SceneManager.LoadScene (3);
			}
		}

		// Escape steps back one panel. From the main menu it makes the ad call and opens the quit
		// prompt; from mode selection it returns to main; from level selection it returns to mode
		// selection.
		if(Input.GetKeyUp(KeyCode.Escape)){

			if (MainMenuPanel.activeSelf) {
				AdsManager.Instance.ShowUnityAdmobHeyzap ();
				QuitPanel.SetActive (true);
				MainMenuPanel.SetActive (false);
			}
			else if (SelectModePanel.activeSelf) {
				SelectModePanel.SetActive (false);
				MainMenuPanel.SetActive (true);
			}
			else if(SelectLevelPanel.activeSelf)
			{
				SelectLevelPanel.SetActive (false);
				SelectModePanel.SetActive (true);
			}

		}
	}

	public void Play(){

		SelectModePanel.SetActive (true);
		MainMenuPanel.SetActive (false);
	}

	public void Rate(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dalnonia.duck.hunting.game3d.free");
	}

	public void More(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Dev+Studio");
	}

	public void Share(){

		SocialNetworks.ShareURL("https://play.google.com/store/apps/details?id=com.dalnonia.duck.hunting.game3d.free","Duck Hunting game 3D");
	}

	// Game Modes
	public void Lake(){
		// Lake opens level selection without hiding the mode panel, and the scene loads only after
		// Hunt shows the loading panel.
		SelectLevelPanel.SetActive (true);
		selectedLake = true;
		selectedChampionship = false;
	}



	public void Championship(){

		// Championship skips level selection and goes straight to loading, so Update loads scene
		// 3.
		LoadingPanel.SetActive (true);
		selectedLake = false;
		selectedChampionship = true;
	}

	// Levels
	public void Level1(){
		// toKill is always one more than the level number, for example Level3 sets 4. Level1 is
		// the only level button without the ad call.
		selectedLevel = 1;
		toKill = 2;

	}

	public void Level2(){
		AdsManager.Instance.ShowUnityAdmobHeyzap ();
		selectedLevel = 2;
		toKill = 3;

	}

	public void Level3(){
		AdsManager.Instance.ShowUnityAdmobHeyzap ();
		selectedLevel = 3;
		toKill = 4;

	}

	public void Level4(){
		AdsManager.Instance.ShowUnityAdmobHeyzap ();
		selectedLevel = 4;
		toKill = 5;

	}

	public void Level5(){
		AdsManager.Instance.ShowUnityAdmobHeyzap ();
		selectedLevel = 5;
		toKill = 6;

	}

	//Yes, No

	public void Yes(){

		Application.Quit();
	}

	public void No(){
		QuitPanel.SetActive(false);
		MainMenuPanel.SetActive (true);

	}

	public void Next(){
	}

	public void Previous(){
	}

	public void Equip(){
	}

	// Back
	public void Back(){

		// The level panel is tested first because Lake leaves the mode panel active underneath it.
		if (SelectLevelPanel.activeSelf) {
			SelectLevelPanel.SetActive (false);
			SelectModePanel.SetActive (true);
		}

		else if (SelectModePanel.activeSelf)
		{
			SelectModePanel.SetActive (false);
			MainMenuPanel.SetActive (true);
		}
	}

	//Hunt

	public void Hunt(){
		// With selectedLake set, this makes Update load scene 2.
		LoadingPanel.SetActive (true);

		SelectLevelPanel.SetActive (false);
	}

	/// <summary>
	/// Toggles the listener pause and icon, and stores the choice in the "Sound" key.
	/// </summary>
	public void Sound()
	{
		// Stored as 1 or 0, the values that Start compares against.
		menuSound = !menuSound;
		PlayerPrefs.SetInt ("Sound", menuSound ? 1 : 0);
		if (menuSound)
		{
			AudioListener.pause = false;
			soundButton.GetComponent<Image> ().sprite = soundOn;

		}
		else
		{
			AudioListener.pause = true;
			soundButton.GetComponent<Image> ().sprite = soundOff;

		}
	}
}
