/*
 * Plays two logo fades and then routes the player to the last played scene, to a language chooser,
 * or to build index 2. Start begins the first fade on every path and starts game-service sign-in
 * when the user is not yet authenticated; the sign-in result is only logged and does not hold up
 * the fades. Start also stores a screen-ratio label that LevelSelectorNew reads to set its
 * camera's field of view, and reads the two PlayerPrefs values LoadScene routes on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;

public class SplashScreen : MonoBehaviour
{
	public GameObject ZalroToGames;
    public GameObject DORSALIO;
    int Lastplaylevel;
    int Language;

    public GameObject LanguageGroup;
    public GameObject Language1;
    public GameObject Language2;
    public GameObject Language3;
    public GameObject Language4;
    public GameObject Language5;
    public GameObject Language6;

    public CloundSave CS;
    private bool _isAvailable;
    private bool _isAuthenticated;
    void Start()
    {
        _isAvailable = NPBinding.GameServices.IsAvailable();
        _isAuthenticated = NPBinding.GameServices.LocalUser.IsAuthenticated;
        if (_isAvailable)//game services feature is available on device
        {
            if (_isAuthenticated)//user is already logged in
            {
                // Both logo paths end in DORSALIOLogoFinish, which moves on regardless of sign-in
                // result.
                LeanTween.alpha(DORSALIO, 0.0f, 1.0f).setDelay(1.0f).setOnComplete(DORSALIOLogoFinish);
            }
            else
            {
                // Only this path checks for a missing logo; the sign-in request below starts while
                // the fade runs.
                if(DORSALIO != null)
                {
                    LeanTween.alpha(DORSALIO, 0.0f, 1.0f).setDelay(1.0f).setOnComplete(DORSALIOLogoFinish);
                }
                NPBinding.GameServices.LocalUser.Authenticate(delegate (bool _success, string _error) {
                    if (_success)
                    {
                        Debug.Log("Sign-In Successfully");
                        Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser.ToString());
                    }
                    else
                    {
                        Debug.Log("Sign-In Failed with error " + _error);
                        Debug.Log("AfterFail");
                    }
                });
            }
        }
        else//not able to get acces to game console profile on device
        {
            LeanTween.alpha(DORSALIO, 0.0f, 1.0f).setDelay(1.0f).setOnComplete(DORSALIOLogoFinish);
        }
        //player ratio
        if (Camera.main.aspect >= 2.1)
        {
            // Aspect is width over height: 1920x1080 gives 1.78 and 16:9, 2436x1125 gives 2.17 and
            // IphoneX, 1024x768 gives 1.33 and 4:3; below 1.3 the stored label is left as it was.
            PlayerPrefs.SetString("ScreenSize", "IphoneX");
        }
        else if (Camera.main.aspect >= 1.7)
        {
            PlayerPrefs.SetString("ScreenSize", "16:9");
        }
        else if(Camera.main.aspect >= 1.3)
        {
            PlayerPrefs.SetString("ScreenSize", "4:3");
        }
        Lastplaylevel = PlayerPrefs.GetInt("Lastplaylevel");
        Language = PlayerPrefs.GetInt("Languague");
    }
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    /// <summary>
    /// Both tweens start now: the second logo fades in over the first second and out from 2 to 3 s,
    /// and only then does LoadScene run.
    /// </summary>
    void DORSALIOLogoFinish()
    {
        LeanTween.alpha(ZalroToGames, 1.0f, 1.0f);
        LeanTween.alpha(ZalroToGames, 0.0f, 1.0f).setDelay(2.0f).setOnComplete(LoadScene);
    }
    /// <summary>
    /// A non-zero Lastplaylevel, such as the 1 LevelSelectorNew stores, opens that build index
    /// directly. With no language yet, the six options fade in over 2 s and no scene loads here.
    /// </summary>
    void LoadScene()
    {
        if(Lastplaylevel != 0)
        {
            SceneManager.LoadScene(Lastplaylevel);
        }
        else if(Language == 0)
        {
            LanguageGroup.SetActive(true);
            LeanTween.alpha(Language1, 1.0f, 2.0f);
            LeanTween.alpha(Language2, 1.0f, 2.0f);
            LeanTween.alpha(Language3, 1.0f, 2.0f);
            LeanTween.alpha(Language4, 1.0f, 2.0f);
            LeanTween.alpha(Language5, 1.0f, 2.0f);
            LeanTween.alpha(Language6, 1.0f, 2.0f);
        }
        else
        {
            // A language is chosen but no chapter was reached: start the tutorial, as the
            // language buttons do.
            SceneManager.LoadScene(2);
        }
    }
    /// <summary>
    /// Clears only local progress, not the cloud copy, and restarts at build index 0.
    /// </summary>
    void ResetGame()
    {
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

        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// With both values at 7, LevelSelectorNew plays no unlock turn and, from DeactiveUselessbook,
    /// turns straight back to page 6.
    /// </summary>
    void UnlockAllLevel()
    {
        //for testing unlock all level
        PlayerPrefs.SetInt("OldUnlockedLevel", 7);
        PlayerPrefs.SetInt("UnlockedLevel", 7);
        SceneManager.LoadScene(0);
    }
    void OnGUI()
    {
    }
}
