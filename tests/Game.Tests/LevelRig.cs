/*
 * Creates the objects that every chapter test scene shares and wires them the way a game scene
 * does. Build<T> makes the two cameras, the manager objects and the filters, then Uri through
 * BuildUri, then the five buttons through Button. Each button's cross references are set after the
 * objects they point to exist. Child, Sprite and Box place objects, and DragTo and ScreenPoint
 * turn a world point into a drag on the engine host. Fill supplies fields a chapter leaves unset,
 * so a chapter calls it only after its own wiring.
 */
using UnityEngine;

/// <summary>
/// The objects every chapter scene holds, made and wired as the scene wires them: a main camera
/// (with the UI root on it) and a UI camera; the UIController with its five buttons (each root with
/// a BoxCollider, an AudioSource, sprites, a child Animator and its tagged trigger child); the fade
/// and pause filters; the tagged event and checkpoint manager objects (a chapter adds its managers
/// to them); and Uri (CharacterController and UriMovement, his model child with the Animator and a
/// UriAnimation subclass). Ground, walls and triggers are boxes; Uri's masks see the Ground layer.
/// </summary>
public class LevelRig
{
    /// <summary>
    /// Boxes default to layer 8, and Uri's three collision masks are 1 &lt;&lt; 8 = 256. Floors,
    /// walls, triggers and the button triggers are therefore all on the one layer those masks
    /// include.
    /// </summary>
    public const int Ground = 8;
    /// <summary>
    /// Layer 5 is Unity's built-in UI layer, used for button roots and the quit buttons.
    /// </summary>
    public const int UILayer = 5;
    public const int PlayerLayer = 9;

    public Camera MainCamera;
    public Camera UICamera;
    public GameObject UIRoot;
    public UIController UI;
    public UIMute Mute;
    public UIPause Pause;
    public UIExit Exit;
    public UIReset Reset;
    public UIFeithBar FaithBar;
    public FadeFilter Fade;
    public GameObject PauseFilter;
    public GameObject EventManager;
    public GameObject CheckpointManager;
    public AchievementBaseclass Achievement;
    public UriMovement Uri;
    public Animator UriAnimator;
    public UriAnimation UriModel;

