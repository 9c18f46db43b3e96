/*
 * Runs the main menu. At start it applies the saved "sound" setting to the music, shows three
 * banner ads and hides the name screen after 15 seconds. Its button handlers open or close the
 * settings panel, store the sound choice, open a store page, or load the Bus_Selection scene with
 * an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; //use this if we want to go to other scene 

public class Mainmenu : MonoBehaviour {

	public GameObject SettingPanel;
	AsyncOperation async;

	public static Mainmenu instance;
	public AudioSource mainSound, tapSound;
	public GameObject NameSreen;


	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}


	// Use this for initialization
	void Start () {

		
		// A missing "sound" key reads as 0, so the music starts muted until soundyes stores 1.
		if (PlayerPrefs.GetInt("sound") == 0)
		{
			mainSound.volume = 0;
		}
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			mainSound.volume = 1;
		}
		// nameOfScreen is invoked by name, so that string must keep matching the method name.
		Invoke("nameOfScreen", 15);

		AdsManager.instance.ShowTopRightBannerAds();
		AdsManager.instance.ShowTopLeftBannerAds();
		AdsManager.instance.ShowBottomLeftBannerAds();

	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void load()
	{
		tapSound.Play();
		// The scene must be listed in the build settings under exactly this name.
		Application.LoadLevel("Bus_Selection");
		AdsManager.instance.ShowInterstitialAds();

	}



	public void GoBack()
	{
		tapSound.Play();
		SettingPanel.SetActive(false);
	}
	public void SettingPanelMethod()
	{
		tapSound.Play();
		SettingPanel.SetActive(true);
	}

	public void soundyes()
	{
		tapSound.Play();

		// levelSelection reads the same "sound" key in its own Start, so this choice carries over
		// to that screen.
		PlayerPrefs.SetInt("sound", 1);
		mainSound.volume = 1;

	}

	public void soundno()
	{
		tapSound.Play();

		PlayerPrefs.SetInt("sound", 0);
		mainSound.volume = 0;
		
	}

	void nameOfScreen()
	{
		NameSreen.SetActive(false);
	}

	public void rateus()
	{
		tapSound.Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.modern.mountain.bus.simulator");
	}

	public void More_Apps()
	{
		tapSound.Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.modern.mountain.bus.simulator");
	}
}
