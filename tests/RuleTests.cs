/*
 * Checks game rules by setting PlayerPrefs or the ad unit, starting a level, scripting taps,
 * trigger entries and waits, then asserting on saved prefs, the UI, log counts, and character and
 * bus state. The constructor runs before every test, because xUnit builds a fresh instance for
 * each one.
 */
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    public RuleTests() => Host.Start();

    [Fact]
    public void Completing_unlocks_nothing_below_the_last_unlocked_level_or_past_ten()
    {
        // Both cases expect the count to stay unchanged: replaying level 0 when 2 levels are
        // unlocked, and finishing level 10 when 10 are unlocked.
        foreach (var (unlocked, level) in new[] { (2, 0), (10, 10) })
        {
            PlayerPrefs.SetInt("Number_Of_Level", unlocked);
            Play(level);
            Do("tap GameManager LevelComplete_Method");
            Assert.Equal(unlocked, PlayerPrefs.GetInt("Number_Of_Level"));
        }
    }

    [Fact]
    public void Reaching_the_last_drop_off_stops_the_countdown_from_failing()
    {
        PlayerPrefs.SetInt("TimerValue", 2);
        Play(10);
        Assert.Equal(2, PlayerPrefs.GetInt("TimerValue"));
        // A 2-second timer would run out within 4 seconds, so a shown "1" and no fail panel mean
        // one tick passed and then the countdown stopped.
        Do("tap GameManager resumeMethod", "enter School_Bus DestinationPointOne", "wait 4");
        Assert.False(GameManager.instance.FailPanel.activeSelf);
        Assert.Equal("1", GameManager.instance.TimeText.text);
    }

    [Fact]
    public void A_failed_rewarded_load_is_logged_and_polling_goes_on_until_one_loads()
    {
        // An empty unit makes each load fail: one failure from the tap, one more within a second
        // of polling, then two more in 0.4 seconds.
        AdsManager.instance.RewardedVedios = "";
        Do("tap AdsManager ShowRewardedVedio");
        Assert.Equal(1, Saw("fail to load rewarded vedio "));
        Do("tap AdsManager RewardedVedioBecomeLoaded", "wait 1");
        Assert.Equal(2, Saw("fail to load rewarded vedio "));
        Do("wait 0.4");
        Assert.Equal(4, Saw("fail to load rewarded vedio "));
        // Once a unit is set, the failure count stays at 4 and the loaded log reaches 2.
        AdsManager.instance.RewardedVedios = "rewarded-video-unit";
        Do("wait 1");
        Assert.Equal(4, Saw("fail to load rewarded vedio "));
        Assert.Equal(2, Saw("rewarded video loaded"));
    }

    [Fact]
    public void Door_boarding_and_drop_off_follow_their_timeline()
    {
        Play(0);
        var people = CharatorManager.instance;
        var door = ScriptOnPlayer.instance.DoorAnim;
        Do("enter School_Bus BusStop", "wait 0.9");
        Assert.Equal(default, people.agent[0].destination);
        // The boy should hide between 0.04 and 0.1 seconds after reaching the door.
        Do("wait 0.2", "enter Boy1 BusDoor", "wait 0.04");
        Assert.True(people.CharactorObject[0].activeSelf);
        Do("wait 0.06");
        Assert.False(people.CharactorObject[0].activeSelf);
        Do("wait 6.6");
        Assert.Equal("DoorOpen", door.runtimeAnimatorController.name);
        Do("wait 0.2");
        Assert.Equal("DoorClose", door.runtimeAnimatorController.name);
        // Each step checks just before and just after its deadline: the character reappears about
        // 3 seconds after drop-off, is sent to the girl's destination 2 seconds later, and is
        // unparented 2 seconds after that. The bus stays kinematic for about 2 more seconds.
        Do("enter School_Bus DestinationPointSecond", "wait 2.9");
        Assert.False(people.CharactorObject[0].activeSelf);
        Do("wait 0.2");
        Assert.True(people.CharactorObject[0].activeSelf);
        Do("wait 1.8");
        Assert.NotEqual(people.GirlDestination.position, people.agent[0].destination);
        Do("wait 0.2");
        Assert.Equal(people.GirlDestination.position, people.agent[0].destination);
        Do("wait 1.8");
        Assert.NotNull(people.CharactorObject[0].transform.parent);
        Do("wait 0.2");
        Assert.Null(people.CharactorObject[0].transform.parent);
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        Do("wait 2");
        Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
    }
}
