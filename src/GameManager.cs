/*
 * Runs a bus level: it activates the bus body and level saved in PlayerPrefs, places the bus at
 * that level's stand, and counts the timer down once resumeMethod starts it. Completion or timeout
 * freezes the bus and shows a result panel. The button handlers switch steering modes, pause, and
 * change scenes with timeScale reset to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    public GameObject School_Bus;

    public GameObject[] body;

    /// <summary>
    /// Remaining time in seconds; it is overwritten from the TimerValue preference in Awake and
    /// again in Start.
    /// </summary>
    float GameTimer=100;
    public Text TimeText;
    public int seconds;
    /// <summary>
    /// Countdown gate: FixedUpdate only ticks the timer while this is 0, so time stands still until
    /// resumeMethod clears it, and it is set back to 1 after a fail.
    /// </summary>
    int counter = 1;
    public GameObject[] Levels;
    public GameObject[] Bus_Stand_Place;

    public static GameManager instance;

    public GameObject FailPanel;
    public GameObject CompeletePanel;
    public GameObject PausePanel;
    public GameObject ObjectPanel;
    public GameObject controllPanel;
    public GameObject HideSteering;
    public GameObject HideLeftRight;
    public GameObject HideTill;
    AsyncOperation async;
    
    public AudioSource mm, TapButtonSound, LevelComplete, leveFail;

    void Awake()
    {
        // Only the first instance registers; a later one leaves the static reference pointing at
        // the earlier object.
        if (instance == null)
        {
            instance = this;
        }
        GameTimer = PlayerPrefs.GetInt("TimerValue");
        // The stored Bus and CurrentLevel values are used as array indexes, so they must fall
        // within body and Levels.
        body[PlayerPrefs.GetInt("Bus")].SetActive(true);
        Levels[PlayerPrefs.GetInt("CurrentLevel")].SetActive(true);
    }

    void Start()
    {
        if(PlayerPrefs.GetInt("sound") == 0)
        {
            mm.volume = 0;
        }
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            mm.volume = 1;
        }
        // Bus_Stand_Place is indexed by the same CurrentLevel value as Levels.
        School_Bus.transform.position = Bus_Stand_Place[PlayerPrefs.GetInt("CurrentLevel")].transform.position;
        School_Bus.transform.rotation = Bus_Stand_Place[PlayerPrefs.GetInt("CurrentLevel")].transform.rotation;
        GameTimer = PlayerPrefs.GetInt("TimerValue");
        AdsManager.instance.HideBottomLeftBannerAds();
    }

    void FixedUpdate()
    {
        if (counter == 0)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the timer falls by
            // that amount per physics step.
            GameTimer -= Time.deltaTime;
            // Truncation toward zero means seconds reads 0 until GameTimer passes -1. For example,
            // GameTimer -0.5 gives 0, and -1.2 gives -1 and triggers the fail. Values above 170
            // wrap, so 200 shows 30.
            seconds = (int)(GameTimer % 170);

            if (seconds > -1 && !ScriptOnPlayer.instance.flag_Of_Level_Compel)
            {
                TimeText.text = string.Format("{0:0}", seconds);
            }
            if (seconds == -1 && !ScriptOnPlayer.instance.flag_Of_Level_Compel)
            {
                LevelFail_Method();
                // Stops further ticks so the fail runs once.
                counter = 1;
            }
        }

    }

    public void LevelComplete_Method()
    {
        mm.volume = 0;
        LevelComplete.Play();

        // Unlocks the next level only when the highest unlocked one was just beaten and fewer than
        // 10 are unlocked. For example, CurrentLevel 3 and Number_Of_Level 3 give 4, while
        // replaying level 2 changes nothing.
        if (PlayerPrefs.GetInt("CurrentLevel") == PlayerPrefs.GetInt("Number_Of_Level") && PlayerPrefs.GetInt("Number_Of_Level") < 10)
        {
            Debug.Log("i am in levelcompelete panel");
            PlayerPrefs.SetInt("Number_Of_Level", PlayerPrefs.GetInt("Number_Of_Level") + 1);
           

        }

        Time.timeScale = 1;
        CompeletePanel.SetActive(true);
        School_Bus.GetComponent<Rigidbody>().isKinematic = true;
        AdsManager.instance.ShowInterstitialAds();
        AdsManager.instance.ShowBottomLeftBannerAds();
        AdsManager.instance.HideTopLeftBannerAds();

    }
    public void LevelFail_Method()
    {
        Time.timeScale = 1;
        mm.volume = 0;
        leveFail.Play();
        School_Bus.GetComponent<Rigidbody>().isKinematic = true;
        FailPanel.SetActive(true);
        AdsManager.instance.ShowInterstitialAds();
        AdsManager.instance.ShowBottomLeftBannerAds();
        AdsManager.instance.HideTopLeftBannerAds();
    }

    public void LevelPause_Method()
    {
        TapButtonSound.Play();
        PausePanel.SetActive(true);
        AdsManager.instance.ShowInterstitialAds();
        AdsManager.instance.ShowBottomLeftBannerAds();
        AdsManager.instance.HideTopLeftBannerAds();
    }

    public void ObjectPanel_Method()
    {
        ObjectPanel.SetActive(true);
    }
    /// <summary>
    /// Each of the three steering handlers shows one control panel and sets the RCCCarControllerV2
    /// flags; LeftRight clears both flags.
    /// </summary>
    public void steeringwheel()
    {
        TapButtonSound.Play();
        HideSteering.SetActive(true);
        HideLeftRight.SetActive(false);
        HideTill.SetActive(false);
        School_Bus.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        School_Bus.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
    }
    public void Tilt()
    {
        TapButtonSound.Play();
        HideSteering.SetActive(false);
        HideLeftRight.SetActive(false);
        HideTill.SetActive(true);
        School_Bus.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
        School_Bus.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
    }
    public void LeftRight()
    {
        TapButtonSound.Play();
        HideSteering.SetActive(false);
        HideLeftRight.SetActive(true);
        HideTill.SetActive(false);
        School_Bus.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        School_Bus.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
    }

    public void ok()
    {
        TapButtonSound.Play();
        CompeletePanel.SetActive(false);
        restartMethod();
    }

    public void resumeMethod()
    {

        TapButtonSound.Play();
        Time.timeScale = 1;
        // Starts or restarts the countdown in FixedUpdate.
        counter = 0;
        PausePanel.SetActive(false);
        ObjectPanel.SetActive(false);
        School_Bus.GetComponent<Rigidbody>().isKinematic = false;
    }

    public void PauseMethod()
    {
        TapButtonSound.Play();
            PausePanel.SetActive(true);
        // A timeScale of 0 halts FixedUpdate, freezing the timer as well.
        Time.timeScale = 0;
        School_Bus.GetComponent<Rigidbody>().isKinematic = true;
    }

    public void restartMethod()
    {
        TapButtonSound.Play();
        // timeScale is global and survives scene loads, so it is reset before loading.
        Time.timeScale = 1;
        Application.LoadLevel("GamePlay");
        AdsManager.instance.ShowInterstitialAds();
    }

    public void MainMenuMethod()
    {
        TapButtonSound.Play();
        Time.timeScale = 1;
        Application.LoadLevel("Mainmenu");
        AdsManager.instance.ShowInterstitialAds();
    }

    public void LevelSelectionMethod()
    {
        TapButtonSound.Play();
        School_Bus.GetComponent<Rigidbody>().isKinematic = false;
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");
        AdsManager.instance.ShowInterstitialAds();
    }
    public void ControllPanelMethod()
    {
        TapButtonSound.Play();
        controllPanel.SetActive(true);
    }
    public void GoIntoPausePanelMethod()
    {
        TapButtonSound.Play();
        PausePanel.SetActive(true);
        controllPanel.SetActive(false);
    }
    /// <summary>
    /// Waits a frame at a time until the scene load reports done.
    /// </summary>
    IEnumerator LoadScene(string scene)
    {
        // Start an asynchronous operation to load the scene that was passed to the LoadScene coroutine.
        async = SceneManager.LoadSceneAsync(scene);
        Time.timeScale = 1;
        while (!async.isDone)
        {
            yield return null;
        }
    }
}
