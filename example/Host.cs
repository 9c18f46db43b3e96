using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: what the saved scenes would hold, and the player's taps, the physics' triggers
/// and the passing of time, as commands.
/// </summary>
public static class Host
{
    /// <summary>Registers the scenes on a fresh engine, then opens Splash.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Do("load Splash");
    }

    /// <summary>Carries out one command: load SCENE, tap OBJECT METHOD [NUMBER], enter OBJECT TAG, wait SECONDS.</summary>
    public static void Do(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        if (word[0] == "load" && word.Length == 2)
        {
            SceneManager.LoadScene(word[1]);
            Engine.Frame();
            Engine.Frame();
        }
        else if (word[0] == "tap" && word.Length == 3)
            Act(word[1], o => o.SendMessage(word[2]));
        else if (word[0] == "tap" && word.Length == 4 && int.TryParse(word[3], out int number))
            Act(word[1], o => o.SendMessage(word[2], number));
        else if (word[0] == "enter" && word.Length == 3)
            Act(word[1], o => Engine.Trigger(o, word[2]));
        else if (word[0] == "wait" && word.Length == 2
            && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
            Engine.Run(seconds);
        else
            Engine.Print($"can't read \"{line}\": try load SCENE, tap OBJECT METHOD [NUMBER], enter OBJECT TAG or wait SECONDS");
    }

    static void Act(string name, Action<GameObject> act)
    {
        GameObject target = GameObject.Find(name);
        if (!target)
        {
            Engine.Print($"no object {name} is shown here");
            return;
        }
        Engine.Frame(() => act(target));
        // A scene opened at the end of that frame shows its scripts' Start in the next one.
        Engine.Frame();
    }
}
