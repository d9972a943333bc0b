using UnityEngine;

/// <summary>
/// Wraps PlayerPrefs in static getters and setters, one pair per stored setting under the string
/// keys below. Nothing here needs an instance. Missing int and float keys read as 0 and missing
/// strings as "" under PlayerPrefs defaults, and several getters rely on that: first-run setup,
/// difficulty, player name and player ID each write a default when they find the empty value.
/// InitializePreferences is meant to run before the sound and music getters, which would otherwise
/// return 0.
/// </summary>
public class PlayerPrefsManager : MonoBehaviour
{
    #region KEYS

    const string BEST_SCORE_KEY = "best_score";
    const string DISABLE_ADS_KEY = "disable_ads";
    const string SOUND_KEY = "sound";
    const string MUSIC_KEY = "music";
    const string EXTRA_LIVES_KEY = "extra_lives";
    const string USER_ID_HASH_KEY = "user_id_hash";
    const string USER_NAME_KEY = "user_name";
    const string HELP_DONE_KEY = "help_done";
    const string DIFFICILTY_KEY = "difficulty";
    const string INITIALIZED_KEY = "initialized";

    #endregion

    #region INITIALIZE PREFERENCES

    public static void InitializePreferences()
    {
        // The flag is 0 until first set, so this block runs once per device. It sets full sound
        // volume and music at 0.3.
        if (PlayerPrefs.GetInt(INITIALIZED_KEY) != 1) //application opening first time
        {
            //Sets the default values
            PlayerPrefs.SetFloat(SOUND_KEY, 1.0f);
            PlayerPrefs.SetFloat(MUSIC_KEY, 0.3f);
            PlayerPrefs.SetInt(INITIALIZED_KEY, 1); //prevent from loading this values again
        }
    }

    #endregion

    #region DIFFICULTY SETTINGS

    public static int GetDifficulty()
    {
        // A missing or non-positive stored difficulty is replaced with 1 and saved, so this getter
        // never returns less than 1. SetDifficulty itself stores any value unchecked.
        if (PlayerPrefs.GetInt(DIFFICILTY_KEY) <= 0)
        {
            PlayerPrefs.SetInt(DIFFICILTY_KEY, 1);
        }

        return PlayerPrefs.GetInt(DIFFICILTY_KEY);
        
    }

    public static void SetDifficulty(int _diff)
    {
        PlayerPrefs.SetInt(DIFFICILTY_KEY, _diff);
    }



    #endregion

    #region HELP SETTINGS

    /// <summary>
    /// Returns 0 until SetHelpDone has been called, and 1 afterwards.
    /// </summary>
    public static int GetHelpDone()
    {
        return PlayerPrefs.GetInt(HELP_DONE_KEY);
    }

    public static void SetHelpDone()
    {
        PlayerPrefs.SetInt(HELP_DONE_KEY, 1);
    }

    #endregion

    #region PLAYER NAME

    public static void SetPlayerName(string name)
    {
        PlayerPrefs.SetString(USER_NAME_KEY, name);
    }

    public static string GetPlayerName()
    {
        // An empty or missing name is replaced by "Player" and saved. This also covers a name that
        // SetPlayerName stored as an empty string.
        if (PlayerPrefs.GetString(USER_NAME_KEY) == "")
        {
            PlayerPrefs.SetString(USER_NAME_KEY, "Player");
        }
        return PlayerPrefs.GetString(USER_NAME_KEY);
    }

    public static string GetPlayerID()
    {
        // The ID is built on the first call only, then saved and returned unchanged on every later
        // call.
        if (PlayerPrefs.GetString(USER_ID_HASH_KEY) == "")
        {
            string hash = "";
            string availableHash = "abcdefghijklmnopqrstuvwxyz0123456789ABCDEFGHIHKLMNOPRSTUVWXYZ";
            int lenght = 10;


            // Random.Range with int arguments excludes the upper bound, so each pick is a valid
            // index into availableHash.
            for(int a = 0; a < lenght; a++)
            {
                hash += availableHash[Random.Range(0, availableHash.Length)];
            }

            // Appends the current DateTime ticks as decimal digits after the 10 random characters,
            // giving a string of 10 characters plus the tick count.
            hash = hash + System.DateTime.Now.Ticks;
            PlayerPrefs.SetString(USER_ID_HASH_KEY, hash);
            return hash;
        }
        else
        {
            return PlayerPrefs.GetString(USER_ID_HASH_KEY);
        }
        
    }

    #endregion

    #region ADS

    public static void RestoreAds()
    {
        PlayerPrefs.SetInt(DISABLE_ADS_KEY, 0);
    }

    public static void DisableAds()
    {
        PlayerPrefs.SetInt(DISABLE_ADS_KEY, 1);
    }

    /// <summary>
    /// Returns 1 after DisableAds and 0 after RestoreAds or when never set.
    /// </summary>
    public static int GetDisabledAds()
    {
        return PlayerPrefs.GetInt(DISABLE_ADS_KEY);
    }

    #endregion

    #region BEST SCORE

    public static void SetBestScore(int score)
    {
        // Only raises the stored value: with a best of 50, a score of 40 leaves it at 50, while a
        // score of 60 stores 60.
        if(GetBestScore() < score)
            PlayerPrefs.SetInt(BEST_SCORE_KEY, score);
    }

    public static int GetBestScore()
    {
        return PlayerPrefs.GetInt(BEST_SCORE_KEY);
    }

    #endregion

    #region MUSIC

    public static void SetMusicState(float state)
    {
        PlayerPrefs.SetFloat(MUSIC_KEY, state);
    }

    public static float GetMusicState()
    {
        // Returns 0 if InitializePreferences has not yet stored the 0.3 default. The sound getter
        // below works the same way with its 1.0 default.
        return PlayerPrefs.GetFloat(MUSIC_KEY);
    }

    #endregion

    #region SOUND

    public static void SetSoundState(float state)
    {
        PlayerPrefs.SetFloat(SOUND_KEY, state);
    }

    public static float GetSoundState()
    {
        return PlayerPrefs.GetFloat(SOUND_KEY);
    }

    #endregion

    #region EXTRA LIVES

    public static void SetExtraLives(int lives)
    {
        PlayerPrefs.SetInt(EXTRA_LIVES_KEY, lives);
    }

    public static int GetExtraLives()
    {
        return PlayerPrefs.GetInt(EXTRA_LIVES_KEY);
    }

    #endregion

}
