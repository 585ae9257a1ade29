/*
 * Gives each test a fresh farm: the constructor clears PlayerPrefs, fixes the language to English,
 * starts the host and restarts scene 1, then the helpers read texts, sprites, scales and prefs
 * back by object path through Host.Find. Every test shares the static PlayerPrefs and host, which
 * is why the assembly runs its tests one at a time.
 */
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the farm (scene 1) on empty PlayerPrefs through the host, and plays it with the
/// example's typed commands.
/// </summary>
public abstract class Farm
{
    protected Farm()
    {
        PlayerPrefs.DeleteAll();
        Application.systemLanguage = SystemLanguage.English;
        Host.Start();
        // The restart loads the scene on the just-cleared prefs, and the short wait lets it run
        // before the test acts.
        Run("restart", "wait 0.2");
    }

    protected static string Run(params string[] lines)
    {
        string printed = "";
        // The lines run in order, and their printed outputs are joined into one string so a test
        // can search it for messages.
        foreach (var line in lines) printed += Host.Run(line);
        return printed;
    }

    protected static GameObject Find(string path) { return Host.Find(path); }
    protected static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    protected static Sprite Sprite(string path) { return Find(path).GetComponent<SpriteRenderer>().sprite; }
    protected static float Scale(string path) { return Find(path).transform.localScale.x; }
    /// <summary>
    /// A key that was never saved reads as 0 (Unity's GetInt default).
    /// </summary>
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    protected static string ImageName(string path) { return Find(path).GetComponent<Image>().sprite.name; }

    internal static void Save(params (string key, int value)[] prefs)
    {
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
    }
}
