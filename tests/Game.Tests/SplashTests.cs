/*
 * Runs the splash scene through simulated time and checks what it leads to. The logos fade in turn
 * and the screen-ratio label is saved. Then the saved chapter or the tutorial loads, the language
 * buttons show on a first run, or a cloud-restore prompt appears when cloud data exists. The
 * restore path copies cloud values into prefs and restarts from scene 0.
 */
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class SplashTests : EngineTest
{
    [Fact]
    public void LogosFadeInTurnThenTheLanguageButtonsShow()
    {
        var scene = SplashScene.Build();
        // Timeline: the first logo is transparent by 2.1 s and the second is opaque by 3.1 s. By
        // 5.1 s the second logo is gone and the language group shows; by 7.2 s every button is
        // opaque.
        EngineHost.Run(2.1f);
        Assert.Equal(0f, Alpha(scene.Splash.DORSALIO));
        Assert.Contains("Sign-In Failed with error no game service account on this machine", EngineHost.Log);
        EngineHost.Run(1f);
        Assert.Equal(1f, Alpha(scene.Splash.ZalroToGames), 2);
        Assert.False(scene.Splash.LanguageGroup.activeSelf);
        EngineHost.Run(2f);
        Assert.Equal(0f, Alpha(scene.Splash.ZalroToGames));
        Assert.True(scene.Splash.LanguageGroup.activeSelf);
        EngineHost.Run(2.1f);
        Assert.All(scene.Languages, l => Assert.Equal(1f, Alpha(l)));
        Assert.Empty(EngineHost.SceneLoads);
    }

    [Theory]
    [InlineData(1920, 1080, "16:9")]
    [InlineData(1024, 768, "4:3")]
    [InlineData(2436, 1125, "IphoneX")]
    public void TheScreenRatioIsRecorded(int width, int height, string expected)
    {
        EngineHost.SetScreen(width, height);
        SplashScene.Build();
        EngineHost.Step();
        Assert.Equal(expected, PlayerPrefs.GetString("ScreenSize"));
    }

    [Fact]
    public void ASavedChapterIsResumedInsteadOfTheLanguageChoice()
    {
        // A saved Lastplaylevel of 5 loads and activates scene 5 by 5.2 s, with no language
        // buttons.
        PlayerPrefs.SetInt("Lastplaylevel", 5);
        var scene = SplashScene.Build();
        EngineHost.Run(5.2f);
        Assert.Equal(new[] { 5 }, EngineHost.SceneLoads);
        Assert.Equal(5, EngineHost.ActiveScene);
    }

    [Fact]
    public void AChosenLanguageWithNoSavedChapterStartsTheTutorial()
    {
        // A saved language with no saved chapter loads scene 2 by 5.2 s and keeps the language
        // group hidden.
        PlayerPrefs.SetInt("Languague", 3);
        var scene = SplashScene.Build();
        EngineHost.Run(5.2f);
        Assert.False(scene.Splash.LanguageGroup.activeSelf);
        Assert.Equal(new[] { 2 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void EscapeQuits()
    {
        SplashScene.Build();
        EngineHost.Step();
        EngineHost.KeyDown(KeyCode.Escape);
        EngineHost.Step();
        Assert.True(EngineHost.QuitRequested);
    }

    static SplashScene ShowLanguages()
    {
        var scene = SplashScene.Build();
        EngineHost.Run(7.2f);
        return scene;
    }

    [Fact]
    public void AFirstRunLanguageIsSavedAndTheTutorialLoads()
    {
        var scene = ShowLanguages();
        // Languages[2] saves language 3 (index + 1). The buttons are at an alpha between 0.3 and
        // 0.6 at 0.5 s, and scene 2 loads by 1 s.
        Tap(scene.Languages[2]);
        Assert.Equal(3, PlayerPrefs.GetInt("Languague"));
        EngineHost.Run(0.5f);
        Assert.All(scene.Languages, l => Assert.InRange(Alpha(l), 0.3f, 0.6f));
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.Run(0.5f);
        Assert.Equal(new[] { 2 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void WithCloudDataTheRestorePromptShowsInstead()
    {
        NPBinding.CloudServices.SetDouble("Languague", 4);
        var scene = ShowLanguages();
        // With a cloud Languague value, a language tap destroys the buttons (Unity's == null is
        // true for destroyed objects) and shows LoadData. Its title, Yes and No are opaque 1 s
        // later.
        Tap(scene.Languages[0]);
        EngineHost.Run(1f);
        Assert.Empty(EngineHost.SceneLoads);
        Assert.All(scene.Languages, l => Assert.True(l == null));
        Assert.True(scene.LoadData.gameObject.activeSelf);
        EngineHost.Run(1f);
        Assert.Equal(1f, Alpha(scene.LoadData.Title));
        Assert.Equal(1f, Alpha(scene.Yes));
        Assert.Equal(1f, Alpha(scene.No));
    }

    static readonly string[] CloudKeys =
        { "OldUnlockedLevel", "UnlockedLevel", "Lastplaylevel", "Languague", "Level1", "Level2", "Level3", "Level4", "Level5", "Level7", "Level8" };

    [Fact]
    public void YesRestoresTheCloudValuesAndRestartsTheSplash()
    {
        // Key i is stored as i + 1.9 and restored as i + 1, so the fraction is dropped: 1.9
        // becomes 1 and 11.9 becomes 11. Yes copies the values at once, but scene 0 loads only
        // after 2 s.
        for (int i = 0; i < CloudKeys.Length; i++) NPBinding.CloudServices.SetDouble(CloudKeys[i], i + 1.9);
        var scene = ShowLanguages();
        Tap(scene.Languages[0]);
        EngineHost.Run(1f);
        Tap(scene.Yes);
        Assert.Equal(CloudKeys.Select((k, i) => i + 1), CloudKeys.Select(PlayerPrefs.GetInt));
        EngineHost.Run(1.8f);
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.Run(0.2f);
        Assert.Equal(new[] { 0 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void NoStartsTheTutorial()
    {
        NPBinding.CloudServices.SetDouble("Languague", 1);
        var scene = ShowLanguages();
        Tap(scene.Languages[0]);
        EngineHost.Run(1f);
        Tap(scene.No);
        Assert.Equal(new[] { 2 }, EngineHost.SceneLoads);
    }
}
