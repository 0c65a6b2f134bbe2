/*
 * Builds the splash scene's objects in code: a main camera, a cloud-save object, a hidden
 * load-data panel with Title, Yes and No sprites, and a SplashScreen with two logo sprites and a
 * hidden group of six language buttons. The cloud-save and load-data objects are made before any
 * Button call, because each button copies both references when it is made. Once all six language
 * objects exist, the same six references go to the SplashScreen, to every language button and to
 * the load-data panel. DORSALIO is the only sprite that starts opaque; every other one starts at
 * alpha 0.
 */
using UnityEngine;

/// <summary>
/// The objects of scene 0 (the splash), made and wired as the scene wires them.
/// </summary>
public class SplashScene
{
    public SplashScreen Splash;
    public SplashScreenLoadData LoadData;
    public CloundSave Cloud;
    public GameObject[] Languages = new GameObject[6];
    public GameObject Yes;
    public GameObject No;

    public static SplashScene Build()
    {
        var scene = new SplashScene();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        scene.Cloud = new GameObject("CloudSave").AddComponent<CloundSave>();

        var loadData = new GameObject("LoadData");
        scene.LoadData = loadData.AddComponent<SplashScreenLoadData>();
        scene.LoadData.Title = Sprite("Title", loadData, 0, 2);
        scene.Yes = scene.LoadData.Yes = Sprite("Yes", loadData, -2, -2);
        scene.No = scene.LoadData.No = Sprite("No", loadData, 2, -2);
        Button(scene.Yes, scene).Yes = true;
        Button(scene.No, scene).No = true;
        // Hidden only after its sprites and buttons are wired, so the whole panel, Yes and No
        // included, starts inactive.
        loadData.SetActive(false);

        var splash = new GameObject("SplashScreen");
        scene.Splash = splash.AddComponent<SplashScreen>();
        scene.Splash.CS = scene.Cloud;
        scene.Splash.DORSALIO = Sprite("DORSALIO", splash, 0, 0, 1f);
        scene.Splash.ZalroToGames = Sprite("ZalroToGames", splash, 0, 0);
        var group = new GameObject("LanguageGroup");
        group.transform.parent = splash.transform;
        scene.Splash.LanguageGroup = group;
        // The six buttons sit at x = -5, -3, -1, 1, 3, 5. Their 1.5-wide colliders leave a 0.5 gap
        // between neighbours. Button i carries Language i + 1, the 1..6 number the command-line
        // argument picks from.
        for (int i = 0; i < 6; i++)
        {
            var language = Sprite("Language" + (i + 1), group, -5 + 2 * i, 0);
            Button(language, scene).Language = i + 1;
            scene.Languages[i] = language;
        }
        // Hidden last; the run loop waits for this group to become active before it taps a
        // language.
        group.SetActive(false);
        var s = scene.Splash;
        (s.Language1, s.Language2, s.Language3, s.Language4, s.Language5, s.Language6) =
            (scene.Languages[0], scene.Languages[1], scene.Languages[2], scene.Languages[3], scene.Languages[4], scene.Languages[5]);
        foreach (var language in scene.Languages)
        {
            var b = language.GetComponent<SplashScreenButton>();
            (b.Language1, b.Language2, b.Language3, b.Language4, b.Language5, b.Language6) =
                (s.Language1, s.Language2, s.Language3, s.Language4, s.Language5, s.Language6);
        }
        var d = scene.LoadData;
        (d.L1, d.L2, d.L3, d.L4, d.L5, d.L6) = (s.Language1, s.Language2, s.Language3, s.Language4, s.Language5, s.Language6);
        return scene;
    }

    static GameObject Sprite(string name, GameObject parent, float x, float y, float alpha = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        return go;
    }

    static SplashScreenButton Button(GameObject go, SplashScene scene)
    {
        go.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
        var button = go.AddComponent<SplashScreenButton>();
        button.CS = scene.Cloud;
        button.SplashScreenLoadData = scene.LoadData;
        return button;
    }
}
