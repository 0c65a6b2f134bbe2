using System;
using UnityEngine;

// The start: the engine's part for scene 0. Builds the splash scene, runs frames until the
// language buttons show, taps the language given as the argument (1..6, default 3) and prints
// what the game saved and which scene it asked for.
int language = args.Length > 0 ? int.Parse(args[0]) : 3;
EngineHost.RegisterScene(0, () => SplashScene.Build());
var scene = SplashScene.Build();

for (float t = 0; t < 20 && !scene.Splash.LanguageGroup.activeInHierarchy && EngineHost.SceneLoads.Count == 0; t += EngineHost.FrameTime)
    EngineHost.Step();
if (scene.Splash.LanguageGroup.activeInHierarchy)
{
    EngineHost.Run(2f);
    Console.WriteLine("Tapping language " + language);
    EngineHost.Press(scene.Languages[language - 1]);
    EngineHost.Step();
    EngineHost.Release();
    EngineHost.Run(2f);
}

Console.WriteLine("ScreenSize: " + PlayerPrefs.GetString("ScreenSize"));
Console.WriteLine("Languague: " + PlayerPrefs.GetInt("Languague"));
Console.WriteLine("Scene asked for: " + (EngineHost.SceneLoads.Count > 0 ? EngineHost.SceneLoads[^1].ToString() : "none"));
