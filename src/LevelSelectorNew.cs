/*
 * Runs a level-select scene where each chapter is a book object: the open one sits at x -5.25 and
 * the rest are parked at x -20 and hidden. Start reads unlock progress, lays out the books and
 * starts InitialFlipPage, which turns to any newly unlocked page before letting swipes in. Each
 * turn has three steps: NextPage or PrevPage fires a trigger and sets Fliping, an Enable method
 * places the incoming book, and a Done method parks the outgoing one and clears Fliping. B_Setting
 * and B_Credit pick the branch at each step; Book[8] is the setting page and Book[7] doubles as
 * the credits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectorNew : MonoBehaviour
{
    public GameObject Camera;
    public Animator CameraAnimation;

    public GameObject SpotLight;
    public GameObject SpotLight2;
    public GameObject ParticleSystem;
    public Light DirectionLight;

    public GameObject FadeFilter;

    /// <summary>
    /// While true, Update lowers DirectionLight's intensity by one unit per second of frame time;
    /// it is set once the intro ends or is skipped and is never cleared here.
    /// </summary>
    bool B_LightOff = false;

    /// <summary>
    /// Mouse positions in screen pixels; the press point is kept until release, when the difference
    /// gives the swipe direction.
    /// </summary>
    [Header("Phone Control")]
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    /// <summary>
    /// Indexed by page; at least nine entries are needed because Book[7] and Book[8] are addressed
    /// directly.
    /// </summary>
    public GameObject[] Book;
    int CurrentLevel;
    /// <summary>
    /// When OldUnlockedLevel lags UnlockedLevel, InitialFlipPage plays one forward turn and then
    /// copies UnlockedLevel into it and PlayerPrefs, so that turn is shown only once.
    /// </summary>
    int OldUnlockedLevel;
    int UnlockedLevel;
    /// <summary>
    /// Set when a turn starts and cleared by its Done coroutine; full turns check it so a second
    /// one cannot start mid-animation.
    /// </summary>
    bool Fliping = false;
    [Tooltip("Sound")]
    public LevelSelector_AM AM;
    public GameObject Facebook;
    /// <summary>
    /// NextPage sets B_Credit while B_Setting is still true, and only I_NextPageDone then clears
    /// B_Setting, so both are briefly set together.
    /// </summary>
    bool B_Setting = false;
    bool B_Credit = false;

    string ScreenSize;
    public CloundSave CS;
    /// <summary>
    /// Order matters: Setting lays out the books before InitialFlipPage turns them, and CS.Save
    /// runs after the level keys are zeroed and Lastplaylevel set, so the cloud gets those values
    /// too. Any other ratio, including IphoneX, keeps the camera's own field of view.
    /// </summary>
    void Start()
    {
        ScreenSize = PlayerPrefs.GetString("ScreenSize");
        if(ScreenSize == "16:9")
        {
            Camera.GetComponent<Camera>().fieldOfView = 10.5f;
        }
        else if(ScreenSize == "4:3")
        {
            Camera.GetComponent<Camera>().fieldOfView = 13.0f;
        }
        LeanTween.alpha(FadeFilter, 0.0f, 3.0f);

        // Reset on every visit; Lastplaylevel 1 makes SplashScreen.LoadScene open build index 1 on
        // the next launch.
        PlayerPrefs.SetInt("Level1", 0);
        PlayerPrefs.SetInt("Level2", 0);
        PlayerPrefs.SetInt("Level3", 0);
        PlayerPrefs.SetInt("Level4", 0);
        PlayerPrefs.SetInt("Level5", 0);
        PlayerPrefs.SetInt("Level7", 0);
        PlayerPrefs.SetInt("Level8", 0);


        PlayerPrefs.SetInt("Lastplaylevel", 1);
        OldUnlockedLevel = PlayerPrefs.GetInt("OldUnlockedLevel");
        UnlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
        CurrentLevel = OldUnlockedLevel;
        Setting();
        AM.PlayMusic();
        // Only the pair 0 and 1 plays the intro; any other pair snaps camera, spotlights and the
        // Facebook object to the positions StartPaneDown moves them to.
        if(OldUnlockedLevel == 0 && UnlockedLevel == 1)
        {
            StartCoroutine(StartPaneDown());
        }
        else
        {
            Facebook.SetActive(true);
            Facebook.transform.localPosition = new Vector3(-6.4f, 1.77f, -0.8f);
            ParticleSystem.SetActive(false);
            B_LightOff = true;
            CameraAnimation.enabled = false;
            Camera.transform.localPosition = new Vector3(-7.25f, 31, 1);
            SpotLight.transform.localPosition = new Vector3(-7.3f, SpotLight.transform.localPosition.y, SpotLight.transform.localPosition.z);
            SpotLight2.transform.localPosition = new Vector3(-7.6f, SpotLight2.transform.localPosition.y, SpotLight2.transform.localPosition.z);
        }
        //cloud save
        CS.Save();
       
        StartCoroutine(InitialFlipPage());
    }

    /// <summary>
    /// Parks every book but OldUnlockedLevel at x -20, each 0.001 lower than the one before, so
    /// index 3 sits at y 0.697; books below OldUnlockedLevel get ChangeColor.
    /// </summary>
    void Setting()
    {
        Book[OldUnlockedLevel].transform.localPosition = new Vector3(-5.25f, 0.7f, 1.0f);
        Book[OldUnlockedLevel].SetActive(true);
        for (int i = 0; i < Book.Length; i++)
        {
            if(i != OldUnlockedLevel)
            {
                Book[i].transform.localPosition = new Vector3(-20.0f, 0.7f - i * 0.001f, 1.0f);
                Book[i].GetComponent<Animator>().SetTrigger("Initial");
            }
        }
        for (int i = 0; i < OldUnlockedLevel; i++)
        {
            Book[i].GetComponent<LevelBook>().ChangeColor();
        }
        StartCoroutine(DeactiveUselessbook());
    }
    /// <summary>
    /// Parked books stay active for half a second after their Initial trigger before being hidden,
    /// as in the Done coroutines. At OldUnlockedLevel 7 it turns straight back to page 6, since
    /// PrevPage is not gated by FreezeControl.
    /// </summary>
    IEnumerator DeactiveUselessbook()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Book.Length; i++)
        {
            if (i != OldUnlockedLevel)
            {
                Book[i].SetActive(false);
            }

        }
        if(OldUnlockedLevel == 7)
        {
            PrevPage();
        }
    }

    /// <summary>
    /// Timed from its start: the book closes at 0, the camera pans down at 3.5 s and left at 7.5 s
    /// while the book opens and the spotlights slide, and the Facebook object appears at 9.5 s and
    /// moves into place from 10.5 to 11.5 s.
    /// </summary>
    IEnumerator StartPaneDown()
    {
        Book[OldUnlockedLevel].GetComponent<Animator>().SetTrigger("BookClose");
        yield return new WaitForSeconds(3.5f);
        CameraAnimation.SetTrigger("PaneDown");
        yield return new WaitForSeconds(4.0f);
        CameraAnimation.SetTrigger("PaneLeft");
        Book[OldUnlockedLevel].GetComponent<Animator>().SetTrigger("Open");
        LeanTween.moveLocalX(SpotLight, -7.3f, 2.0f);
        LeanTween.moveLocalX(SpotLight2, -7.6f, 2.0f);
        ParticleSystem.GetComponent<ParticleSystem>().Stop();
        B_LightOff = true;
        yield return new WaitForSeconds(2.0f);
        Facebook.SetActive(true);
        LeanTween.move(Facebook, new Vector3(-6.4f, 1.77f, -0.8f), 1.0f).setDelay(1.0f);
    }
    /// <summary>
    /// On the intro path TurnColor runs at 7 s and NextPage at 13.5 s; with progress 0 and 1 that
    /// turns from page 0 to 1 and stores 1. Swipes open 2 s later, or about 2 s after Start when
    /// nothing is new.
    /// </summary>
    IEnumerator InitialFlipPage()
    {
        if (OldUnlockedLevel == 0 && UnlockedLevel == 1)
        {
            yield return new WaitForSeconds(7.0f);
        }
        else
        {
            yield return new WaitForSeconds(0.0f);
        }
        if (OldUnlockedLevel != UnlockedLevel)
        {
            Book[OldUnlockedLevel].GetComponent<LevelBook>().TurnColor();
            yield return new WaitForSeconds(6.5f);
            NextPage();
            OldUnlockedLevel = UnlockedLevel;
            PlayerPrefs.SetInt("OldUnlockedLevel", OldUnlockedLevel);
        }
        yield return new WaitForSeconds(2.0f);
        FreezeControl = false;
    }
    
    /// <summary>
    /// Starts true, so swipes are ignored until InitialFlipPage ends; Escape in Update is not gated
    /// by it.
    /// </summary>
    bool FreezeControl = true;
    public void freezecontrol()
    {
        FreezeControl = true;
    }
    public void unfreezecontrol()
    {
        FreezeControl = false;
    }
    /// <summary>
    /// Copies whichever texture the current page shows, _Texture2 when _Blend is exactly 1 and
    /// _MainTex otherwise, into Book[8], then turns to the setting page. Ignored while a turn runs
    /// or settings are open.
    /// </summary>
    public void SettingPage()
    {
        if (!B_Setting && !Fliping)
        {
            LeanTween.move(Facebook, new Vector3(-6.4f, 1.16f, -0.13f), 1.0f);
            B_Setting = true;
            Fliping = true;
            Texture _tex;
            if(Book[CurrentLevel].GetComponent<LevelBook>().CurPage.material.GetFloat("_Blend") == 1)
            {
               _tex = Book[CurrentLevel].GetComponent<LevelBook>().CurPage.material.GetTexture("_Texture2");
            }
            else
            {
                _tex = Book[CurrentLevel].GetComponent<LevelBook>().CurPage.material.GetTexture("_MainTex");
            }
            Book[8].GetComponent<LevelBook>().GetPrvTexture(_tex);
            Book[CurrentLevel].GetComponent<LevelBook>().ChangeSettingPage();
            Book[CurrentLevel].GetComponent<Animator>().SetTrigger("Setting");
        }
    }

    bool b_LoadLevel = true;
    /// <summary>
    /// Priority is credits, then settings, then levels. In credits only a half turn plays. From
    /// settings it hands Book[8]'s texture to Book[7] and turns to credits. A level turn needs the
    /// next index within UnlockedLevel: at UnlockedLevel 3 on page 3, index 4 fails, so only
    /// NextHalf plays. CurrentLevel advances later, in NextPageEnable.
    /// </summary>
    public void NextPage()
    {
        if(B_Credit)
        {
            AM.PlayFlipSound();
            Book[7].GetComponent<Animator>().SetTrigger("NextHalf");
        }
        else if(B_Setting)
        {
            if(!Fliping)
            {
                AM.PlayFlipSound();
                Book[7].GetComponent<LevelBook>().GetPrvTexture(Book[8].GetComponent<LevelBook>().CurPage.material.mainTexture);
                Fliping = true;
                B_Credit = true;
                Book[8].GetComponent<Animator>().SetTrigger("Next");
            }

        }
        else if (CurrentLevel + 1 <= UnlockedLevel)
        {
            if (!Fliping)
            {
                // Turning onto page 7 lowers the Facebook object and disables its collider;
                // PrevPage restores both when leaving page 7.
                if (CurrentLevel + 1 == 7)
                {
                    LeanTween.move(Facebook, new Vector3(-6.4f, 1.16f, -0.13f), 1.0f);
                    Facebook.GetComponent<BoxCollider>().enabled = false;
                }
                AM.PlayFlipSound();
                Fliping = true;
                Book[CurrentLevel].GetComponent<Animator>().SetTrigger("Next");
            }

        }
        else
        {
            Book[CurrentLevel].GetComponent<Animator>().SetTrigger("NextHalf");
        }
    }
    /// <summary>
    /// Slides Book[8] in 0.005 below the current book while hidden and shows it 0.01 s later; does
    /// nothing on page 7.
    /// </summary>
    public void SettingEnable()
    {
        if(CurrentLevel != 7)
        {
            Book[8].SetActive(false);
            Book[8].transform.localPosition = new Vector3(-5.25f, Book[CurrentLevel].transform.localPosition.y - 0.005f, 1.0f);
            StartCoroutine(DelayActive(8));
        }
    }
    public void SettingEnableDone()
    {
        StartCoroutine(I_SettingEnableDone());
    }
    /// <summary>
    /// CurrentLevel keeps its index, so leaving settings through PrevPage returns to the same page.
    /// </summary>
    IEnumerator I_SettingEnableDone()
    {
        Book[CurrentLevel].SetActive(false);
        Book[CurrentLevel].transform.localPosition = new Vector3(-20.0f, 0.7f, 1.0f);
        Book[CurrentLevel].SetActive(true);
        Book[CurrentLevel].GetComponent<Animator>().SetTrigger("Initial");
        yield return new WaitForSeconds(0.5f);
        Book[CurrentLevel].SetActive(false);
        Fliping = false;
    }
    /// <summary>
    /// For a level turn CurrentLevel is incremented first, so the new book goes 0.005 below the
    /// previous one; from y 0.7 it lands at 0.695, and each later turn sits lower still.
    /// </summary>
    public void NextPageEnable()
    {
        if(B_Setting)
        {
            Book[7].SetActive(false);
            Book[7].transform.localPosition = new Vector3(-5.25f, Book[8].transform.localPosition.y - 0.005f, 1.0f);
            StartCoroutine(DelayActive(7));
        }
        else
        {
            CurrentLevel = CurrentLevel + 1;
            Book[CurrentLevel].SetActive(false);
            Book[CurrentLevel].transform.localPosition = new Vector3(-5.25f, Book[CurrentLevel - 1].transform.localPosition.y - 0.005f, 1.0f);
            StartCoroutine(DelayActive(CurrentLevel));
        }
    }
    IEnumerator DelayActive(int Level)
    {
        yield return new WaitForSeconds(0.01f);
        Book[Level].SetActive(true);
    }
    public void NextPageDone()
    {
        StartCoroutine(I_NextPageDone());
    }
    /// <summary>
    /// The settings branch ends the turn into credits, so clearing B_Setting leaves only B_Credit
    /// set. The level branch parks CurrentLevel - 1, relying on NextPageEnable having already
    /// advanced CurrentLevel.
    /// </summary>
    IEnumerator I_NextPageDone()
    {
        if(B_Setting)
        {
            Book[8].SetActive(false);
            Book[8].transform.localPosition = new Vector3(-20.0f, 0.7f, 1.0f);
            Book[8].SetActive(true);
            Book[8].GetComponent<Animator>().SetTrigger("Initial");
            yield return new WaitForSeconds(0.5f);
            Book[8].SetActive(false);
            
            B_Setting = false;
            Fliping = false;
        }
        else
        {
            Book[CurrentLevel - 1].SetActive(false);
            Book[CurrentLevel - 1].transform.localPosition = new Vector3(-20.0f, 0.7f, 1.0f);
            Book[CurrentLevel - 1].SetActive(true);
            Book[CurrentLevel - 1].GetComponent<Animator>().SetTrigger("Initial");
            yield return new WaitForSeconds(0.5f);
            Book[CurrentLevel - 1].SetActive(false);
            Fliping = false;
        }
    }
    public void PrevPageCredit()
    {

        if (!Fliping)
        {
            NextPage();
            Book[7].GetComponent<LevelBook>().GetPrvTexture(Book[8].GetComponent<LevelBook>().CurPage.material.mainTexture);
            B_Credit = true;
        }
    }
    /// <summary>
    /// From credits it turns Book[7] back and restores its saved texture. From settings it brings
    /// the Facebook object back, resets Book[7]'s texture and turns Book[8] back. Page 0 only gets
    /// PrevHalf.
    /// </summary>
    public void PrevPage()
    {
        if(B_Credit)
        {
            if (!Fliping)
            {
                Fliping = true;
                AM.PlayFlipSound();
                Book[7].GetComponent<Animator>().SetTrigger("Prev");
                Book[7].GetComponent<LevelBook>().SetPrvTexture();
            }
        }
        else if (B_Setting)
        {
            if (!Fliping)
            {
                LeanTween.move(Facebook, new Vector3(-6.4f, 1.77f, -0.8f), 1.0f).setDelay(1.0f);
                Fliping = true;
                Book[7].GetComponent<LevelBook>().InitialPrvTexture();

                AM.PlayFlipSound();
                Book[CurrentLevel].GetComponent<LevelBook>().ChangeNextNumberPage();
                Book[8].GetComponent<LevelBook>().SetPrvTexture();
                Book[8].GetComponent<Animator>().SetTrigger("Prev");
            }

        }
        else if (CurrentLevel - 1 >= 0)
        {
            // Leaving page 7 brings the Facebook button back once its flip starts.
            if (CurrentLevel == 7 && !Fliping)
            {
                LeanTween.move(Facebook, new Vector3(-6.4f, 1.77f, -0.8f), 1.0f);
                Facebook.GetComponent<BoxCollider>().enabled = true;
            }
            if (!Fliping)
            {
                Fliping = true;
                AM.PlayFlipSound();
                Book[CurrentLevel].GetComponent<Animator>().SetTrigger("Prev");
            }

        }
        else
        {
            Book[CurrentLevel].GetComponent<Animator>().SetTrigger("PrevHalf");
        }
    }
    /// <summary>
    /// Places the uncovered page 0.005 below the turning one; unlike NextPageEnable it shows the
    /// book at once, and the level branch decrements CurrentLevel first.
    /// </summary>
    public void PrevPageEnable()
    {
        if(B_Credit)
        {
            //current page is credit
            Book[8].SetActive(false);
            Book[8].transform.localPosition = new Vector3(-5.25f, Book[7].transform.localPosition.y - 0.005f, 1.0f);
            Book[8].SetActive(true);
        }
        else if (B_Setting)
        {
            //current page is setting
            Book[CurrentLevel].SetActive(false);
            Book[CurrentLevel].transform.localPosition = new Vector3(-5.25f, Book[8].transform.localPosition.y - 0.005f, 1.0f);
            Book[CurrentLevel].SetActive(true);
        }
        else
        {
            CurrentLevel = CurrentLevel - 1;
            Book[CurrentLevel].SetActive(false);
            Book[CurrentLevel].transform.localPosition = new Vector3(-5.25f, Book[CurrentLevel + 1].transform.localPosition.y - 0.005f, 1.0f);
            Book[CurrentLevel].SetActive(true);
        }
    }
    public void PrevPageDone()
    {
        StartCoroutine(I_PrvPageDone());
    }
    /// <summary>
    /// Leaving credits sets B_Setting again, so the next PrevPage turns back from settings. Books
    /// here park at (-20, 0, 0), not y 0.7. The level branch parks CurrentLevel + 1, the page just
    /// left.
    /// </summary>
    IEnumerator I_PrvPageDone()
    {
        if (B_Credit)
        {
            B_Credit = false;
            B_Setting = true;
            Book[7].SetActive(false);
            Book[7].transform.localPosition = new Vector3(-20.0f, 0, 0);
            Book[7].SetActive(true);
            Book[7].GetComponent<Animator>().SetTrigger("Initial");
            yield return new WaitForSeconds(0.5f);
            Book[7].SetActive(false);
            
            Fliping = false;
        }
        else if (B_Setting)
        {
            B_Setting = false;
            Book[8].SetActive(false);
            Book[8].transform.localPosition = new Vector3(-20.0f, 0, 0);
            Book[8].SetActive(true);
            Book[8].GetComponent<Animator>().SetTrigger("Initial");
            yield return new WaitForSeconds(0.5f);
            Book[8].SetActive(false);
            
            Fliping = false;
        }
        else
        {
            Book[CurrentLevel + 1].SetActive(false);
            Book[CurrentLevel + 1].transform.localPosition = new Vector3(-20.0f, 0, 0);
            Book[CurrentLevel + 1].SetActive(true);
            Book[CurrentLevel + 1].GetComponent<Animator>().SetTrigger("Initial");
            yield return new WaitForSeconds(0.5f);
            Book[CurrentLevel + 1].SetActive(false);
            Fliping = false;
        }
    }
    /// <summary>
    /// Only the normalized drag direction counts. A drag from (500, 300) to (200, 320) normalizes
    /// to x about -0.998 and turns forward. A tap has zero length, and Unity's Normalize leaves it
    /// zero, so x is 0 and it reaches the load check, which needs the release above 250 pixels from
    /// the screen bottom.
    /// </summary>
    public void Swipe()
    {
        if(Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if(Input.GetMouseButtonUp(0))
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            currentSwipe.Normalize();

            if (currentSwipe.x <= -0.8f)
            {
                NextPage();
            }
            else if (currentSwipe.x >= 0.8f)
            {
                PrevPage();
            }
            else if(secondPressPos.y > 250 && b_LoadLevel && !B_Credit && !B_Setting && CurrentLevel != 7)
            {
                // Input freezes so the fade and load run once, on this page.
                FreezeControl = true;
                AM.FadeOutMusic();
                // LoadLevel runs when the fade to full opacity completes one second later.
                LeanTween.alpha(FadeFilter, 1.0f, 1.0f).setOnComplete(LoadLevel);
            }
        }
    }
    /// <summary>
    /// Page 0 loads build index 2, the scene SplashScreen opens for a player who has chosen a
    /// language.
    /// </summary>
    public void LoadLevel()
    {
        SceneManager.LoadScene(CurrentLevel + 2);
    }
    void Update()
    {
        if(B_LightOff)
        {
            DirectionLight.intensity -= Time.deltaTime;
        }
        if(!FreezeControl)
        {
            Swipe();
        }
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            PrevPage();
            // Escape first tries to go back a page; the quit menu toggles only on the first page,
            // with neither settings nor credits open.
            if (CurrentLevel - 1 >= 0 || B_Setting || B_Credit)
            {
                return;
            }
            if(!b_ShowMenu)
            {
                freezecontrol();
                b_ShowMenu = true;
                QuiteGameMenu.SetActive(true);
            }
            else
            {
                unfreezecontrol();
                b_ShowMenu = false;
                QuiteGameMenu.SetActive(false);
            }
        }
    }
    public bool b_ShowMenu = false;
    public GameObject QuiteGameMenu;
    /// <summary>
    /// Hides the menu at once but keeps swipes frozen for one more second.
    /// </summary>
    public void RemoveMenu()
    {
        StartCoroutine(DelayUnfreeze());
        b_ShowMenu = false;
        QuiteGameMenu.SetActive(false);
    }
    IEnumerator DelayUnfreeze()
    {
        yield return new WaitForSeconds(1.0f);
        unfreezecontrol();
    }
}
