// The engine's part of starting the game: the scenes, the hero prefab and the inspector's values,
// built in code as the engine's scene files would hold them. No game rule lives here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>
    /// Each location builds this many start points. barStart, platformTop, markerFrom and markerTo
    /// each hold exactly three entries, so raising this value without lengthening them makes
    /// StartPoint throw IndexOutOfRangeException.
    /// </summary>
    public const int startPoints = 3;

    /// <summary>Registers scene 0 (menu), scenes 1-8 (locations 0-7) and the prefabs hero0…hero8.</summary>
    public static void Register()
    {
        // Scene 0 is the menu, and location scenes start at index 1, so scene i builds location i
        // - 1. For example, scene 3 builds location 2, which matches the "location N" label that
        // Player prints.
        Engine.RegisterScene(0, Menu);
        // The loop copies i into location before the lambda captures it. Capturing i itself would
        // leave every lambda reading the value i holds after the loop ends, which is levelCount +
        // 1.
        for (int i = 1; i <= globalManager.levelCount; i++) { int location = i - 1; Engine.RegisterScene(i, () => Location(location)); }
        // skin is copied for the same reason. Hero(skin) runs only when the registered lambda is
        // invoked, not here.
        for (int i = 0; i < globalManager.skinCount; i++) { int skin = i; Engine.RegisterResource("hero" + skin, () => Hero(skin)); }
    }

    /// <summary>
    /// Holds the canvas of the scene built last. Common sets it, and UI falls back to it when given
    /// no parent, so a scene builder must call Common before its first call to UI.
    /// </summary>
    static GameObject canvas;

    /// <summary>
    /// Creates the object with the listed components. A null parent leaves it at the scene root.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Puts RectTransform first in the component list, so every UI object has one. A null parent
    /// means the current canvas.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] types)
    {
        return Obj(name, parent ?? canvas.transform, new[] { typeof(RectTransform) }.Concat(types).ToArray());
    }

    /// <summary>Both kinds of scene hold these.</summary>
    static void Common()
    {
        Obj("Main Camera", null);
        // canvas is assigned here; every later UI call in the same builder hangs its objects under
        // this canvas.
        canvas = Obj("Canvas", null, typeof(RectTransform), typeof(CanvasScaler));
        Obj("screenCapture", null, typeof(screenCapture));
        // The audioEffects component gets five blank clips, named effect0 through effect4.
        Obj("audioEffects", null, typeof(AudioSource), typeof(audioEffects)).GetComponent<audioEffects>().audioClips = Blanks<AudioClip>("effect", 5);
        GameObject music = Obj("musicSource", null, typeof(AudioSource));
        // The music source is muted before musicSource is added, and that component gets two blank
        // clips, music0 and music1.
        music.GetComponent<AudioSource>().volume = 0;
        music.AddComponent<musicSource>().musics = Blanks<AudioClip>("music", 2);
    }

    /// <summary>
    /// Makes count fresh objects named with their index; for example,
    /// Blanks&lt;AudioClip&gt;("music", 2) gives music0 and music1. The new() constraint requires
    /// the type to have a public parameterless constructor.
    /// </summary>
    static T[] Blanks<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
    }

    /// <summary>
    /// A reference the scene file leaves to the layout: a UI object named after the field (element
    /// fields get the index too), under the parent the layout names, holding the component asked for.
    /// Sprites and clips are blank placeholders.
    /// </summary>
    static void Fill(MonoBehaviour script, Dictionary<string, string> parents)
    {
        // Looks only at public instance fields declared on the script's own class (DeclaredOnly
        // skips inherited ones). Fields that are not of a UnityEngine.Object type, or an array of
        // one, are skipped. Fields that already hold a value keep it, which is why Menu and
        // Location assign pages, panels and buttons before calling Fill.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type)) continue;
            if (f.FieldType.IsArray)
            {
                Array items = (Array)f.GetValue(script);
                // A null array is skipped because its length is unknown, so arrays must exist
                // before Fill runs, as Menu makes unlockPanel and txtPanel. Each element's name
                // gets its index, as in unlockPanel0 and unlockPanel1.
                if (items == null) continue;
                for (int i = 0; i < items.Length; i++)
                    if ((UnityEngine.Object)items.GetValue(i) == null) items.SetValue(Make(f.Name + i, type, parents, f.Name), i);
            }
            else if ((UnityEngine.Object)f.GetValue(script) == null) f.SetValue(script, Make(f.Name, type, parents, f.Name));
        }
    }

    /// <summary>
    /// Assets such as sprites and clips are neither components nor GameObjects. They come from
    /// their parameterless constructor, get the name, and are never placed in the scene.
    /// </summary>
    static UnityEngine.Object Make(string name, Type type, Dictionary<string, string> parents, string field)
    {
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
            blank.name = name;
            return blank;
        }
        // The parent is looked up by the element's own name first, then by the field name. For
        // example, "unlockPanel0" is not in the layout, but "unlockPanel" maps to skillsPage. A
        // name found in neither leaves the parent null, which puts the object under the canvas.
        string parentName = parents.TryGetValue(name, out string p) || parents.TryGetValue(field, out p) ? p : null;
        // Find throws InvalidOperationException when no object has the parent's name, so every
        // parent named in a layout must already exist.
        Transform parent = parentName == null ? null : Find(parentName).transform;
        GameObject g = UI(name, parent);
        if (type == typeof(GameObject)) return g;
        // For a Transform or RectTransform field this returns the new object's transform, which UI
        // has already made a RectTransform. Any other component is reused if present or added
        // otherwise.
        return typeof(Transform).IsAssignableFrom(type) ? g.transform : (UnityEngine.Object)(g.GetComponent(type) ?? g.AddComponent(type));
    }

    static GameObject Find(string name)
    {
        // Searches the objects FindObjectsOfType returns, then those recorded by Hide. The first
        // object with a matching name wins, and no match throws. Children of a hidden object are
        // not in AllInactive, so a builder should not rely on finding them after hiding their
        // parent; Menu and Location call Hide only after their last Find.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Concat(AllInactive).First(g => g.name == name);
    }

    /// <summary>
    /// Objects deactivated with Hide, kept so Find can still reach them. Each scene builder clears
    /// the list first, so objects from an earlier scene are not matched.
    /// </summary>
    static readonly List<GameObject> AllInactive = new List<GameObject>();

    /// <summary>
    /// Each line reads "parent: child child …" and maps each child name to that parent. For
    /// example, "questPanel: starQuest txtQuest" gives starQuest→questPanel and
    /// txtQuest→questPanel. A later line naming the same child overrides the earlier one, and a
    /// line without ':' throws at parts[1].
    /// </summary>
    static Dictionary<string, string> Layout(params string[] lines)
    {
        var map = new Dictionary<string, string>();
        foreach (string line in lines)
        {
            string[] parts = line.Split(':');
            foreach (string child in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)) map[child] = parts[0];
        }
        return map;
    }

    static void Hide(params GameObject[] objects)
    {
        // Deactivates each object and records it in AllInactive.
        foreach (GameObject g in objects) { g.SetActive(false); AllInactive.Add(g); }
    }

    /// <summary>
    /// Returns the Text so the caller can chain, as Menu does by setting .color on the result.
    /// </summary>
    static Text Label(Text text, string value) { text.text = value; return text; }

    static GameObject Button(string name, Transform parent)
    {
        // A button is an Image with one child Image named "icon"; Menu and TouchButton reach that
        // icon as child 0.
        GameObject g = UI(name, parent, typeof(Image));
        UI("icon", g.transform, typeof(Image));
        return g;
    }

    static void Menu()
    {
        AllInactive.Clear();
        Common();
        Obj("globalManager", null, typeof(globalManager));
        Obj("achievements", null, typeof(achievements));
        menuManager menu = Obj("menuManager", null).AddComponent<menuManager>();
        // All eight objects start under the canvas.
        foreach (string page in new[] { "settingsPage", "gamePage", "skillsPage", "clothesPage", "pageControl", "moreGameBanner", "questPanel", "lockedObject" })
            UI(page, null);
        // questPanel and lockedObject are then moved under gamePage, so the children the layout
        // gives them also end up inside the game page.
        Find("questPanel").transform.parent = Find("gamePage").transform;
        Find("lockedObject").transform.parent = Find("gamePage").transform;
        // The order is settings, game, skills, clothes, so index 1 is gamePage. This matches
        // currentPage = 1 and pageButtons[1] (gameBut) below.
        menu.pages = new[] { "settingsPage", "gamePage", "skillsPage", "clothesPage" }.Select(n => (RectTransform)Find(n).transform).ToArray();
        menu.pageButtons = new[] { "settingsBut", "gameBut", "skillsBut", "clothesBut" }.Select(n => Button(n, Find("pageControl").transform).GetComponent<Image>()).ToArray();
        menu.pageControl = Find("pageControl").transform;
        menu.moreGameBanner = Find("moreGameBanner");
        menu.questPanel = Find("questPanel");
        menu.lockedObject = Find("lockedObject");
        // Both arrays are created before Fill, which skips null arrays. If trickCount were 4, each
        // would get three elements: unlockPanel0–2 and txtPanel0–2.
        menu.unlockPanel = new Image[globalManager.trickCount - 1];
        menu.txtPanel = new Text[globalManager.trickCount - 1];
        // Runs after the fields above are set, so those are kept. Every parent in these lines
        // already exists, which Find requires.
        Fill(menu, Layout(
            "gamePage: uiLocImage levelName levelBestScore levelEndlessBestScore starLevel freeModeBut rateModeBut endlessModeBut nextBut backBut endlessTxtPanel",
            "questPanel: starQuest txtQuest", "lockedObject: lockedTxt", "moreGameBanner: pkflight2banner fliprangeBanner",
            "settingsPage: audioBut audioButTxt qualityButText baterrySavingModeTxt",
            "skillsPage: characterPageLevel sliderTxt expPointsTxt sliderlevel plusJump minosJump plusSpeed minosSpeed elementCharJump elementCharSpeed unlockPanel",
            "clothesPage: currentLevelClothes heroSelectBut selectHeroTxt"));
        // txtPanel elements are not in the layout, so Make put them under the canvas. Each one is
        // moved under the unlockPanel with the same index.
        for (int i = 0; i < menu.txtPanel.Length; i++) menu.txtPanel[i].transform.parent = menu.unlockPanel[i].transform;
        // The menu opens on the game page.
        menu.currentPage = 1;
        // The current page's button stops taking touches, and its icon drops to alpha 0.3.
        menu.pageButtons[1].raycastTarget = false;
        menu.pageButtons[1].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
        // The other three pages are hidden, leaving the game page showing.
        Hide(Find("settingsPage"), Find("skillsPage"), Find("clothesPage"));
        // nameApp got its Text from Fill under the canvas. It is given its label, made fully
        // transparent, then hidden.
        Label(menu.nameApp, "Flip and land").color = new Color(1, 1, 1, 0);
        Hide(menu.nameApp.gameObject);
    }

    /// <summary>Where each start point stands: a ledge (false) or a horizontal bar (true).</summary>
    public static readonly bool[] barStart = { false, true, false };

    static void Location(int location)
    {
        AllInactive.Clear();
        Common();
        // The camera comes from Common and is found by name.
        GameObject camera = Find("Main Camera");
        // The Blur component is added but starts disabled.
        camera.AddComponent<Blur>().enabled = false;
        modification mod = camera.AddComponent<modification>();
        mod.shadowDistance = 60;
        // positionCount is the same count for which StartPoint fills levelPosition, levelRotation,
        // isHandBur, minSucDot and maxSucDot.
        mod.positionCount = startPoints;
        Obj("Directional Light", null, typeof(Light));
        Obj("flipRecorder", null, typeof(flipRecorder));
        for (int i = 0; i < startPoints; i++) StartPoint(mod, i);
        // Spans x from -100 to 200 with its top at -20, which is 19.5 below the lowest platform
        // top (-0.5).
        Platform("ground", -100, 200, -20);

        levelManager level = Obj("levelManager", null).AddComponent<levelManager>();
        // livesGameTxt is set from this value below, so it starts showing "3".
        level.tryCount = 3;
        level.directionLight = Find("Directional Light").GetComponent<Light>();
        level.mainCanvas = canvas.GetComponent<CanvasScaler>();
        // Makes trickCount + 1 blank sprites, trick0 onwards.
        level.trickSprite = Blanks<Sprite>("trick", globalManager.trickCount + 1);
        foreach (string panel in new[] { "gamePanel", "levelPanel", "sucPanel", "touchScreen", "jumpHelperObj" }) UI(panel, null);
        // Each press of the button calls the given method with false, and each release calls it
        // with true.
        level.jumpMainBut = TouchButton("jumpMainBut", level.setJumpState);
        level.firstFlipMainBut = TouchButton("firstFlipMainBut", level.setFirstTrickState);
        level.twoFlipMainBut = TouchButton("twoFlipMainBut", level.setTwoTrickState);
        level.gamePanel = Find("gamePanel");
        level.levelPanel = Find("levelPanel");
        level.sucPanel = Find("sucPanel");
        level.touchScreen = Find("touchScreen");
        level.jumpHelperObj = Find("jumpHelperObj");
        // Runs after the panels and buttons above are assigned, so Fill keeps them. The gamePanel,
        // levelPanel and sucPanel parents already exist.
        Fill(level, Layout(
            "gamePanel: scoreGameTxt livesGameTxt hearthIcon currentScoreGameTxt flipCountGameTxt",
            "levelPanel: sliderLevel textLevel textSliderLevel textExpPoints starQuest txtQuest",
            "sucPanel: sucText scoreSuc bestScoreSuc"));
        Label(level.scoreGameTxt, "0");
        Label(level.livesGameTxt, level.tryCount.ToString());
        Label(level.sucText, "Level completed");
        // The hide screen starts as fully transparent black and is deactivated by the Hide call
        // below.
        level.hideScreen.color = new Color(0, 0, 0, 0);

        jumpHelper helper = level.jumpHelperObj.AddComponent<jumpHelper>();
        // The help page sits under jumpHelperObj with an Animator. It holds a background and a
        // viewport, and the viewport holds the help text and three hint images, helpHint1 to
        // helpHint3.
        Transform page = UI("jumpHelperPage", level.jumpHelperObj.transform, typeof(Animator)).transform;
        UI("helpBackground", page, typeof(Image));
        Transform viewport = UI("helpViewport", page).transform;
        helper.helpText = UI("helpText", viewport, typeof(Text)).GetComponent<Text>();
        for (int i = 1; i <= 3; i++) UI("helpHint" + i, viewport, typeof(Image));
        helper.jumpHelperPage = page.gameObject;
        helper.jumpHelperPageAnimator = page.GetComponent<Animator>();
        helper.horizontalStartColor = Color.white;
        helper.horizontalFailColor = new Color(1, 0.2f, 0.2f, 1);
        foreach (string icon in new[] { "jumpButtonIcon", "flipButtonIcon" })
        {
            // Both icons go under jumpHelperObj and get the same tutorialTouch settings.
            tutorialTouch pulse = UI(icon, level.jumpHelperObj.transform, typeof(Image)).AddComponent<tutorialTouch>();
            pulse.speed = 2; pulse.range = 1; pulse.speedColor = 2;
        }
        helper.jumpButtonIcon = Find("jumpButtonIcon");
        helper.flipButtonIcon = Find("flipButtonIcon");
        // skipBut and horizontalFillImage are created under jumpHelperObj.
        Fill(helper, Layout("jumpHelperObj: skipBut horizontalFillImage"));

        // Hide comes after every Find in this builder. fallPanel, replayBut, the tutorial panels
        // and the others came from Fill; the ones not named in a layout sit under the canvas.
        Hide(level.levelPanel, level.sucPanel, level.fallPanel, level.hideScreen.gameObject, level.replayBut, level.nextBut, level.backBut,
            level.tutorialPanel, level.tutorialDescriptionPanel, level.jumpHelperObj);
    }

    static buttonpro TouchButton(string name, Action<bool> target)
    {
        GameObject g = Button(name, null);
        // The object is inactive while buttonpro is added and filled in. In Unity, a component
        // added to an inactive object runs Awake and OnEnable only on activation, so here they run
        // after targetImages and both events are set.
        g.SetActive(false);
        buttonpro button = g.AddComponent<buttonpro>();
        // The button's target graphic is its icon child, with a press colour of 0.6 grey.
        button.targetImages = new[] { new targetGraphicsStruct { targetGraphic = g.transform.GetChild(0).GetComponent<Image>(), pressColor = new Color(0.6f, 0.6f, 0.6f, 1) } };
        button.touchDown = new UnityEvent();
        button.touchDown.AddListener(() => target(false));
        button.touchUp = new UnityEvent();
        button.touchUp.AddListener(() => target(true));
        g.SetActive(true);
        return button;
    }

    /// <summary>
    /// Start point i stands at x = 30 i: the hero on a ledge, or hanging from a bar, with the
    /// platform to land on ahead of it and the landing markers on that platform.
    /// </summary>
    public static Vector3 StartPosition(int i) { return new Vector3(30 * i, 10, 0); }
    /// <summary>Start point 0 is high above its platform, so that the tutorial's pauses fit in the flight.</summary>
    static readonly float[] platformTop = { -0.5f, 8.5f, 8 }, markerFrom = { 5, 3, 3 }, markerTo = { 11, 7, 5.5f };
    public static float PlatformTop(int i) { return platformTop[i]; }
    /// <summary>
    /// The marker range is offset by 30 per start point. For point 1, MarkerMin is 30 + 3 = 33 and
    /// MarkerMax is 30 + 7 = 37, on a platform top of 8.5. For point 0 the range is 5 to 11 on a
    /// top of -0.5, 10.5 below the start's height of 10.
    /// </summary>
    public static float MarkerMin(int i) { return 30 * i + markerFrom[i]; }
    public static float MarkerMax(int i) { return 30 * i + markerTo[i]; }

    static void StartPoint(modification mod, int i)
    {
        Vector3 start = StartPosition(i);
        mod.levelPosition[i] = start;
        // All three start points get the same rotation, 180.
        mod.levelRotation[i] = 180;
        mod.isHandBur[i] = barStart[i];
        // A bar point gets an empty object 1.706 above the start; for point 1 that is (30, 11.706,
        // 0). A ledge runs from x - 2 to x + 0.3 with its top 0.05 below the start; for point 0
        // that is -2 to 0.3 with top 9.95.
        if (barStart[i]) Obj("bar" + i, null).transform.position = start + new Vector3(0, 1.706f, 0);
        else Platform("ledge" + i, start.x - 2, start.x + 0.3f, start.y - 0.05f);
        // The platform reaches 1.5 before the first marker and 2 past the last. For point 1 it
        // runs from 31.5 to 39 at height 8.5, so both markers lie on it.
        Platform("platform" + i, MarkerMin(i) - 1.5f, MarkerMax(i) + 2, PlatformTop(i));
        mod.minSucDot[i] = Obj("minSucDot" + i, null);
        // The two marker objects stand at the ends of the range, at the platform's top height.
        mod.minSucDot[i].transform.position = new Vector3(MarkerMin(i), PlatformTop(i), 0);
        mod.maxSucDot[i] = Obj("maxSucDot" + i, null);
        mod.maxSucDot[i].transform.position = new Vector3(MarkerMax(i), PlatformTop(i), 0);
    }

    static void Platform(string name, float fromX, float toX, float top)
    {
        GameObject g = Obj(name, null, typeof(BoxCollider));
        g.tag = "plt";
        // The box is 1 high and centred half a unit below top, so its upper face lies at top. For
        // example, ground is centred at (50, -20.5) with size 300 × 1 × 2.
        g.transform.position = new Vector3((fromX + toX) / 2, top - 0.5f, 0);
        g.GetComponent<BoxCollider>().size = new Vector3(toX - fromX, 1, 2);
    }

    /// <summary>Bone i: name, parent bone, place when standing at the origin facing +x.</summary>
    static readonly (string name, int parent, Vector3 at)[] bones =
    {
        ("hero", -1, new Vector3(0, 0, 0)), ("pelvis", -1, new Vector3(0, 1, 0)), ("spine", 1, new Vector3(0, 1.2f, 0)),
        ("chest", 2, new Vector3(0, 1.4f, 0)), ("neck", 3, new Vector3(0, 1.55f, 0)), ("head", 4, new Vector3(0, 1.7f, 0)),
        ("leftArm", 3, new Vector3(0, 1.45f, 0.2f)), ("leftForearm", 6, new Vector3(0, 1.2f, 0.2f)), ("leftHand", 7, new Vector3(0, 1, 0.2f)),
        ("rightArm", 3, new Vector3(0, 1.45f, -0.2f)), ("rightForearm", 9, new Vector3(0, 1.2f, -0.2f)), ("rightHand", 10, new Vector3(0, 1, -0.2f)),
        ("leftThigh", 1, new Vector3(0, 0.95f, 0.1f)), ("leftShin", 12, new Vector3(0, 0.5f, 0.1f)), ("leftFoot", 13, new Vector3(0, 0.08f, 0.1f)),
        ("leftToe", 14, new Vector3(0.12f, 0.04f, 0.1f)), ("rightThigh", 1, new Vector3(0, 0.95f, -0.1f)), ("rightShin", 16, new Vector3(0, 0.5f, -0.1f)),
        ("rightFoot", 17, new Vector3(0, 0.08f, -0.1f)), ("rightToe", 18, new Vector3(0.12f, 0.04f, -0.1f)), ("crown", 5, new Vector3(0, 1.85f, 0)),
    };
    /// <summary>
    /// Indices into bones for pelvis, chest, head, both arms and forearms, and both thighs and
    /// shins: eleven in all. rigidbodyPartRagdoll follows this order.
    /// </summary>
    static readonly int[] ragdollBodies = { 1, 3, 5, 6, 7, 9, 10, 12, 13, 16, 17 };
    public const float heroMass = 10;
    /// <summary>The pelvis is turned so that its down axis, along which the jump pushes, points up and ahead.</summary>
    public const float pelvisTurn = 150;

    static GameObject Hero(int skin)
    {
        gameManager hero = Obj("hero" + skin, null).AddComponent<gameManager>();
        GameObject model = Obj("model", hero.transform, typeof(Animator), typeof(SkinnedMeshRenderer));
        hero.heroAnimator = model.GetComponent<Animator>();
        // The animated skeleton hangs under model. A second, flat copy of the bones is built under
        // ragdoll, which stays inactive.
        hero.transformPart = Body(hero.transform, model.transform, false);
        Transform ragdoll = Obj("ragdoll", hero.transform).transform;
        hero.transformPartRagdoll = Body(ragdoll, ragdoll, true);
        hero.rigidbodyPartRagdoll = ragdollBodies.Select(i => hero.transformPartRagdoll[i].GetComponent<Rigidbody>()).ToArray();
        ragdoll.gameObject.SetActive(false);
        // By index in bones: 1 is the pelvis, 5 the head, 18 the right foot and 19 the right toe.
        hero.tazHero = hero.transformPart[1];
        hero.headHero = hero.transformPart[5];
        hero.rightStopaHero = hero.transformPart[18];
        hero.rightPalecHero = hero.transformPart[19];
        // The pelvis gets a kinematic rigidbody of heroMass and a fallCollision that points back
        // to this gameManager.
        hero.rigidbodyTaz = hero.tazHero.gameObject.AddComponent<Rigidbody>();
        hero.rigidbodyTaz.mass = heroMass;
        hero.rigidbodyTaz.isKinematic = true;
        hero.tazHero.gameObject.AddComponent<fallCollision>().mainClass = hero;
        windUpClip clip = model.AddComponent<windUpClip>();
        clip.animator = hero.heroAnimator;
        // Elements 12 and 16 are the left and right thighs, which windUpClip bends.
        clip.thighs = new[] { hero.transformPart[12], hero.transformPart[16] };
        // The prefab's root is inactive; levelManager clones it and turns the clone on.
        hero.gameObject.SetActive(false);
        return hero.gameObject;
    }

    static Transform[] Body(Transform root, Transform boneParent, bool ragdoll)
    {
        Transform[] parts = new Transform[bones.Length];
        parts[0] = root;
        for (int i = 1; i < bones.Length; i++)
        {
            // A ragdoll puts every bone directly under root. The animated body nests each bone
            // under its parent bone, and the pelvis, whose parent is -1, goes under boneParent.
            Transform parent = ragdoll ? root : bones[i].parent < 0 ? boneParent : parts[bones[i].parent];
            GameObject bone = Obj(bones[i].name, parent);
            // The pelvis is turned before its children exist. Each child then gets a world
            // position from the table, so the turn does not move them.
            if (i == 1) bone.transform.rotation = Quaternion.Euler(0, 0, pelvisTurn);
            bone.transform.position = bones[i].at;
            parts[i] = bone.transform;
            // Each ragdoll body bone gets a 0.2 cube collider and a kinematic rigidbody.
            if (ragdoll && ragdollBodies.Contains(i)) { Collider(bone, new Vector3(0.2f, 0.2f, 0.2f), "Untagged"); bone.AddComponent<Rigidbody>().isKinematic = true; }
        }
        if (!ragdoll)
        {
            // Both feet and the right toe get colliders tagged "succes"; the chest and head get
            // untagged ones.
            Collider(parts[14].gameObject, new Vector3(0.25f, 0.1f, 0.12f), "succes");
            Collider(parts[18].gameObject, new Vector3(0.25f, 0.1f, 0.12f), "succes");
            Collider(parts[19].gameObject, new Vector3(0.1f, 0.06f, 0.1f), "succes");
            Collider(parts[3].gameObject, new Vector3(0.3f, 0.6f, 0.4f), "Untagged");
            Collider(parts[5].gameObject, new Vector3(0.25f, 0.25f, 0.25f), "Untagged");
        }
        return parts;
    }

    static void Collider(GameObject bone, Vector3 size, string tag)
    {
        // Adds a box collider of the given size and sets the object's tag.
        bone.AddComponent<BoxCollider>().size = size;
        bone.tag = tag;
    }
}

/// <summary>
/// Stands for the hero's wind-up animation clip, which the engine would play: while the wind-up is
/// asked for and the jump is not, the knees bend (30 degrees a second, to 30 degrees); then they
/// straighten.
/// </summary>
public class windUpClip : MonoBehaviour
{
    public Animator animator;
    public Transform[] thighs;
    float bend;

    void Update()
    {
        // The target is 30 while either wind-up bool is set and jumpBack is not; otherwise it is
        // 0.
        float target = (animator.GetBool("jumpPosBack") || animator.GetBool("jumpPosForward")) && !animator.GetBool("jumpBack") ? 30 : 0;
        // Moves at most 30 degrees a second. At 60 frames a second that is 0.5 degrees a frame, so
        // a full bend takes 60 frames.
        float step = Mathf.Clamp(target - bend, -30 * Time.deltaTime, 30 * Time.deltaTime);
        // Once bend has reached the target, nothing is rotated.
        if (step == 0) return;
        bend += step;
        // Rotate turns each thigh about its own z axis. A negative step straightens the knees back
        // towards 0.
        foreach (Transform thigh in thighs) thigh.Rotate(new Vector3(0, 0, 1), step);
    }
}
