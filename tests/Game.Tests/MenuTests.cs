/*
 * Drives the level-book scene, the chapter carousel, the stage picker and the language-dependent
 * art through simulated frames and input. The tests check animator triggers, saved prefs, cloud
 * values and scene loads. BookScene.Build gives every book test the same nine-page scene, a
 * settings page, Yes/No objects and a hidden quit menu. Its helpers Flipped, Last and Blend read
 * back sound, trigger and shader state. LocalisedArtTests.Fill supplies the art, naming each
 * object after the field it lands in so the language assertions can compare names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>
/// The objects of scene 1 (the level book), made and wired as the scene wires them: Book[7] is the
/// credit page, Book[8] the settings page with its buttons; the reset question, the QR code and
/// the quit menu sit outside the book.
/// </summary>
public class BookScene
{
    public LevelSelectorNew LS;
    public LevelSelector_AM AM;
    public GameObject[] Pages = new GameObject[9];
    public GameObject Camera, Facebook, FadeFilter, Menu, Quit, Stay, KTPlayButton, Y, N, QRCode, QRx;
    public BloomOptimized Bloom;
    /// <summary>
    /// Keyed by flag name. Each key must equal a public field of LevelSelector_Button, because the
    /// wiring loop sets that field to true by reflection.
    /// </summary>
    public Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();

    /// <summary>
    /// Order matters here. The pages must exist before the settings buttons are parented to
    /// Pages[8]. Every button must be in Buttons before the wiring loop, which is why Yes, No and
    /// NoWeChat are added after the flag loop.
    /// </summary>
    public static BookScene Build()
    {
        var s = new BookScene();
        s.Camera = new GameObject("Main Camera") { tag = "MainCamera" };
        s.Camera.AddComponent<Camera>();
        s.Bloom = s.Camera.AddComponent<BloomOptimized>();
        var go = new GameObject("LevelSelector");
        var ls = s.LS = go.AddComponent<LevelSelectorNew>();
        ls.Camera = s.Camera;
        ls.CameraAnimation = s.Camera.AddComponent<Animator>();
        ls.SpotLight = new GameObject("SpotLight");
        ls.SpotLight2 = new GameObject("SpotLight2");
        ls.ParticleSystem = new GameObject("Particles");
        ls.ParticleSystem.AddComponent<ParticleSystem>().Play();
        ls.DirectionLight = new GameObject("Light").AddComponent<Light>();
        // Alpha 1 makes the fade filter start fully opaque.
        ls.FadeFilter = s.FadeFilter = Make("FadeFilter", null, 1);
        ls.CS = go.AddComponent<CloundSave>();
        s.AM = ls.AM = go.AddComponent<LevelSelector_AM>();
        (s.AM.Flip1, s.AM.Flip2, s.AM.StartMusic, s.AM.LoopMusic) =
            (go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>());
        // The object held in Facebook carries the settings-book component (B_Setting), so tapping
        // it opens the settings page. It starts inactive, and the first-visit test expects it to
        // become active after the camera pan.
        s.Facebook = ls.Facebook = Make("Facebook", null, 1, true);
        var drive = s.Facebook.AddComponent<LevelSelector_GoogleDrive>();
        (drive.LevelSelector, drive.B_Setting) = (ls, true);
        s.Facebook.SetActive(false);
        // A second LevelSelector_GoogleDrive, with B_KTPlay set, placed off to the side with its
        // own collider.
        s.KTPlayButton = Make("KTPlay", null, 1, true);
        s.KTPlayButton.transform.position = new Vector3(6, -4, 0);
        s.KTPlayButton.AddComponent<LevelSelector_GoogleDrive>().B_KTPlay = true;

        var book = new GameObject("Book");
        ls.Book = s.Pages;
        // Each of the nine pages gets its own Animator and LevelBook. Only pages 7 and 8 also get
        // a CurPageLeft renderer, and they are flagged as the credit and settings page.
        for (int i = 0; i < 9; i++)
        {
            var page = s.Pages[i] = new GameObject("Page" + i);
            page.transform.parent = book.transform;
            page.AddComponent<Animator>();
            var lb = page.AddComponent<LevelBook>();
            lb.LS = ls;
            (lb.PrvPage, lb.NextNumber) = (page.AddComponent<MeshRenderer>(), page.AddComponent<MeshRenderer>());
            lb.renderer = lb.CurPage = page.AddComponent<MeshRenderer>();
            if (i >= 7) lb.CurPageLeft = page.AddComponent<MeshRenderer>();
            (lb.B_Credit, lb.B_Setting) = (i == 7, i == 8);
            // Gives each public Texture field of the page a 1x1 texture named after the field, so
            // the language code has named art to choose from.
            LocalisedArtTests.Fill(lb, () => (Texture)new Texture2D(1, 1, TextureFormat.RGB24, false));
        }
        var settings = s.Pages[8];
        s.Y = Make("Yes", null);
        s.N = Make("No", null);
        s.QRx = Make("NoWeChat", null);
        var title = Make("ResetTitle", null);
        s.QRCode = Make("QRCode", null);
        // Thirteen flag buttons are made as children of the settings page. EN, SC, TC, JP, IND and
        // Thai are the language buttons.
        foreach (var flag in "FB TW INS Wechat Credit Reset Ach EN SC TC JP IND Thai".Split(' '))
            s.Buttons[flag] = Make(flag, settings);
        // Yes, No and NoWeChat have no parent; they join Buttons here only so the wiring loop
        // treats them like the rest.
        s.Buttons["Yes"] = s.Y;
        s.Buttons["No"] = s.N;
        s.Buttons["NoWeChat"] = s.QRx;
        foreach (var (flag, button) in s.Buttons)
        {
            // Only parented buttons start with an enabled collider. The settings-page buttons can
            // be tapped at once, while Yes, No and NoWeChat, whose parent is null, start with it
            // disabled.
            button.AddComponent<BoxCollider>().enabled = button.transform.parent != null;
            var b = button.AddComponent<LevelSelector_Button>();
            // Sets the bool field named by the key; for example, key Reset sets b.Reset = true. A
            // key with no such public field makes GetField return null, and SetValue then throws.
            typeof(LevelSelector_Button).GetField(flag).SetValue(b, true);
            (b.Y, b.N, b.ResetTitle, b.LV, b.LevelSelector, b.CS, b.FadeFilter) = (s.Y, s.N, title, ls, ls, ls.CS, s.FadeFilter);
            (b.SettingBook, b.QRCode, b.QRx, b.Bloom) = (settings, s.QRCode, s.QRx, s.Bloom);
        }
        // The WeChat button starts inactive; the localisation test expects LevelBook to activate
        // it only for language 2.
        s.Buttons["Wechat"].SetActive(false);
        // The settings LevelBook gets the social, credit, reset and achievement buttons, which it
        // shows or hides per language.
        var sb = settings.GetComponent<LevelBook>();
        (sb.FB, sb.TW, sb.INS, sb.Wechat) = (s.Buttons["FB"], s.Buttons["TW"], s.Buttons["INS"], s.Buttons["Wechat"]);
        (sb.Credit, sb.Reset, sb.Achivement) = (s.Buttons["Credit"], s.Buttons["Reset"], s.Buttons["Ach"]);

        // The quit menu holds its own Yes and No Button components with colliders, and stays
        // inactive until Escape on page 0 opens it.
        s.Menu = ls.QuiteGameMenu = new GameObject("QuitMenu");
        s.Quit = Make("Yes", s.Menu, 1, true);
        s.Quit.AddComponent<Button>().Yes = true;
        s.Stay = Make("No", s.Menu, 1, true);
        var no = s.Stay.AddComponent<Button>();
        (no.NO, no.LSN) = (true, ls);
        s.Menu.SetActive(false);
        return s;
    }

    /// <summary>
    /// Every made object gets a white SpriteRenderer at the given alpha, so the default alpha 0
    /// starts it invisible. The collider flag adds a BoxCollider so the object can be tapped.
    /// </summary>
    public static GameObject Make(string name, GameObject parent, float alpha = 0, bool collider = false)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        if (collider) go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>Whether a flip sound played since the last call.</summary>
    public bool Flipped()
    {
        // Both sources are stopped after reading, so the next call reports only flips started in
        // between: two calls with no new flip give true, then false.
        bool played = AM.Flip1.isPlaying || AM.Flip2.isPlaying;
        AM.Flip1.Stop();
        AM.Flip2.Stop();
        return played;
    }

    /// <summary>
    /// Name of the last trigger recorded on the page's Animator, or the default value when none was
    /// recorded.
    /// </summary>
    public string Last(int page) => EngineHost.Triggers(Pages[page].GetComponent<Animator>()).LastOrDefault();

    /// <summary>
    /// Reads the _Blend float from the material of the page's current-page renderer.
    /// </summary>
    public float Blend(int page) => Pages[page].GetComponent<LevelBook>().CurPage.material.GetFloat("_Blend");
}

public class LevelBookTests : EngineTest
{
    /// <summary>
    /// One Step runs between press and drag. Equal from and to values (960, 960) act as a tap. A
    /// rightward drag (300 to 1500) is expected to flip back, and a leftward one (1500 to 300) to
    /// flip forward.
    /// </summary>
    static void Swipe(float fromX, float toX)
    {
        EngineHost.Press(new Vector2(fromX, 500));
        EngineHost.Step();
        EngineHost.Drag(new Vector2(toX, 520));
        EngineHost.Release();
        EngineHost.Step();
    }

    [Fact]
    public void AFirstVisitPansInThenFlipsToTheNewChapterAndATapLoadsIt()
    {
        // UnlockedLevel 1 with no OldUnlockedLevel makes this a first visit. Level3 starts at 4,
        // and after one frame it is expected to read 0 both locally and in cloud storage.
        PlayerPrefs.SetInt("UnlockedLevel", 1);
        PlayerPrefs.SetInt("Level3", 4);
        var s = BookScene.Build();
        EngineHost.Step();
        Assert.Equal(new[] { 0, 1 }, new[] { "Level3", "Lastplaylevel" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(new[] { 0.0, 1, 1 }, new[] { "Level3", "Lastplaylevel", "UnlockedLevel" }.Select(NPBinding.CloudServices.GetDouble));
        Assert.True(s.AM.StartMusic.isPlaying);
        var camera = s.LS.CameraAnimation;
        // PaneDown is expected by 3.6 s and PaneLeft after a further 6.5 s; only then does the
        // settings button appear.
        EngineHost.Run(3.6f);
        Assert.Equal(new[] { "PaneDown" }, EngineHost.Triggers(camera));
        EngineHost.Run(6.5f);
        Assert.Equal(new[] { "PaneDown", "PaneLeft" }, EngineHost.Triggers(camera));
        Assert.True(s.Facebook.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("OldUnlockedLevel"));
        // Within 3.5 s more, page 0 closes, opens and flips Next with a flip sound and full blend.
        // OldUnlockedLevel catches up to 1 at that point, so the next visit counts as a later one.
        EngineHost.Run(3.5f);
        Assert.Equal(new[] { "BookClose", "Open", "Next" }, EngineHost.Triggers(s.Pages[0].GetComponent<Animator>()));
        Assert.True(s.Flipped());
        Assert.True(s.Blend(0) >= 1f);
        Assert.Equal(1, PlayerPrefs.GetInt("OldUnlockedLevel"));
        // The page is sent NextDisable, then NextDone 0.1 s later; 2 s after that, page 1 is
        // expected to be shown instead of page 0.
        s.Pages[0].SendMessage("NextDisable");
        EngineHost.Run(0.1f);
        s.Pages[0].SendMessage("NextDone");
        EngineHost.Run(2f);
        Assert.True(s.Pages[1].activeSelf);
        Assert.False(s.Pages[0].activeSelf);
        // A tap on the page starts lowering the loop music and loads scene 3 within 1.1 s.
        Swipe(960, 960);
        Assert.True(s.AM.LoopMusic.volume < 1f);
        EngineHost.Run(1.1f);
        Assert.Equal(new[] { 3 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void ALaterVisitJumpsToThePanEndAndSwipesOrEscapeFlipPages()
    {
        // OldUnlockedLevel equal to UnlockedLevel makes this a later visit. There are no pan
        // triggers, the camera animator is off and the camera is placed straight at (-7.25, 31,
        // 1). The book opens at page 2, with page 1 at full blend.
        PlayerPrefs.SetInt("OldUnlockedLevel", 2);
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        var s = BookScene.Build();
        EngineHost.Step();
        Assert.False(s.LS.CameraAnimation.enabled);
        Assert.Equal(new Vector3(-7.25f, 31, 1), s.Camera.transform.localPosition);
        Assert.True(s.Facebook.activeSelf);
        Assert.Equal(1f, s.Blend(1));
        Assert.Empty(EngineHost.Triggers(s.LS.CameraAnimation));
        EngineHost.Run(2.1f);
        Swipe(300, 1500);
        Assert.Equal("Prev", s.Last(2));
        Assert.True(s.Flipped());
        s.Pages[2].SendMessage("PrvDisable");
        s.Pages[2].SendMessage("PrvDone");
        EngineHost.Run(0.6f);
        Assert.True(s.Pages[1].activeSelf);
        Assert.False(s.Pages[2].activeSelf);
        Swipe(1500, 300);
        Assert.Equal("Next", s.Last(1));
        Assert.True(s.Flipped());
        s.Pages[1].SendMessage("NextDisable");
        EngineHost.Run(0.1f);
        s.Pages[1].SendMessage("NextDone");
        EngineHost.Run(0.6f);
        Assert.True(s.Pages[2].activeSelf);
        // Page 2 is the last unlocked page, so a forward swipe there only half-flips (NextHalf)
        // and plays no flip sound.
        Swipe(1500, 300);
        Assert.Equal("NextHalf", s.Last(2));
        Assert.False(s.Flipped());
        // Escape flips back from page 2 like a rightward swipe and leaves the quit menu closed.
        EngineHost.KeyDown(KeyCode.Escape);
        EngineHost.Step();
        Assert.Equal("Prev", s.Last(2));
        Assert.True(s.Flipped());
        Assert.False(s.Menu.activeSelf);
    }

    [Fact]
    public void EscapeOnTheFirstPageOpensTheQuitMenu()
    {
        var s = BookScene.Build();
        // On page 0, Escape only half-flips back (PrevHalf) and opens the quit menu. No closes it,
        // and Yes after a second Escape requests quit.
        EngineHost.Run(2.1f);
        EngineHost.KeyDown(KeyCode.Escape);
        EngineHost.Step();
        Assert.Equal("PrevHalf", s.Last(0));
        Assert.True(s.Menu.activeSelf);
        Tap(s.Stay);
        Assert.False(s.Menu.activeSelf);
        EngineHost.KeyDown(KeyCode.Escape);
        EngineHost.Step();
        Tap(s.Quit);
        Assert.True(EngineHost.QuitRequested);
    }
}

public class SettingsPageTests : EngineTest
{
    /// <summary>
    /// The page argument must be the page the book opens at, for example 3 when UnlockedLevel is 3.
    /// Tapping the settings button sets Setting on that page, then NextDisableSetting and
    /// NextDoneSetting swap the page for Pages[8].
    /// </summary>
    static BookScene OpenSettings(int page = 0)
    {
        var s = BookScene.Build();
        EngineHost.Run(3.1f);
        Tap(s.Facebook);
        Assert.Equal("Setting", s.Last(page));
        s.Pages[page].SendMessage("NextDisableSetting");
        EngineHost.Run(0.1f);
        s.Pages[page].SendMessage("NextDoneSetting");
        EngineHost.Run(0.6f);
        Assert.True(s.Pages[8].activeSelf);
        Assert.False(s.Pages[page].activeSelf);
        return s;
    }

    [Fact]
    public void TheSettingsButtonsOpenTheirPlacesAndCreditFlipsOn()
    {
        // Language 1 is expected to put the English settings texture on page 0's NextNumber.
        // Achievement 3, reported here, is expected in the log at 100% after the Ach tap.
        PlayerPrefs.SetInt("Languague", 1);
        Archivement.ReportProgress("3");
        var s = OpenSettings();
        Assert.Equal("SettingPage_En", s.Pages[0].GetComponent<LevelBook>().NextNumber.material.mainTexture.name);
        // Each social tap records one analytics event, in tap order; INS records IGPress.
        foreach (var flag in new[] { "FB", "TW", "INS", "Ach" }) Tap(s.Buttons[flag]);
        Tap(s.KTPlayButton);
        Assert.Equal(new[] { "FBPress", "TWPress", "IGPress", "ACHPress" }, EngineHost.AnalyticsEvents);
        Assert.Equal(new[] { "https://www.facebook.com/ExampleStudio/", "https://twitter.com/ExampleStudio", "https://www.instagram.com/examplestudio/" },
            EngineHost.OpenedUrls);
        Assert.Contains("Achievement 3: 100%", EngineHost.Log);
        Assert.Contains("Achievements view dismissed.", EngineHost.Log);
        Assert.Contains("KTPlay community overlay opened", EngineHost.Log);
        // Credit flips the settings page forward onto the credit page, Pages[7].
        Tap(s.Buttons["Credit"]);
        Assert.Equal("Next", s.Last(8));
        Assert.True(s.Flipped());
        s.Pages[8].SendMessage("NextDisable");
        EngineHost.Run(0.1f);
        s.Pages[8].SendMessage("NextDone");
        EngineHost.Run(0.6f);
        Assert.True(s.Pages[7].activeSelf);
        Assert.False(s.Pages[8].activeSelf);
    }

    [Fact]
    public void WeChatShowsTheQrCodeWithoutBloomAndItsCloseButtonUndoesIt()
    {
        // Language 2 is the one for which the WeChat button is active.
        PlayerPrefs.SetInt("Languague", 2);
        var s = OpenSettings();
        // Tapping WeChat turns bloom off at once, fades the QR code to opaque within 1 s and hides
        // the settings page. NoWeChat undoes all three.
        Tap(s.Buttons["Wechat"]);
        Assert.False(s.Bloom.enabled);
        EngineHost.Run(1f);
        Assert.Equal(1f, Alpha(s.QRCode), 2);
        Assert.False(s.Pages[8].activeSelf);
        Tap(s.QRx);
        Assert.True(s.Bloom.enabled);
        Assert.True(s.Pages[8].activeSelf);
        EngineHost.Run(1f);
        Assert.Equal(0f, Alpha(s.QRCode), 2);
        Assert.Equal(new[] { "WCPress" }, EngineHost.AnalyticsEvents);
    }

    [Fact]
    public void ResetAsksFirstThenNoClosesTheQuestionAndYesClearsAllProgress()
    {
        // With UnlockedLevel 3 the book opens at page 3, hence OpenSettings(3).
        PlayerPrefs.SetInt("OldUnlockedLevel", 3);
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        PlayerPrefs.SetInt("Languague", 4);
        var s = OpenSettings(3);
        // A Yes tap straight after Reset is expected to do nothing. Even 1.5 s later no scene has
        // loaded, the question is opaque and the settings page is still hidden.
        Tap(s.Buttons["Reset"]);
        Tap(s.Y);
        EngineHost.Run(1.5f);
        Assert.Empty(EngineHost.SceneLoads);
        Assert.Equal(1f, Alpha(s.Y), 2);
        Assert.False(s.Pages[8].activeSelf);
        // No brings back the settings page, fades the question out within 1 s and leaves cloud
        // progress at 3.
        Tap(s.N);
        Assert.True(s.Pages[8].activeSelf);
        EngineHost.Run(1f);
        Assert.Equal(0f, Alpha(s.Y), 2);
        Assert.Equal(3, NPBinding.CloudServices.GetDouble("UnlockedLevel"));
        // After a 1.6 s wait, Yes loads scene 0, and every key in CloudTests.Keys reads 0 both
        // locally and in cloud storage. Each Reset tap records RSPress.
        Tap(s.Buttons["Reset"]);
        EngineHost.Run(1.6f);
        Tap(s.Y);
        Assert.Equal(new[] { 0 }, EngineHost.SceneLoads);
        Assert.All(CloudTests.Keys, k => Assert.Equal(0, PlayerPrefs.GetInt(k) + NPBinding.CloudServices.GetDouble(k)));
        Assert.Equal(new[] { "RSPress", "RSPress" }, EngineHost.AnalyticsEvents);
    }

    [Fact]
    public void EachLanguageButtonSavesItsLanguageAndReloadsTheBook()
    {
        var s = OpenSettings();
        string[] flags = { "EN", "SC", "TC", "JP", "IND", "Thai" };
        // Language buttons map in order to values 1 to 6 (EN is 1, Thai is 6). Each press saves at
        // once, but scene 1 reloads only 0.2 s later, and only once for all six presses.
        for (int i = 0; i < 6; i++)
        {
            EngineHost.Press(s.Buttons[flags[i]]);
            EngineHost.Step();
            Assert.Equal(i + 1, PlayerPrefs.GetInt("Languague"));
        }
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.Run(0.2f);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }
}

public class CarouselTests : EngineTest
{
    /// <summary>
    /// Six chapters, with every scene and chapter inactive and each music on its own AudioSource.
    /// The start, left and right objects get Button components flagged Play, Prev and Next.
    /// </summary>
    static MainScreen Carousel()
    {
        var ms = new GameObject("MainScreen").AddComponent<MainScreen>();
        (ms.LevelScene, ms.Chapter, ms.BGMusic) = (new GameObject[6], new GameObject[6], new FadeOutMusic[6]);
        for (int i = 0; i < 6; i++)
        {
            ms.LevelScene[i] = new GameObject("Scene" + i);
            ms.Chapter[i] = new GameObject("Chapter" + i);
            ms.LevelScene[i].SetActive(false);
            ms.Chapter[i].SetActive(false);
            ms.BGMusic[i] = new GameObject("Music" + i).AddComponent<FadeOutMusic>();
            ms.BGMusic[i].AS = ms.BGMusic[i].gameObject.AddComponent<AudioSource>();
        }
        ms.FadeFilter = BookScene.Make("FadeFilter", null, 1);
        ms.UnlockFilter = BookScene.Make("UnlockFilter", null, 1);
        ms.ComingSoon = BookScene.Make("ComingSoon", null, 1);
        ms.TabToStart = BookScene.Make("TabToStart", null, 1, true);
        ms.LeftArrow = BookScene.Make("LeftArrow", null, 1, true);
        ms.RightArrow = BookScene.Make("RightArrow", null, 1, true);
        ms.TabToStart.AddComponent<Button>().Play = true;
        ms.LeftArrow.AddComponent<Button>().Prev = true;
        ms.RightArrow.AddComponent<Button>().Next = true;
        foreach (var b in new[] { ms.TabToStart, ms.LeftArrow, ms.RightArrow }) b.GetComponent<Button>().mainscreen = ms;
        return ms;
    }

    /// <summary>
    /// A chapter counts as shown only when its scene and chapter are active and its music is
    /// playing.
    /// </summary>
    static bool Shows(MainScreen ms, int i) =>
        ms.LevelScene[i].activeSelf && ms.Chapter[i].activeSelf && ms.BGMusic[i].AS.isPlaying;

    [Fact]
    public void NextAndPrevSwapChaptersBehindTheFadeAndPlayLoadsChapterPlusThree()
    {
        var ms = Carousel();
        EngineHost.Step();
        Assert.True(Shows(ms, 0));
        Assert.False(ms.LeftArrow.activeSelf);
        // For each Next, the old chapter is still up at 0.3 s. By 1.1 s the new chapter shows, the
        // old one is hidden and the left arrow is visible. By 1.6 s the old music has stopped.
        // After chapter 5 the right arrow hides.
        for (int i = 1; i <= 5; i++)
        {
            Assert.True(ms.RightArrow.activeSelf);
            Tap(ms.RightArrow);
            EngineHost.Run(0.3f);
            Assert.True(Shows(ms, i - 1));
            EngineHost.Run(0.8f);
            Assert.True(Shows(ms, i));
            Assert.False(ms.Chapter[i - 1].activeSelf);
            Assert.True(ms.LeftArrow.activeSelf);
            EngineHost.Run(0.5f);
            Assert.False(ms.BGMusic[i - 1].AS.isPlaying);
        }
        Assert.False(ms.RightArrow.activeSelf);
        Tap(ms.LeftArrow);
        EngineHost.Run(1.1f);
        Assert.True(Shows(ms, 4));
        Assert.True(ms.RightArrow.activeSelf);
        // Play on chapter 4 stops its music by 0.9 s and loads scene 7 (4 + 3) only after 1.4 s.
        Tap(ms.TabToStart);
        EngineHost.Run(0.9f);
        Assert.False(ms.BGMusic[4].AS.isPlaying);
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.Run(0.5f);
        Assert.Equal(new[] { 7 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void MusicFadesOutOverASecondThenStopsAndFadesInOverTwo()
    {
        // Fade-out is expected to take about a second: volume 0.5 at 0.5 s, then 0 with playback
        // stopped by 1.1 s. Fade-in takes about two: 0.5 at 1 s and 1 by 2.1 s.
        var music = new GameObject("Music").AddComponent<FadeOutMusic>();
        music.AS = music.gameObject.AddComponent<AudioSource>();
        EngineHost.Step();
        music.AS.Play();
        music.FadeOut();
        EngineHost.Run(0.5f);
        Assert.Equal((0.5f, true), ((float)System.Math.Round(music.AS.volume, 1), music.AS.isPlaying));
        EngineHost.Run(0.6f);
        Assert.Equal((0f, false), (music.AS.volume, music.AS.isPlaying));
        music.FadeIn();
        EngineHost.Run(1f);
        Assert.Equal((0.5f, true), ((float)System.Math.Round(music.AS.volume, 1), music.AS.isPlaying));
        EngineHost.Run(1.1f);
        Assert.Equal(1f, music.AS.volume);
    }

    [Fact]
    public void PlayOnTheFirstChapterLoadsTheTutorial()
    {
        // Chapter 0 breaks the chapter + 3 rule: Play there loads scene 2, not 3.
        var ms = Carousel();
        EngineHost.Step();
        Tap(ms.TabToStart);
        EngineHost.Run(1.5f);
        Assert.Equal(new[] { 2 }, EngineHost.SceneLoads);
    }
}

public class StagePickerTests : EngineTest
{
    [Fact]
    public void AStageButtonSavesTheStageAndLoadsItsChapterScene()
    {
        // With Level 3, the 5-1 button loads nothing, while 4-3 saves Level4 = 2 and loads scene
        // 5.
        new GameObject("LevelSelector").AddComponent<LevelSelector>().Level = 3;
        EngineHost.Step();
        EngineHost.ClickGui("5-1");
        EngineHost.Step();
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.ClickGui("4-3");
        EngineHost.Step();
        Assert.Equal(2, PlayerPrefs.GetInt("Level4"));
        Assert.Equal(new[] { 5 }, EngineHost.SceneLoads);
    }
}

public class LocalisedArtTests : EngineTest
{
    /// <summary>Gives every public field of type T a new T named after the field.</summary>
    internal static void Fill<T>(object target, Func<T> make) where T : UnityEngine.Object
    {
        // FieldType is matched exactly, so with T as Texture a field declared as Texture2D is
        // skipped; this is why callers cast the new Texture2D to Texture. Each matching field gets
        // its own new object.
        foreach (var f in target.GetType().GetFields())
            if (f.FieldType == typeof(T))
            {
                var value = make();
                value.name = f.Name;
                f.SetValue(target, value);
            }
    }

    /// <summary>
    /// Art whose sprite is named Scene, the name every assertion expects for language 0.
    /// </summary>
    static SpriteRenderer Sprite(GameObject parent)
    {
        var r = BookScene.Make("Art", parent).GetComponent<SpriteRenderer>();
        r.sprite = new Sprite { name = "Scene" };
        return r;
    }

    [Fact]
    public void SpritesAndTexturesFollowTheSavedLanguage()
    {
        // Each array is indexed by language value; index 0 is empty because language 0 is expected
        // to leave all art unchanged.
        string[] local = { "", "En", "SC", "TC", "JP", "Indo", "Thai" };
        string[] title = { "", "EN", "CN_S", "CN_T", "JP", "IND", "Thai" };
        string[] book = { "", "En", "Sc", "Tc", "Jp", "Idn", "Thai" };
        for (int language = 0; language <= 6; language++)
        {
            PlayerPrefs.SetInt("Languague", language);
            var go = new GameObject("Art" + language);
            var ios = go.AddComponent<Localization>();
            // Two Localization components per language; the second has DifferentPlatform set and
            // is expected to pick sprites ending in _Android.
            var android = go.AddComponent<Localization>();
            android.DifferentPlatform = true;
            foreach (var l in new[] { ios, android })
            {
                Fill(l, () => new Sprite());
                l.SpriteRenderer = Sprite(go);
            }
            var chapter = go.AddComponent<ChapterTitle>();
            Fill(chapter, () => new Sprite());
            (chapter.BigTitle, chapter.SubTitle) = (Sprite(go).gameObject, Sprite(go).gameObject);
            var page = go.AddComponent<LevelBook>();
            Fill(page, () => (Texture)new Texture2D(1, 1, TextureFormat.RGB24, false));
            page.B_Setting = true;
            (page.CurPage, page.PrvPage, page.NextPage, page.NextNumber, page.CurPageLeft) =
                (go.AddComponent<MeshRenderer>(), go.AddComponent<MeshRenderer>(), go.AddComponent<MeshRenderer>(), go.AddComponent<MeshRenderer>(), go.AddComponent<MeshRenderer>());
            // LevelBook's button fields are filled by name, with Achivement spelled as the field
            // is.
            foreach (var b in "FB TW INS Wechat Credit Reset Achivement".Split(' '))
                typeof(LevelBook).GetField(b).SetValue(page, new GameObject(b));
            page.Wechat.SetActive(false);
            EngineHost.Step();

            int i = language;
            // Keep turns every expected name into Scene for language 0; Tex likewise returns Scene
            // when a material slot holds no texture.
            string Keep(string name) => language == 0 ? "Scene" : name;
            // Language 5's sprite is expected under the field name SprtiteIndo as spelled, while
            // language 3, for example, expects SpriteTC.
            Assert.Equal(Keep(language == 5 ? "SprtiteIndo" : "Sprite" + local[i]), ios.SpriteRenderer.sprite.name);
            Assert.Equal(Keep("Sprite" + local[i] + "_Android"), android.SpriteRenderer.sprite.name);
            Assert.Equal(Keep(title[i] + "Big"), chapter.BigTitle.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(Keep(title[i] + "Small"), chapter.SubTitle.GetComponent<SpriteRenderer>().sprite.name);
            string Tex(Renderer r, string slot = "_MainTex") => r.material.GetTexture(slot)?.name ?? "Scene";
            Assert.Equal(Keep("CurPageBlank_" + book[i]), Tex(page.CurPage));
            Assert.Equal(Keep("CurPageColor_" + book[i]), Tex(page.CurPage, "_Texture2"));
            Assert.Equal(Keep("PrvPage_" + book[i]), Tex(page.PrvPage, "_Texture2"));
            Assert.Equal(Keep("NextPageBlank_" + book[i]), Tex(page.NextPage));
            Assert.Equal(Keep("NextPageNumber_" + book[i]), Tex(page.NextNumber));
            Assert.Equal(Keep("CurPageLeft_" + book[i]), Tex(page.CurPageLeft));
            // Only language 2 shows WeChat, and it hides FB, TW and INS together.
            Assert.Equal(language == 2, page.Wechat.activeSelf);
            Assert.Equal(language != 2, page.FB.activeSelf && page.TW.activeSelf && page.INS.activeSelf);
        }
    }
}
