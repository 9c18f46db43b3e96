/*
 * Drives the game through the host's commands in xUnit tests. The tests check what a player would
 * see through the printed lines in Engine.Lines, the scenes' public fields, the scripts' static
 * instance fields and PlayerPrefs. xUnit builds a new instance for each test, and the constructor
 * restarts the engine and opens Splash, so every test begins with empty PlayerPrefs on the splash
 * screen. Engine's state is static, which is why the assembly turns off parallel test runs. Tests
 * that need a level go through Play, and their waits are timed so that each check falls just after
 * the moment the scripts are expected to act.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/jobs.md, each from a fresh engine through example/'s scenes.</summary>
public class JobTests
{
    public JobTests() => Host.Start();

    internal static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    /// <summary>
    /// Counts exact, whole-line matches among everything printed since the last Reset. Lines from a
    /// scene's build are never recorded, so a count covers only what happened in play.
    /// </summary>
    internal static int Saw(string line) => Engine.Lines.Count(l => l == line);

    /// <summary>
    /// Five seconds covers the four-second splash. Then LevelSelection opens and the tap picks a
    /// level by its zero-based index, so Play(3) means Levels[3], named Level4.
    /// </summary>
    internal static void Play(int level) => Do("wait 5", "load LevelSelection", $"tap levelSelection Level_btn {level}");

    /// <summary>
    /// Valid only once GamePlay has opened and its GameManager has set instance.
    /// </summary>
    internal static GameObject Bus => GameManager.instance.School_Bus;

    [Fact]
    public void Splash_switches_sound_on_and_opens_the_menu_after_four_seconds()
    {
        // Checked before any wait, because the load in Host.Start already ran two frames, enough
        // for the splash scripts to save the sound setting.
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        // 3.9 s is 195 frames of 0.02 s and 0.2 s is 10 more, so after the load's two frames the
        // menu must open between about 3.9 and 4.1 seconds.
        Do("wait 3.9");
        Assert.Equal(0, Saw("scene Mainmenu opened"));
        Do("wait 0.2");
        Assert.Equal(1, Saw("scene Mainmenu opened"));
    }

    [Fact]
    public void Main_menu_sets_music_shows_banners_and_hides_the_name_screen_after_15_s()
    {
        Do("wait 5");
        // sound is still 1 from the splash, so the music is expected at full volume, with three
        // banners each shown once.
        Assert.Equal(1, Mainmenu.instance.mainSound.volume);
        foreach (string banner in new[] { "TopRight", "TopLeft", "BottomLeft" }) Assert.Equal(1, Saw($"banner {banner} shown"));
        Assert.True(Mainmenu.instance.NameSreen.activeSelf);
        Do("wait 15");
        Assert.False(Mainmenu.instance.NameSreen.activeSelf);
    }

    [Fact]
    public void Sound_off_is_saved_and_carries_into_level_selection_and_gameplay()
    {
        // soundno should save 0 under sound and mute the menu music. The following loads check
        // that the muted volume carries into LevelSelection and GamePlay, and soundyes turns it
        // back to 1.
        Do("wait 5", "tap Mainmenu soundno");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0, Mainmenu.instance.mainSound.volume);
        Do("load LevelSelection");
        Assert.Equal(0, levelSelection.instance.mm.volume);
        Do("tap levelSelection Level_btn 0");
        Assert.Equal(0, GameManager.instance.mm.volume);
        Do("load Mainmenu", "tap Mainmenu soundyes");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, Mainmenu.instance.mainSound.volume);
    }

    [Fact]
    public void Settings_panel_opens_and_closes_with_the_tap_sound()
    {
        Do("wait 5", "tap Mainmenu SettingPanelMethod");
        Assert.True(Mainmenu.instance.SettingPanel.activeSelf);
        Do("tap Mainmenu GoBack");
        Assert.False(Mainmenu.instance.SettingPanel.activeSelf);
        // Opening and going back are each expected to play the tap sound once.
        Assert.Equal(2, Saw("tapSound sounds"));
    }

    [Fact]
    public void Play_opens_bus_selection_and_asks_for_an_interstitial()
    {
        Do("wait 5", "tap Mainmenu load");
        Assert.Equal(1, Saw("scene Bus_Selection opened"));
        // The Play button opens Bus_Selection and requests one interstitial, which loads but is
        // not shown.
        Assert.Equal(1, Saw("interstitial loaded"));
    }

    [Fact]
    public void Rate_us_and_more_apps_open_the_store_page()
    {
        Do("wait 5", "tap Mainmenu rateus", "tap Mainmenu More_Apps");
        // Both buttons are expected to open a Google Play store page, and only the link prefix is
        // checked.
        Assert.Equal(2, Engine.Lines.Count(l => l.StartsWith("opens https://play.google.com/store/apps/details?id=")));
    }

    [Fact]
    public void Level_selection_unlocks_up_to_the_saved_level_and_back_opens_the_menu()
    {
        // A saved Number_Of_Level of 2 should unlock buttons 0 to 2 and leave button 3 locked.
        PlayerPrefs.SetInt("Number_Of_Level", 2);
        Do("wait 5", "load LevelSelection");
        var buttons = levelSelection.instance.TotalLevels1;
        Assert.Equal(new[] { true, true, true, false }, buttons.Take(4).Select(b => b.interactable));
        Assert.Equal(1, levelSelection.instance.mm.volume);
        // Hiding the bottom-left banner is expected to be the last line printed once the screen
        // has opened.
        Assert.Equal("banner BottomLeft hidden", Engine.Lines.Last());
        Do("tap levelSelection back");
        Assert.Equal(2, Saw("scene Mainmenu opened"));
    }

    [Fact]
    public void Choosing_a_level_saves_it_with_its_timer_and_opens_gameplay()
    {
        Play(3);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        // 130 is the timer value the test expects saved for level 3, with the loading panel shown
        // once and one interstitial loaded.
        Assert.Equal(130, PlayerPrefs.GetInt("TimerValue"));
        Assert.Equal(1, Saw("loading shown"));
        Assert.Equal(1, Saw("scene GamePlay opened"));
        Assert.Equal(1, Saw("interstitial loaded"));
    }

    [Fact]
    public void Gameplay_shows_the_bus_and_level_at_the_level_stand_with_its_timer()
    {
        PlayerPrefs.SetInt("Bus", 1);
        Play(3);
        var game = GameManager.instance;
        // Bus 1 picks body[1] and level 3 shows Levels[3]. The bus takes Stand4's place, (30, 0,
        // -30), and its 90 degree turn.
        Assert.True(game.body[1].activeSelf && game.Levels[3].activeSelf);
        Assert.False(game.body[0].activeSelf || game.Levels[0].activeSelf);
        Assert.Equal(game.Bus_Stand_Place[3].transform.position, Bus.transform.position);
        Assert.Equal(game.Bus_Stand_Place[3].transform.rotation, Bus.transform.rotation);
        Assert.Equal(1, game.mm.volume);
        Assert.Equal("banner BottomLeft hidden", Engine.Lines.Last());
        // The clock starts only with resumeMethod, and 0.9 s later the shown time is expected to
        // be one below the 130 of level 3.
        Do("tap GameManager resumeMethod", "wait 0.9");
        Assert.Equal("129", game.TimeText.text);
    }

    [Fact]
    public void Countdown_runs_after_resume_and_fails_the_level_once_at_minus_one()
    {
        PlayerPrefs.SetInt("TimerValue", 2);
        Play(10);
        Do("wait 1");
        // Before resumeMethod the timer text has never been set, so it is still null.
        Assert.Null(GameManager.instance.TimeText.text);
        Do("tap GameManager resumeMethod", "wait 1");
        Assert.Equal("0", GameManager.instance.TimeText.text);
        Assert.False(GameManager.instance.FailPanel.activeSelf);
        // With TimerValue preset to 2, the fail comes once the count passes below zero. The panel,
        // a held bus, muted music and one interstitial are expected together.
        Do("wait 2");
        Assert.True(GameManager.instance.FailPanel.activeSelf);
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, GameManager.instance.mm.volume);
        Assert.Equal(1, Saw("interstitial shown"));
        // Five more seconds are expected to bring the fail sound exactly once.
        Do("wait 5");
        Assert.Equal(1, Saw("leveFail sounds"));
    }

    [Fact]
    public void Pause_stops_time_and_the_countdown_and_resume_frees_them()
    {
        Play(0);
        // While timeScale is 0, every frame's deltaTime is 0, so neither time nor due invokes move
        // on and the count stays at 108 through three seconds of pause.
        Do("tap GameManager resumeMethod", "wait 1", "tap GameManager PauseMethod", "wait 3");
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameManager.instance.PausePanel.activeSelf);
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("108", GameManager.instance.TimeText.text);
        // Resuming should restore timeScale 1 and free the bus, and one more second takes the
        // count to 107.
        Do("tap GameManager resumeMethod", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.instance.PausePanel.activeSelf);
        Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("107", GameManager.instance.TimeText.text);
        // LevelPause_Method and ObjectPanel_Method are expected to show their panels together.
        Do("tap GameManager LevelPause_Method", "tap GameManager ObjectPanel_Method");
        Assert.True(GameManager.instance.PausePanel.activeSelf && GameManager.instance.ObjectPanel.activeSelf);
    }

    [Fact]
    public void Steering_modes_set_the_controller_flags_and_hints()
    {
        Play(0);
        var game = GameManager.instance;
        var controller = Bus.GetComponent<RCCCarControllerV2>();
        // Each mode sets the expected steering flags, and the hint objects follow them, with
        // HideLeftRight shown only when both flags are off.
        foreach (var (mode, wheel, tilt) in new[] { ("steeringwheel", true, false), ("Tilt", false, true), ("LeftRight", false, false) })
        {
            Do($"tap GameManager {mode}");
            Assert.Equal((wheel, tilt), (controller.steeringWheelControl, controller.useAccelerometerForSteer));
            Assert.Equal((wheel, tilt, !wheel && !tilt), (game.HideSteering.activeSelf, game.HideTill.activeSelf, game.HideLeftRight.activeSelf));
        }
    }

    [Fact]
    public void Gameplay_menus_open_the_scene_or_panel_they_name()
    {
        Play(0);
        Do("tap GameManager ControllPanelMethod");
        Assert.True(GameManager.instance.controllPanel.activeSelf);
        Do("tap GameManager GoIntoPausePanelMethod");
        Assert.True(GameManager.instance.PausePanel.activeSelf);
        Assert.False(GameManager.instance.controllPanel.activeSelf);
        // Each menu is reached from pause, and every one should open its scene and set timeScale
        // back to 1.
        foreach (var (method, scene) in new[] { ("restartMethod", "GamePlay"), ("ok", "GamePlay"), ("LevelSelectionMethod", "LevelSelection"), ("MainMenuMethod", "Mainmenu") })
        {
            int before = Saw($"scene {scene} opened");
            Do("tap GameManager PauseMethod", $"tap GameManager {method}");
            Assert.Equal(before + 1, Saw($"scene {scene} opened"));
            Assert.Equal(1, Time.timeScale);
            // From LevelSelection, level 0 is picked so that the next loop again taps a
            // GameManager in GamePlay.
            if (scene == "LevelSelection") Do("tap levelSelection Level_btn 0");
        }
    }

    [Fact]
    public void First_stop_boards_all_three_then_closes_the_door()
    {
        Play(0);
        var people = CharatorManager.instance;
        // Trigger calls OnTriggerEnter on every script of School_Bus with a new collider tagged
        // BusStop.
        Do("enter School_Bus BusStop");
        // The first stop should at once open the door animator, hold the bus, and show camera
        // point four and Point2.
        Assert.True(ScriptOnPlayer.instance.DoorAnim.enabled && Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(people.CameraStopPointFour.activeSelf && people.Point2.activeSelf);
        Do("wait 1");
        // Within a second all three agents should head for the door's position.
        Assert.All(people.agent, a => Assert.Equal(people.ColliderOf_Door.position, a.destination));
        // One BusDoor enter by Boy1 is expected to board all three: within 0.2 s each is hidden
        // and parented to the bus.
        Do("enter Boy1 BusDoor", "wait 0.2");
        Assert.All(people.CharactorObject, c => Assert.True(!c.activeSelf && c.transform.parent == Bus.transform));
        // Seven seconds later the stop camera is gone, the door closes and the bus is freed again.
        Do("wait 7");
        Assert.False(people.CameraStopPointFour.activeSelf);
        Assert.Equal("DoorClose", ScriptOnPlayer.instance.DoorAnim.runtimeAnimatorController.name);
        Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Numbered_stops_board_their_character_and_show_the_next_stop()
    {
        Play(0);
        var people = CharatorManager.instance;
        var player = ScriptOnPlayer.instance;
        foreach (var (stop, n) in new[] { ("BusStop1", 0), ("BusStop2", 1), ("BusStop3", 2) })
        {
            var camera = new[] { people.CameraStopPointOne, people.CameraStopPointTwo, people.CameraStopPointThree }[n];
            // Each numbered stop is expected to show its own camera point and the next Point.
            Do($"enter School_Bus {stop}");
            Assert.True(camera.activeSelf && new[] { people.Point2, people.Point3, people.Point4 }[n].activeSelf);
            // After 1.1 s the stop's character enters BusDoor. Six seconds later its camera is
            // gone and it is aboard, hidden, and at the first two stops the next stop and next
            // character are shown.
            Do("wait 1.1", $"enter {people.CharactorObject[n].name} BusDoor", "wait 6");
            Assert.False(camera.activeSelf);
            Assert.Equal(people.ColliderOf_Door.position, people.agent[n].destination);
            Assert.Equal(Bus.transform, people.CharactorObject[n].transform.parent);
            Assert.False(people.CharactorObject[n].activeSelf);
            if (n < 2) Assert.True(new[] { player.StopPointTwo, player.StopPointThree }[n].activeSelf && people.CharactorObject[n + 1].activeSelf);
            Do("wait 1");
            // One more second closes the door.
            Assert.Equal("DoorClose", player.DoorAnim.runtimeAnimatorController.name);
        }
        // Over the three stops, the test expects two DoorOpen plays in all.
        Assert.Equal(2, Saw("School_Bus animator plays DoorOpen"));
    }

    [Fact]
    public void Last_drop_off_lets_everyone_off_and_completes_the_level()
    {
        Play(0);
        var people = CharatorManager.instance;
        // Everyone boards at the first stop and the bus then reaches DestinationPoint; 3.1 s later
        // all three should be shown again.
        Do("enter School_Bus BusStop", "wait 1.1", "enter Boy1 BusDoor", "wait 8", "enter School_Bus DestinationPoint", "wait 3.1");
        Assert.All(people.CharactorObject, c => Assert.True(c.activeSelf));
        Do("wait 4");
        // Four seconds later each agent heads for its own destination, in the order Boy1, Boy2,
        // Girl, and no one is still parented to the bus.
        Assert.Equal(new[] { people.Boy1Destination.position, people.Boy2Destination.position, people.GirlDestination.position },
            people.agent.Select(a => a.destination));
        Assert.All(people.CharactorObject, c => Assert.Null(c.transform.parent));
        // 3.1 + 4 + 5.7 = 12.8 s, so the complete panel is expected between 12.8 and 13.0 seconds
        // after DestinationPoint.
        Do("wait 5.7");
        Assert.False(GameManager.instance.CompeletePanel.activeSelf);
        Do("wait 0.2");
        Assert.True(GameManager.instance.CompeletePanel.activeSelf);
    }

    [Fact]
    public void Single_drop_offs_let_one_character_off_each()
    {
        Play(0);
        var people = CharatorManager.instance;
        var player = ScriptOnPlayer.instance;
        Do("enter School_Bus BusStop", "wait 1.1", "enter Boy1 BusDoor", "wait 8");
        // Each tuple pairs a drop-off tag with the character index whose agent is expected to get
        // the listed destination, exactly as paired here.
        foreach (var (point, n, destination) in new[] { ("DestinationPointSecond", 0, people.GirlDestination), ("DestinationPointThird", 1, people.Boy2Destination), ("DestinationPointOne", 2, people.Boy1Destination) })
        {
            Do($"enter School_Bus {point}");
            // Before the last drop-off, each trigger is expected to show the next Point and the
            // next stop point.
            if (n < 2) Assert.True(new[] { people.Point3, people.Point4 }[n].activeSelf && new[] { player.StopPointTwo, player.StopPointThree }[n].activeSelf);
            // 7.1 s after the trigger the character is out, shown and unparented, and 2 s later
            // the door has closed.
            Do("wait 7.1");
            Assert.True(people.CharactorObject[n].activeSelf);
            Assert.Equal(destination.position, people.agent[n].destination);
            Assert.Null(people.CharactorObject[n].transform.parent);
            Do("wait 2");
            Assert.Equal("DoorClose", player.DoorAnim.runtimeAnimatorController.name);
        }
        Do("wait 4");
        // Four more seconds after the third drop-off complete the level, and each drop-off opened
        // the door once, three times in all.
        Assert.True(GameManager.instance.CompeletePanel.activeSelf);
        Assert.Equal(3, Saw("School_Bus animator plays DoorOpen"));
    }

    [Fact]
    public void Advice_shows_for_three_seconds_and_the_arrow_faces_the_destination()
    {
        Play(0);
        var player = ScriptOnPlayer.instance;
        // The advice shows for three seconds. The arrow, at the origin, should then face
        // Destination at (50, 0, 400), a yaw of about 7.1 degrees, since atan(50 / 400) is about
        // 7.125.
        Do("enter School_Bus StopBusDestination");
        Assert.True(player.AdvicePanel.activeSelf);
        Do("wait 3");
        Assert.False(player.AdvicePanel.activeSelf);
        Assert.Equal(Quaternion.LookRotation(player.Destination[0].position - player.Arrow.transform.position), player.Arrow.transform.rotation);
    }

    [Fact]
    public void Level_complete_unlocks_the_next_level_shown_in_level_selection()
    {
        Play(0);
        // Completing level 0 saves Number_Of_Level 1, mutes the music, plays the complete sound,
        // holds the bus and shows one interstitial.
        Do("tap GameManager LevelComplete_Method");
        Assert.Equal(1, PlayerPrefs.GetInt("Number_Of_Level"));
        Assert.True(GameManager.instance.CompeletePanel.activeSelf);
        Assert.Equal(0, GameManager.instance.mm.volume);
        Assert.Equal(1, Saw("LevelComplete sounds"));
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, Saw("interstitial shown"));
        // Back in level selection, button 1 is unlocked and button 2 stays locked.
        Do("tap GameManager LevelSelectionMethod");
        Assert.True(levelSelection.instance.TotalLevels1[1].interactable);
        Assert.False(levelSelection.instance.TotalLevels1[2].interactable);
    }

    [Fact]
    public void Interstitial_is_loaded_by_one_call_and_shown_by_the_next()
    {
        // Runs straight from Splash, which holds the AdsManager. The first call only loads, the
        // second shows and so clears the loaded ad, and the third loads again.
        Do("tap AdsManager ShowInterstitialAds");
        Assert.Equal((1, 0), (Saw("interstitial loaded"), Saw("interstitial shown")));
        Do("tap AdsManager ShowInterstitialAds");
        Assert.Equal((1, 1), (Saw("interstitial loaded"), Saw("interstitial shown")));
        Do("tap AdsManager ShowInterstitialAds");
        Assert.Equal((2, 1), (Saw("interstitial loaded"), Saw("interstitial shown")));
    }

    [Fact]
    public void Rewarded_video_opens_the_reward_panel_and_reloads_on_close()
    {
        // The reward, the close and one successful load are each expected once, as exact lines
        // with their spelling and spacing.
        Do("tap AdsManager ShowRewardedVedio");
        Assert.True(GameManagerScript.instance.RewardedPanel.activeSelf);
        Assert.Equal(1, Saw("you have been rewared with   :1   reward"));
        Assert.Equal(1, Saw("rewarded vedio has closed"));
        Assert.Equal(1, Saw("rewarded vedio ads loaded secessfull "));
        // After five seconds the panel is closed through GameManagerScript.
        Do("wait 5", "tap GameManagerScript ClosedRewardedVedioPanel");
        Assert.False(GameManagerScript.instance.RewardedPanel.activeSelf);
    }

    [Fact]
    public void Banners_show_and_hide_at_each_position()
    {
        // Method names spell Buttom where the printed positions say Bottom, so each tuple pairs
        // the two.
        foreach (var (method, position) in new[] { ("Top", "Top"), ("Buttom", "Bottom"), ("TopLeft", "TopLeft"), ("TopRight", "TopRight"), ("BottomLeft", "BottomLeft"), ("ButtomRight", "BottomRight") })
        {
            Do($"tap AdsManager Show{method}BannerAds", $"tap AdsManager Show{method}BannerAds", $"tap AdsManager Hide{method}BannerAds");
            // Showing twice and then hiding should end with the old banner destroyed, a new one
            // loaded and shown, and then hidden.
            Assert.Equal(new[] { $"banner {position} destroyed", $"banner {position} loaded", $"banner {position} shown", $"banner {position} hidden" }, Engine.Lines.TakeLast(4));
        }
    }

    [Fact]
    public void Camera_faces_the_bus_after_it_is_put_at_its_stand()
    {
        // With level 3 the bus stands at (30, 0, -30) and the camera at (0, 10, -20), and the
        // camera's turn is compared with LookRotation from the camera to the bus.
        Play(3);
        var camera = GameObject.Find("Camera").transform;
        Assert.Equal(Quaternion.LookRotation(Bus.transform.position - camera.position), camera.rotation);
    }
}
