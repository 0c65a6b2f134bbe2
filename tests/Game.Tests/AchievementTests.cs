/*
 * Checks that achievement reports reach the game service held by NPBinding, and that the cloud
 * save pushes progress keys and clears them. Reported reads back what the game service has kept,
 * each entry as "id: progress%". Both test classes inherit EngineTest, so each test starts on an
 * empty engine with empty services.
 */
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class AchievementTests : EngineTest
{
    /// <summary>
    /// The binding's LoadAchievements invokes its callback before returning, so ids is filled by
    /// the time it is returned; it stays null only if no callback runs.
    /// </summary>
    public static string[] Reported()
    {
        string[] ids = null;
        NPBinding.GameServices.LoadAchievements((list, error) => ids = list.Select(a => a.ToString()).ToArray());
        return ids;
    }

    [Fact]
    public void AReportReachesTheGameServiceAtFullProgressAndStartListsIt()
    {
        Archivement.ReportProgress("5");
        // The expected "5: 100%" shows that ReportProgress sends the id at full progress.
        Assert.Equal(new[] { "5: 100%" }, Reported());
        Assert.Equal("Success", EngineHost.Log.Last());
        Archivement.Start();
        // Skip(1) drops the "Success" line from the report, so only Start's output is compared:
        // the achievement list first, then the description list.
        Assert.Equal(new[] { "Successfully loaded achievement list. Count=1.", "[Index 0]: 5: 100%",
            "Successfully loaded achievement description list. Count=1.", "[Index 0]: 5" }, EngineHost.Log.Skip(1));
    }

    [Fact]
    public void TheBaseClassReportsOnlyWhenItsRulesHold()
    {
        var go = new GameObject("Achievements");
        var clean = go.AddComponent<AchievementBaseclass>();
        var hit = go.AddComponent<AchievementBaseclass>();
        // Ends before a start, a reset ended without starting it, and the flute alone on one
        // instance, plus a full run on another that ends in a prisoner hit, must leave nothing
        // reported.
        clean.EndAchivement("1");
        clean.EndAchievementReset("2");
        clean.Flute();
        hit.StartAchievement();
        hit.StopAchivement();
        hit.EndAchivement("3");
        hit.StartAchievementReset();
        hit.StopAchievementReset();
        hit.EndAchievementReset("6");
        hit.PrisonerGetHit();
        hit.Report();
        Assert.Empty(Reported());
        clean.StartAchievement();
        clean.EndAchivement("1");
        clean.StartAchievementReset();
        clean.EndAchievementReset("2");
        clean.Banjo();
        clean.Flute();
        clean.Report();
        // Split(':')[0] keeps only the id, so this compares which achievements were reported, in
        // order, and ignores their progress.
        Assert.Equal(new[] { "1", "2", "4", "8" }, Reported().Select(a => a.Split(':')[0]));
    }
}

public class CloudTests : EngineTest
{
    public static readonly string[] Keys =
        { "OldUnlockedLevel", "UnlockedLevel", "Lastplaylevel", "Languague", "Level1", "Level2", "Level3", "Level4", "Level5", "Level7", "Level8" };

    [Fact]
    public void SavePushesEveryProgressKeyAndResetZeroesBothSides()
    {
        var cs = new GameObject("CloudSave").AddComponent<CloundSave>();
        EngineHost.Step();
        // Each key gets its index plus one, 1 to 11, so a key that is missed or swapped shows up
        // as a wrong value in the comparison below.
        for (int i = 0; i < Keys.Length; i++) PlayerPrefs.SetInt(Keys[i], i + 1);
        cs.Save();
        Assert.Equal(Keys.Select((k, i) => i + 1.0), Keys.Select(NPBinding.CloudServices.GetDouble));
        cs.ResetData();
        Assert.All(Keys, k => Assert.Equal(0, PlayerPrefs.GetInt(k) + NPBinding.CloudServices.GetDouble(k)));
        // ResetData is also expected to reload the achievement list, which is empty in this test.
        Assert.Contains("Successfully loaded achievement list. Count=0.", EngineHost.Log);
    }
}
