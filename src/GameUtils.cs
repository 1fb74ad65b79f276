/*
 * Static PlayerPrefs helpers for level progress, best time per level, the chosen level, coin and
 * star totals and first-run and login flags, plus a Resources prefab loader. Unset PlayerPrefs
 * keys read as zero, and the checks below rely on that.
 */
using UnityEngine;

public class GameUtils : MonoBehaviour
{
    public static string STORM_KEY = "storm_key_level";
    public static string STORM_KEY_MAX = "storm_key_level_max";
    public static string STORM_KEY_TIMER = "storm_key_level_timer";
    public static string STORM_KEY_CURRENT_LEVEL = "storm_key_current_level";
    public static string STORM_KEY_COIN = "storm_key_coin";
    public static string STORM_KEY_STAR = "storm_key_star";

    /// <summary>
    /// Unlocks level 1 only when no level is stored yet, since GetLevel returns 0 on a fresh
    /// install.
    /// </summary>
    public static void PassBeginLevel()
    {
        if (GetLevel() > 0)
            return;

        PassLevel(1);
    }

    public static void PassLevel(int level)
    {
        // Progress only moves forward: with a stored max of 4, passing level 3 changes nothing and
        // passing level 5 sets both keys to 5.
        if (level <= PlayerPrefs.GetInt(STORM_KEY_MAX))
            return;

        PlayerPrefs.SetInt(STORM_KEY, level);
        PlayerPrefs.SetInt(STORM_KEY_MAX, level);
        PlayerPrefs.Save();
    }

    public static void SaveTimer(float totalTimer, int level)
    {
        // The level is appended to the key, e.g. level 3 uses "storm_key_level_timer3". Zero means
        // no record, so the first time is saved and later only a lower time replaces it: stored 42
        // and new 40 saves 40, while new 45 keeps 42.
        if (PlayerPrefs.GetFloat(STORM_KEY_TIMER + level) == 0f || PlayerPrefs.GetFloat(STORM_KEY_TIMER + level) > totalTimer)
        {
            PlayerPrefs.SetFloat(STORM_KEY_TIMER + level, totalTimer);
        }

        PlayerPrefs.Save();
    }

    public static float GetTimer(int level)
    {
        return PlayerPrefs.GetFloat(STORM_KEY_TIMER + level);
    }

    public static int GetLevel()
    {
        return PlayerPrefs.GetInt(STORM_KEY);
    }

    public static void SetCurrentLevel(int currentLevel)
    {
        PlayerPrefs.SetInt(STORM_KEY_CURRENT_LEVEL, currentLevel);
        PlayerPrefs.Save();
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt(STORM_KEY_CURRENT_LEVEL);
    }

    public static void SetCoin(int totalCoin)
    {
        // Adds to the stored total rather than replacing it.
        int coin = PlayerPrefs.GetInt(STORM_KEY_COIN);
        coin += totalCoin;
        PlayerPrefs.SetInt(STORM_KEY_COIN, coin);
        PlayerPrefs.Save();
    }

    public static void SetStar(int totalStar)
    {
        int star = PlayerPrefs.GetInt(STORM_KEY_STAR);
        star += totalStar;
        PlayerPrefs.SetInt(STORM_KEY_STAR, star);
        PlayerPrefs.Save();
    }

    public static GameObject LoadPrefab(string path, bool setActive, bool dontDetroyOnLoad)
    {
        GameObject resGO = Instantiate<GameObject>((GameObject)Resources.Load(path));

        // The object is named after the last path segment, so "a/b/Coin" gives "Coin".
        string[] splitPath = path.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
        resGO.name = splitPath[splitPath.Length - 1];

        if (dontDetroyOnLoad)
            DontDestroyOnLoad(resGO);

        resGO.SetActive(setActive);

        return resGO;
    }

    public static bool IsFirstRun()
    {
        return PlayerPrefs.GetInt("first_run") == 0;
    }

    public static void SetFirstRun()
    {
        PlayerPrefs.SetInt("first_run", 1);
    }

    public static void SetLoginSuccess()
    {
        PlayerPrefs.SetInt("fb_login", 1);
    }

    public static bool GetFBLogin()
    {
        return PlayerPrefs.GetInt("fb_login") == 1;
    }
}