    /// <summary>The rig, with Uri's model scripted by T and standing at (0, 1, 0).</summary>
    public static LevelRig Build<T>(int pages = 3) where T : UriAnimation
    {
        PlayerPrefs.SetString("ScreenSize", "16:9");
        var rig = new LevelRig();
        // Both cameras start at z -10 with orthographic size 13.45.
        rig.MainCamera = Camera("Main Camera", "MainCamera");
        rig.UICamera = Camera("UI Camera", "Untagged");
        // The UI root is a child 9 units in front of the main camera, so the buttons move with the
        // camera.
        rig.UIRoot = Child("UI", rig.MainCamera.gameObject, new Vector3(0, 0, 9));
        rig.Achievement = new GameObject("Achievement").AddComponent<AchievementBaseclass>();
        rig.EventManager = new GameObject("EventManager") { tag = "EventManager" };
        rig.CheckpointManager = new GameObject("CheckpointManager") { tag = "CheckpointManager" };
        rig.PauseFilter = Sprite("PauseFilter", null, Vector3.zero);
        rig.PauseFilter.SetActive(false);

        var ui = new GameObject("UIController") { tag = "UIController" };
        rig.UI = ui.AddComponent<UIController>();
        rig.Fade = Sprite("FadeFilter", null, Vector3.zero).AddComponent<FadeFilter>();
        (rig.Fade.UICon, rig.Fade.EventManager, rig.Fade.achivement) = (rig.UI, rig.EventManager, rig.Achievement);

        // Uri is built before the buttons because the Pause, the mute animator and BuildExit all
        // read rig.Uri.
        rig.Uri = BuildUri<T>(rig);
        rig.Mute = rig.Button<UIMute>("Mute", "MuteJump", -8);
        rig.Mute.MuteLogo = Child("MuteLogo", rig.Mute.gameObject, Vector3.zero);
        rig.Mute.MuteLogo.SetActive(false);
        // The root has no Animator of its own, so this finds the "Animator" child that Button
        // created.
        var jump = rig.Mute.GetComponentInChildren<Animator>().gameObject.AddComponent<UIMuteAnimator>();
        (jump.Uri, jump.Mute) = (rig.Uri, rig.Mute);

        // Pause must exist before BuildExit, because QuitButton copies rig.Pause into each
        // UIButton.
        rig.Pause = rig.Button<UIPause>("Pause", "PauseStop", -4);
        rig.Pause.Player = rig.Uri;
        Sprite("PauseFunction", rig.Pause.gameObject, Vector3.zero);
        rig.Pause.PauseMenu = Child("PauseMenu", null, Vector3.zero);
        rig.Pause.PauseMenu.SetActive(false);

        rig.Exit = rig.Button<UIExit>("Exit", "ExitTransfer", 0);
        rig.BuildExit();

        rig.Reset = rig.Button<UIReset>("Reset", "ResetButton", 12);
        rig.Reset.Audio = rig.Reset.GetComponent<AudioSource>();
        // An empty petal array rather than null.
        rig.Reset.uipetal = new UIPetal[0];

        // FaithBar and Reset point at each other, so both exist before these two lines run.
        rig.FaithBar = rig.Button<UIFeithBar>("FaithBar", "FaithPlatform", 8);
        rig.FaithBar.ResetButton = rig.Reset.gameObject;
        rig.Reset.FeithBar = rig.FaithBar.gameObject;
        rig.FaithBar.TotalPages = pages;
        var page = Sprite("Page", null, Vector3.zero);
        page.AddComponent<Animator>();
        page.AddComponent<UIPage>();
        EngineHost.MakePrefab(page);
        rig.FaithBar.Page = page;

        // Every button, including the faith bar, shares the same reset and pause buttons.
        foreach (UIBaseClass b in new UIBaseClass[] { rig.Mute, rig.Pause, rig.Exit, rig.Reset, rig.FaithBar })
            (b.UIResetButton, b.UIPauseButton) = (rig.Reset, rig.Pause);
        (rig.UI.MuteButton, rig.UI.PauseButton, rig.UI.ExitButton, rig.UI.ResetButton, rig.UI.FeithBar) =
            (rig.Mute, rig.Pause, rig.Exit, rig.Reset, rig.FaithBar);
        (rig.UI.fadefilter, rig.UI.Player) = (rig.Fade, rig.Uri);
        return rig;
    }

    static UriMovement BuildUri<T>(LevelRig rig) where T : UriAnimation
    {
        var root = new GameObject("Uri") { tag = "Player", layer = PlayerLayer };
        root.transform.position = new Vector3(0, 1, 0);
        root.AddComponent<CharacterController>();
        var uri = root.AddComponent<UriMovement>();
        (uri.MovementSpeed, uri.RunSpeed, uri.JumpSpeed, uri.Gravity) = (4, 8, 13, 20);
        uri.collisionMaskVertical = uri.collisionMaskTop = uri.collisionMaskHorizontal = 1 << Ground;
        uri.uiController = rig.UI;
        uri.achivementbaseclass = rig.Achievement;
        // The model child holds the Animator and the UriAnimation subclass. The cape, cloth, hand,
        // leg and bird sprites hang under it at its origin.
        var model = Child("Model", root, Vector3.zero);
        rig.UriAnimator = model.AddComponent<Animator>();
        rig.UriModel = model.AddComponent<T>();
        uri.Uri = model;
        uri.Uricapeobject = Sprite("Cape", model, Vector3.zero);
        uri.Uriclothobject = Sprite("Cloth", model, Vector3.zero);
        uri.Urihand = Sprite("Hand", model, Vector3.zero);
        uri.Urileg = Sprite("Leg", model, Vector3.zero);
        uri.Bird = Sprite("Bird", model, Vector3.zero);
        return uri;
    }

