/*
 * Mirrors eleven progress keys between local PlayerPrefs, which hold ints, and the native plugin's
 * cloud key-value store, which holds doubles. Save pushes local values up, LoadFromClound pulls
 * cloud values down and then reloads build index 0, and ResetData zeroes both stores. All three
 * name the same keys, so a key added to one must be added to the others or it will not round-trip.
 * CheckData looks only at the cloud language key. Start initialises cloud services and then has
 * game services load and log achievements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;

public class CloundSave : MonoBehaviour
{
    void Start()
    {
        NPBinding.CloudServices.Initialise();
        Archivement.Start();
    }
    /// <summary>
    /// Runs as a coroutine, so callers must use StartCoroutine; the reads themselves are plain
    /// GetDouble calls. Each double is cast to int, which truncates toward zero, so a cloud 3.0
    /// becomes 3. The two-second wait comes after every key is written, so the reloaded scene reads
    /// the restored values.
    /// </summary>
    public IEnumerator LoadFromClound()
    {
        double _OldUnlockedLevel = NPBinding.CloudServices.GetDouble("OldUnlockedLevel");
        PlayerPrefs.SetInt("OldUnlockedLevel", (int)_OldUnlockedLevel);

        double _UnlockedLevel = NPBinding.CloudServices.GetDouble("UnlockedLevel");
        PlayerPrefs.SetInt("UnlockedLevel", (int)_UnlockedLevel);

        double _Lastplaylevel = NPBinding.CloudServices.GetDouble("Lastplaylevel");
        PlayerPrefs.SetInt("Lastplaylevel", (int)_Lastplaylevel);

        double _Languague = NPBinding.CloudServices.GetDouble("Languague");
        PlayerPrefs.SetInt("Languague", (int)_Languague);

        double _Level1 = NPBinding.CloudServices.GetDouble("Level1");
        PlayerPrefs.SetInt("Level1", (int)_Level1);

        double _Level2 = NPBinding.CloudServices.GetDouble("Level2");
        PlayerPrefs.SetInt("Level2", (int)_Level2);

        double _Level3 = NPBinding.CloudServices.GetDouble("Level3");
        PlayerPrefs.SetInt("Level3", (int)_Level3);

        double _Level4 = NPBinding.CloudServices.GetDouble("Level4");
        PlayerPrefs.SetInt("Level4", (int)_Level4);

        double _Level5 = NPBinding.CloudServices.GetDouble("Level5");
        PlayerPrefs.SetInt("Level5", (int)_Level5);

        double _Level7 = NPBinding.CloudServices.GetDouble("Level7");
        PlayerPrefs.SetInt("Level7", (int)_Level7);

        double _Level8 = NPBinding.CloudServices.GetDouble("Level8");
        PlayerPrefs.SetInt("Level8", (int)_Level8);

        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Returns true for any non-zero cloud language value, such as 2.0, and false for 0, which is
    /// what ResetData writes.
    /// </summary>
    public bool CheckData()
    {
        double _Languague = NPBinding.CloudServices.GetDouble("Languague");
        if(_Languague != 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Writes 0 to every key in both stores, so CheckData then returns false and SplashScreen,
    /// reading Lastplaylevel and Languague as 0, shows the language chooser.
    /// </summary>
    public void ResetData()
    {
        NPBinding.CloudServices.SetDouble("OldUnlockedLevel", 0);
        NPBinding.CloudServices.SetDouble("UnlockedLevel",0);
        NPBinding.CloudServices.SetDouble("Lastplaylevel", 0);
        NPBinding.CloudServices.SetDouble("Languague", 0);

        NPBinding.CloudServices.SetDouble("Level1", 0);
        NPBinding.CloudServices.SetDouble("Level2", 0);
        NPBinding.CloudServices.SetDouble("Level3", 0);
        NPBinding.CloudServices.SetDouble("Level4", 0);
        NPBinding.CloudServices.SetDouble("Level5", 0);
        NPBinding.CloudServices.SetDouble("Level7", 0);
        NPBinding.CloudServices.SetDouble("Level8", 0);

        PlayerPrefs.SetInt("OldUnlockedLevel", 0);
        PlayerPrefs.SetInt("UnlockedLevel", 0);
        PlayerPrefs.SetInt("Lastplaylevel", 0);
        PlayerPrefs.SetInt("Languague", 0);

        PlayerPrefs.SetInt("Level1", 0);
        PlayerPrefs.SetInt("Level2", 0);
        PlayerPrefs.SetInt("Level3", 0);
        PlayerPrefs.SetInt("Level4", 0);
        PlayerPrefs.SetInt("Level5", 0);
        PlayerPrefs.SetInt("Level7", 0);
        PlayerPrefs.SetInt("Level8", 0);
    }
    /// <summary>
    /// Unity's PlayerPrefs.GetInt returns 0 for a key that was never set, so an absent local key
    /// overwrites its cloud value with 0. Ints convert to double without loss, so 7 is stored as
    /// 7.0.
    /// </summary>
    public void Save()
    {
        double _OldUnlockedLevel = PlayerPrefs.GetInt("OldUnlockedLevel");
        NPBinding.CloudServices.SetDouble("OldUnlockedLevel", _OldUnlockedLevel);

        double _UnlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
        NPBinding.CloudServices.SetDouble("UnlockedLevel", _UnlockedLevel);

        double _Lastplaylevel = PlayerPrefs.GetInt("Lastplaylevel");
        NPBinding.CloudServices.SetDouble("Lastplaylevel", _Lastplaylevel);

        double _Languague = PlayerPrefs.GetInt("Languague");
        NPBinding.CloudServices.SetDouble("Languague", _Languague);

        double _Level1 = PlayerPrefs.GetInt("Level1");
        NPBinding.CloudServices.SetDouble("Level1", _Level1);

        double _Level2 = PlayerPrefs.GetInt("Level2");
        NPBinding.CloudServices.SetDouble("Level2", _Level2);

        double _Level3 = PlayerPrefs.GetInt("Level3");
        NPBinding.CloudServices.SetDouble("Level3", _Level3);

        double _Level4 = PlayerPrefs.GetInt("Level4");
        NPBinding.CloudServices.SetDouble("Level4", _Level4);

        double _Level5 = PlayerPrefs.GetInt("Level5");
        NPBinding.CloudServices.SetDouble("Level5", _Level5);

        double _Level7 = PlayerPrefs.GetInt("Level7");
        NPBinding.CloudServices.SetDouble("Level7", _Level7);

        double _Level8 = PlayerPrefs.GetInt("Level8");
        NPBinding.CloudServices.SetDouble("Level8", _Level8);
    }
}
