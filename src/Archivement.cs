using UnityEngine;
using VoxelBusters.NativePlugins;
public static class Archivement
{
    /// <summary>
    /// Only logs the loaded achievements and descriptions; a null array means the request failed,
    /// and the error is logged.
    /// </summary>
    public static void Start()
    {
        NPBinding.GameServices.LoadAchievements((Achievement[] _achievements, string _error) => {
            // Request has failed
            if (_achievements == null)
            {
                Debug.Log("Couldn't load achievement list with error = " + _error);
                return;
            }

            // Request completed successfully 
            int _achievementsCount  = _achievements.Length;
            Debug.Log(string.Format("Successfully loaded achievement list. Count={0}.", _achievementsCount));
            for (int _iter = 0; _iter < _achievementsCount; _iter++)
            {
                Debug.Log(string.Format("[Index {0}]: {1}", _iter, _achievements[_iter]));
            }
        });
        //Load Achievement Description
        NPBinding.GameServices.LoadAchievementDescriptions((AchievementDescription[] _descriptions, string _error) => {
            // Request has failed
            if (_descriptions == null)
            {
                Debug.Log("Couldn't load achievement description list with error = " + _error);
                return;
            }

            // Request completed successfully 
            int _descriptionCount = _descriptions.Length;
            Debug.Log(string.Format("Successfully loaded achievement description list. Count={0}.", _descriptionCount));
            for (int _iter = 0; _iter < _descriptionCount; _iter++)
            {
                Debug.Log(string.Format("[Index {0}]: {1}", _iter, _descriptions[_iter]));
            }
        });

    }
    /// <summary>
    /// Always reports 100%, so one call fully unlocks the achievement with the given global ID.
    /// </summary>
    public static void ReportProgress(string ID)
    {
        /*
         * -Progress is a value between 0.0 and 100.0 
         * -The percentage that the user has fulfilled a particular progress condition for an achievement 
         * -For eg., 20.0 means that the user has completed 20% of the achievment progress  
         */

        double _progress = 100.0;
        NPBinding.GameServices.ReportProgressWithGlobalID(ID, _progress, (bool _status, string _error) => {
            if (_status)
            {
                Debug.Log("Success");
            }
            else
            {
                Debug.Log("Fail");
            }
        });
    }
}
