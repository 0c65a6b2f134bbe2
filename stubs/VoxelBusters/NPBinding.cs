// Stand-in for the VoxelBusters Native Plugins package. GameServices is a sign-in service, so a
// plain stand-in: available, nobody signed in, sign-in answers failure with its reason, and the
// achievements reported are kept by id with their progress. CloudServices is a working
// replacement of the cloud key-value store: doubles kept by key for the run (0 when unset).
using System;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public static class NPBinding
{
    static GameServices gameServices = new GameServices();
    static CloudServices cloudServices = new CloudServices();

    public static GameServices GameServices => gameServices;
    public static CloudServices CloudServices => cloudServices;

    /// <summary>Empties both services; called by EngineHost.Clear.</summary>
    internal static void Reset()
    {
        gameServices = new GameServices();
        cloudServices = new CloudServices();
    }
}

namespace VoxelBusters.NativePlugins
{
    public class Achievement
    {
        internal string globalId;
        internal double progress;

        public override string ToString() => globalId + ": " + progress + "%";
    }

    public class AchievementDescription
    {
        internal string globalId;

        public override string ToString() => globalId;
    }

    public class LocalUser
    {
        public bool IsAuthenticated => false;

        public void Authenticate(Action<bool, string> onCompletion) =>
            onCompletion?.Invoke(false, "no game service account on this machine");
    }

    public class GameServices
    {
        readonly LocalUser localUser = new LocalUser();
        readonly List<Achievement> reported = new List<Achievement>();

        public LocalUser LocalUser => localUser;

        public bool IsAvailable() => true;

        /// <summary>Keeps the progress by id (a later report replaces an earlier one).</summary>
        public void ReportProgressWithGlobalID(string globalId, double progress, Action<bool, string> onCompletion)
        {
            var a = reported.Find(r => r.globalId == globalId);
            if (a is null) reported.Add(a = new Achievement { globalId = globalId });
            a.progress = progress;
            onCompletion?.Invoke(true, null);
        }

        public void LoadAchievements(Action<Achievement[], string> onCompletion) =>
            onCompletion?.Invoke(reported.ToArray(), null);

        public void LoadAchievementDescriptions(Action<AchievementDescription[], string> onCompletion) =>
            onCompletion?.Invoke(reported.ConvertAll(r => new AchievementDescription { globalId = r.globalId }).ToArray(), null);

        /// <summary>Lists the reported achievements in the log, then answers as a dismissed view.</summary>
        public void ShowAchievementsUI(Action<string> onCompletion)
        {
            foreach (var a in reported) Debug.Log("Achievement " + a);
            onCompletion?.Invoke(null);
        }
    }

    public class CloudServices
    {
        readonly Dictionary<string, double> values = new Dictionary<string, double>();

        public void Initialise()
        {
        }

        public double GetDouble(string key) => values.TryGetValue(key, out var v) ? v : 0;

        public void SetDouble(string key, double value) => values[key] = value;
    }
}