    /// <summary>A button at the top of the screen, its trigger child tagged and on the Ground layer.</summary>
    T Button<T>(string name, string triggerTag, float x) where T : UIBaseClass
    {
        // Button x positions in the UI root are -8 Mute, -4 Pause, 0 Exit, 8 FaithBar and 12
        // Reset, all at local y 9.5.
        var root = Sprite(name, UIRoot, new Vector3(x, 9.5f, 1));
        root.layer = UILayer;
        var box = root.AddComponent<BoxCollider>();
        (box.isTrigger, box.size) = (true, new Vector3(1.5f, 1.5f, 4));
        root.AddComponent<AudioSource>();
        Child("Animator", root, Vector3.zero).AddComponent<Animator>();
        // Box sets a world position of zero, so the local position is reset to centre the trigger
        // child on its button root.
        var trigger = Box(triggerTag, root, Vector3.zero, new Vector3(1, 1, 4), triggerTag, Ground, true);
        trigger.transform.localPosition = Vector3.zero;
        // The script is added after the collider, audio source and children, so they already exist
        // when the component is attached.
        var button = root.AddComponent<T>();
        button.B_Dragable = true;
        button.PauseFilter = PauseFilter;
        button.DragPauseEffect = Child("DragPauseEffect", root, Vector3.zero);
        return button;
    }

    void BuildExit()
    {
        Exit.Player = Uri;
        Exit.Quit = Child("Quit", null, Vector3.zero);
        Exit.Y = QuitButton("Y", true);
        Exit.N = QuitButton("N", false);
        foreach (var go in new[] { Exit.Y, Exit.N })
            (go.GetComponent<UIButton>().YObject, go.GetComponent<UIButton>().NObject) = (Exit.Y, Exit.N);
        Exit.Quit.SetActive(false);
        Exit.ExitFade = Sprite("ExitFade", null, Vector3.zero);
        Exit.ExitDoor = Child("ExitDoor", Exit.gameObject, Vector3.zero);
        Exit.ExitDoor.AddComponent<Animator>();
        var doorAnimation = Exit.ExitDoor.AddComponent<UIExitAnimation>();
        doorAnimation.Exit = Exit;
        doorAnimation.Exit_XSprite = Exit.GetComponent<SpriteRenderer>();
        doorAnimation.Exit_XAnimator = Exit.GetComponentInChildren<Animator>();
        doorAnimation.ExitFadeFilter = Exit.ExitFade.GetComponent<SpriteRenderer>();
        Exit.ExitDoor.SetActive(false);
        // GetComponentInChildren also searches the root, so the default is the root's own
        // collider. The scan then switches to the child tagged "ExitTransfer" that Button made.
        var function = Exit.GetComponentInChildren<BoxCollider>().gameObject;
        foreach (var c in Exit.GetComponentsInChildren<BoxCollider>())
            if (c.tag == "ExitTransfer") function = c.gameObject;
        var exitFunction = function.AddComponent<UIExitFunction>();
        (exitFunction.Exit, exitFunction.ExitDoor) = (Exit, Exit.ExitDoor);
        (Exit.Layer1, Exit.Layer2) = (0, 5);
    }

    GameObject QuitButton(string name, bool yes)
    {
        // Y sits 2 units left of the Quit object and N 2 units right. Both are UI-layer triggers
        // and start inactive.
        var go = Box(name, Exit.Quit, new Vector3(yes ? -2 : 2, 0, 0), new Vector3(1.5f, 1.5f, 1), "Untagged", UILayer, true);
        var b = go.AddComponent<UIButton>();
        (b.Y, b.N, b.YObject, b.QuitObject, b.Exit, b.fadefilter, b.Pausefilter, b.PauseButton) =
            (yes, !yes, null, Exit.Quit, Exit, Fade, PauseFilter, Pause);
        go.SetActive(false);
        return go;
    }

