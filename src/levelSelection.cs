/*
 * Runs the level selection screen. At start it applies the saved sound setting and unlocks level
 * buttons up to the stored progress. On a level press it stores the chosen level and its timer,
 * then loads GamePlay asynchronously while a loading bar shows progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; //use this if we want to go to other scene 

public class levelSelection : MonoBehaviour
{

	public static levelSelection instance;
	public List<Button> TotalLevels1 = new List<Button>();

	public GameObject loading;
	public Slider loadingBar;
	AsyncOperation async;


	public AudioSource mm, TapSound;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
	{
		if (PlayerPrefs.GetInt("sound") == 0)
		{
			mm.volume = 0;
		}
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			mm.volume = 1;
		}

		// Buttons are enabled in list order up to and including index Number_Of_Level. Example: a
		// stored 2 enables buttons 0, 1 and 2, and a missing key reads as 0, so only the first is
		// enabled. A stored value at or past the list count throws on the first comparison, after
		// only button 0 is enabled.
		foreach (Button levelButton in TotalLevels1)
		{
			Debug.Log("this is level copmeleted Loop");
			levelButton.interactable = true;
			if (levelButton == TotalLevels1[PlayerPrefs.GetInt("Number_Of_Level")])
			{
				Debug.Log("ths is break condition");
				break;
			}
		}
		AdsManager.instance.HideBottomLeftBannerAds();

	}

	void Update()
	{
	}
	IEnumerator LoadScene(string scene)
	{
		async = SceneManager.LoadSceneAsync(scene);
		// Setting timeScale back to 1 keeps the next scene from starting paused or slowed by an
		// earlier change.
		Time.timeScale = 1;
		while (!async.isDone)
		{
			if (loadingBar)
			{
				// AsyncOperation.progress holds at 0.9 until the scene activates, so the bar never
				// shows a full 1 before the switch.
				loadingBar.value = async.progress;
			}
			yield return null;
		}
	}

	public void Level_btn(int LevelNumber)
	{
		TapSound.Play();
		// Level indexes 0 to 9 each store their own TimerValue, for example LevelNumber 4 stores
		// 170. Any other index leaves the previously stored TimerValue unchanged.
		PlayerPrefs.SetInt("CurrentLevel", LevelNumber);

		if (PlayerPrefs.GetInt("CurrentLevel") == 0)
		{
			PlayerPrefs.SetInt("TimerValue", 110);
		}
		if (PlayerPrefs.GetInt("CurrentLevel") == 1)
		{
			PlayerPrefs.SetInt("TimerValue", 118);
		}
		if (PlayerPrefs.GetInt("CurrentLevel") == 2)
		{
			PlayerPrefs.SetInt("TimerValue", 115);
		}
		if (PlayerPrefs.GetInt("CurrentLevel") == 3)
		{
			PlayerPrefs.SetInt("TimerValue", 130);
		}
		if (PlayerPrefs.GetInt("CurrentLevel") == 4)
		{
			PlayerPrefs.SetInt("TimerValue", 170);
		}
		if (PlayerPrefs.GetInt("CurrentLevel") == 5)
		{
			PlayerPrefs.SetInt("TimerValue", 120);
		}
		if (PlayerPrefs.GetInt("CurrentLevel") == 6)
		{
			PlayerPrefs.SetInt("TimerValue", 135);
		}
		if (PlayerPrefs.GetInt("CurrentLevel") == 7)
		{
			PlayerPrefs.SetInt("TimerValue", 145);
		}
		if (PlayerPrefs.GetInt("CurrentLevel") == 8)
		{
			PlayerPrefs.SetInt("TimerValue", 130);
		}
		if (PlayerPrefs.GetInt("CurrentLevel") == 9)
		{
			PlayerPrefs.SetInt("TimerValue", 140);
		}

		// The loading panel is shown before the coroutine starts, so the bar is visible from the
		// first frame of loading.
		loading.SetActive(true);
		StartCoroutine(LoadScene("GamePlay"));
		AdsManager.instance.ShowInterstitialAds();

	}

	public void back()
	{
		TapSound.Play();
		// The "Mainmenu" scene name must match a scene listed in the build settings.
		Application.LoadLevel("Mainmenu");

	}
}
