using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// What the five saved scenes would hold: the objects, the project's scripts on them and every
/// public field that the scripts read. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register("Splash", Splash);
        Engine.Register("Mainmenu", Mainmenu);
        // Bus_Selection gets an empty builder, so loading it clears the old scene and opens one
        // with no objects.
        Engine.Register("Bus_Selection", () => { });
        Engine.Register("LevelSelection", LevelSelection);
        Engine.Register("GamePlay", GamePlay);
    }

    /// <summary>
    /// Makes an object at (x, 0, z). A child made under a hidden parent stays inactive in the
    /// hierarchy even when shown itself, as loadingBar under loading does.
    /// </summary>
    static GameObject Make(string name, bool shown = true, GameObject parent = null, float x = 0, float z = 0)
    {
        var made = new GameObject(name);
        made.SetActive(shown);
        made.transform.position = new Vector3(x, 0, z);
        if (parent) made.transform.parent = parent.transform;
        return made;
    }

    /// <summary>
    /// Each call makes a fresh object named after the component's role, and the host's tap and
    /// enter commands look up these names with GameObject.Find.
    /// </summary>
    static T Add<T>(string name, bool shown = true, GameObject parent = null) where T : Component, new() =>
        Make(name, shown, parent).AddComponent<T>();

    static void Splash()
    {
        Add<splash>("splash");
        var ads = Add<AdsManager>("AdsManager");
        ads.BannerAds = "banner-unit";
        ads.InterstitialAds = "interstitial-unit";
        // An empty REWARDED_VIDEO_ID makes every rewarded video load fail.
        ads.RewardedVedios = Environment.GetEnvironmentVariable("REWARDED_VIDEO_ID") ?? "rewarded-video-unit";
        var rewards = Add<GameManagerScript>("GameManagerScript");
        // The panel is a hidden child of GameManagerScript's own object; the rewarded video test
        // expects it shown after a reward.
        rewards.RewardedPanel = Make("RewardedPanel", false, rewards.gameObject);
    }

    static void Mainmenu()
    {
        var menu = Add<Mainmenu>("Mainmenu");
        menu.SettingPanel = Make("SettingPanel", false);
        // NameSreen starts shown, and the main menu test expects it hidden 15 seconds after the
        // menu opens.
        menu.NameSreen = Make("NameSreen");
        menu.mainSound = Add<AudioSource>("mainSound");
        menu.tapSound = Add<AudioSource>("tapSound");
    }

    static void LevelSelection()
    {
        var levels = Add<levelSelection>("levelSelection");
        // Eleven buttons, Level1 to Level11, all locked when built. The level selection test
        // expects the screen to unlock the first Number_Of_Level plus one of them, so a saved 2
        // opens three.
        for (int n = 1; n <= 11; n++)
        {
            var button = Add<Button>("Level" + n);
            button.interactable = false;
            levels.TotalLevels1.Add(button);
        }
        levels.loading = Make("loading", false);
        levels.loadingBar = Add<Slider>("loadingBar", true, levels.loading);
        levels.mm = Add<AudioSource>("mm");
        levels.TapSound = Add<AudioSource>("TapSound");
    }

    static void GamePlay()
    {
        var bus = Make("School_Bus");
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<RCCCarControllerV2>();
        var player = bus.AddComponent<ScriptOnPlayer>();
        player.SchoolBus = bus;
        player.DoorAnim = bus.AddComponent<Animator>();
        player.DoorOpen = new RuntimeAnimatorController { name = "DoorOpen" };
        player.DoorClose = new RuntimeAnimatorController { name = "DoorClose" };
        // This assignment runs while printing is off, so the tests' counts of "School_Bus animator
        // plays DoorOpen" hold only the plays made during the game.
        player.DoorAnim.runtimeAnimatorController = player.DoorOpen;
        player.DoorAnim.enabled = false;
        // Three stops lie 100 units apart along z, and only the first is shown at the start.
        player.StopPointOne = Make("StopPointOne", true, null, 0, 100);
        player.StopPointTwo = Make("StopPointTwo", false, null, 0, 200);
        player.StopPointThree = Make("StopPointThree", false, null, 0, 300);
        player.AdvicePanel = Make("AdvicePanel", false);
        player.Arrow = Make("Arrow");
        player.Destination = new[] { Make("Destination", true, null, 50, 400).transform };

        var game = Add<GameManager>("GameManager");
        game.School_Bus = bus;
        // The PlayerPrefs key Bus picks the body the tests expect shown: with Bus set to 1,
        // body[1].
        game.body = new[] { Make("Bus1", false), Make("Bus2", false) };
        game.Levels = new GameObject[11];
        game.Bus_Stand_Place = new GameObject[11];
        for (int n = 0; n < 11; n++)
        {
            game.Levels[n] = Make("Level" + (n + 1), false);
            // Stand n sits at (10n, 0, -10n), turned 30n degrees about y. For level 3 that is (30,
            // 0, -30) at 90 degrees, where the gameplay test expects the bus to be put.
            game.Bus_Stand_Place[n] = Make("Stand" + (n + 1), true, null, 10 * n, -10 * n);
            game.Bus_Stand_Place[n].transform.rotation = Quaternion.Euler(0, 30 * n, 0);
        }
        game.TimeText = Add<Text>("TimeText");
        game.FailPanel = Make("FailPanel", false);
        game.CompeletePanel = Make("CompeletePanel", false);
        game.PausePanel = Make("PausePanel", false);
        game.controllPanel = Make("controllPanel", false);
        game.ObjectPanel = Make("ObjectPanel");
        game.HideSteering = Make("HideSteering");
        game.HideLeftRight = Make("HideLeftRight");
        game.HideTill = Make("HideTill");
        game.mm = Add<AudioSource>("mm");
        game.TapButtonSound = Add<AudioSource>("TapButtonSound");
        game.LevelComplete = Add<AudioSource>("LevelComplete");
        game.leveFail = Add<AudioSource>("leveFail");

        var people = Add<CharatorManager>("CharatorManager");
        // Boy1, Boy2 and Girl stand 5 units across and 5 short of stops one to three, and only
        // Boy1 is shown at the start.
        people.CharactorObject = new[] { Make("Boy1", true, null, 5, 95), Make("Boy2", false, null, 5, 195), Make("Girl", false, null, 5, 295) };
        // agent and animimation line up with CharactorObject by index, and the tests rely on this
        // when they pair agent[n] with CharactorObject[n].
        people.agent = people.CharactorObject.Select(c => c.AddComponent<NavMeshAgent>()).ToArray();
        people.animimation = people.CharactorObject.Select(c => c.AddComponent<Animation>()).ToArray();
        foreach (var child in people.CharactorObject) child.AddComponent<CharactorScript>();
        // The door is parented to the bus, and the boarding tests expect each agent's destination
        // to be this position.
        people.ColliderOf_Door = Make("BusDoor", true, bus, 2, 0).transform;
        people.Boy1Destination = Make("Boy1Destination", true, null, 60, 410).transform;
        people.Boy2Destination = Make("Boy2Destination", true, null, 70, 410).transform;
        people.GirlDestination = Make("GirlDestination", true, null, 80, 410).transform;
        people.CameraStopPointOne = Make("CameraStopPointOne", false);
        people.CameraStopPointTwo = Make("CameraStopPointTwo", false);
        people.CameraStopPointThree = Make("CameraStopPointThree", false);
        people.CameraStopPointFour = Make("CameraStopPointFour", false);
        people.CameraStopFifth = Make("CameraStopFifth", false);
        people.Point1 = Make("Point1");
        people.Point2 = Make("Point2", false);
        people.Point3 = Make("Point3", false);
        people.Point4 = Make("Point4", false);

        // The camera starts at (0, 10, -20), and the camera test expects it turned toward the bus
        // once the bus is at its stand.
        var camera = Add<CameraTarget>("Camera");
        camera.m_TargetOffset = bus.transform;
        camera.transform.position = new Vector3(0, 10, -20);
    }
}