    /// <summary>Presses the button, holds it past the drag time, drags it so its centre lands on the
    /// world point, and releases it.</summary>
    public static void DragTo(UIBaseClass button, Vector3 world)
    {
        EngineHost.Press(button.gameObject);
        // 0.3 seconds is the hold before the drag begins.
        EngineHost.Run(0.3f);
        // The pointer aims 1.5 world units below the target. The summary above states that this
        // offset puts the button's centre on the point.
        EngineHost.Drag(ScreenPoint(world - new Vector3(0, 1.5f, 0)));
        EngineHost.Step();
        EngineHost.Release();
        EngineHost.Step();
    }

    public static Vector2 ScreenPoint(Vector3 world)
    {
        var cam = UnityEngine.Camera.main;
        Vector3 p = cam.transform.position;
        // Maps the main camera's view to screen pixels. Example: with the camera at x 0, size 5
        // and aspect 16/9, the view is 17.78 units wide. World x 0 then maps to 0.5 ×
        // Screen.width, and world x 8.89 to its right edge.
        return new Vector2(((world.x - p.x) / (2f * cam.orthographicSize * cam.aspect) + 0.5f) * Screen.width,
            ((world.y - p.y) / (2f * cam.orthographicSize) + 0.5f) * Screen.height);
    }

    /// <summary>
    /// Fills every unset public field of the scripts with placeholder scene objects: a GameObject
    /// gets one with a SpriteRenderer, an Animator and an AudioSource; an engine component field
    /// gets an object holding that component; arrays of those get 16. Script-typed fields, values
    /// and colliders are left for the test to wire.
    /// </summary>
    public static void Fill(params MonoBehaviour[] scripts)
    {
        foreach (var script in scripts)
            foreach (var f in script.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                // Skips a field that already holds a value. A UnityEngine.Object that compares
                // equal to null (a destroyed object) counts as unset and is filled again.
                if (f.GetValue(script) is object value && !(value is Object o && o == null)) continue;
                System.Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                // Fills only GameObject fields and engine component types. Script types
                // (MonoBehaviour), colliders and Transform are skipped, as are value types and
                // strings.
                if (t != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(t) || typeof(MonoBehaviour).IsAssignableFrom(t) || typeof(Collider).IsAssignableFrom(t) || t == typeof(Transform)))
                    continue;
                if (!f.FieldType.IsArray)
                {
                    f.SetValue(script, Placeholder(f.Name, t));
                    continue;
                }
                // Arrays get 16 placeholders named after the field plus an index. For example, an
                // AudioSource[] field named SFX gets SFX0..SFX15, each holding an AudioSource.
                var array = System.Array.CreateInstance(t, 16);
                for (int i = 0; i < 16; i++) array.SetValue(Placeholder(f.Name + i, t), i);
                f.SetValue(script, array);
            }
    }

    static object Placeholder(string name, System.Type type)
    {
        var go = new GameObject(name);
        // A component field gets a new object holding just that component. A GameObject field gets
        // one with a sprite renderer, an animator and an audio source.
        if (type != typeof(GameObject)) return go.AddComponent(type);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        return go;
    }

    static Camera Camera(string name, string tag)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(0, 0, -10);
        var cam = go.AddComponent<Camera>();
        cam.orthographicSize = 13.45f;
        return cam;
    }

    public static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the scene root, so the local position is then a world
        // position.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    public static GameObject Sprite(string name, GameObject parent, Vector3 localPosition)
    {
        var go = Child(name, parent, localPosition);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>A box collider object: ground, a wall, a trigger.</summary>
    public static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, string tag = "Untagged", int layer = Ground, bool trigger = false)
    {
        var go = Child(name, parent, Vector3.zero);
        // The position is set after parenting, as a world position. Callers therefore give world
        // coordinates whatever the parent is.
        go.transform.position = position;
        (go.tag, go.layer) = (tag, layer);
        var box = go.AddComponent<BoxCollider>();
        (box.size, box.isTrigger) = (size, trigger);
        return go;
    }
}
