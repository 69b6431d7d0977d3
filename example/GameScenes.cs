// The host's part for the game's start: the scenes the build knows (what Unity's scene files are),
// each a minimal set of objects made with the Unity API, built inactive, wired as the scene wires
// them, then activated. No art (blank placeholder sprites) and no rooms but Mahdiyar's.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Scene builders that each create one or more root objects inactive through Make with a null
/// parent, fill the behaviours' public fields with the objects and components those behaviours use,
/// then call Activate on each root only after its wiring is complete.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Binds each scene name to the method that builds it; a name passed to SceneManager.LoadScene
    /// must match one of these five strings exactly, as Program's first load of SplashLevel does,
    /// so this must run once before that first load.
    /// </summary>
    public static void AddAll()
    {
        Player.AddScene("SplashLevel", BuildSplash);
        Player.AddScene("MenuLevel", BuildMenu);
        // The loading scene needs only its manager, so its builder is written inline: one root
        // holding LoadingLevelManagerScript, activated at once.
        Player.AddScene("LoadingLevel", () => Activate(Make<LoadingLevelManagerScript>("Loading", null).gameObject));
        Player.AddScene("StartVideoLevel", BuildStartVideo);
        Player.AddScene("GameLevel", BuildGame);
    }

    // A new object; a root (no parent) starts inactive, to be wired and then activated.
    public static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        // Deactivating before any component is added means behaviours added while wiring get their
        // enable and start calls only once Activate runs, by which time their fields hold the
        // wired objects.
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent.transform);
        // This sets the world position, not one relative to the parent, and always puts z at 0;
        // for example Make("Fade", mainCamera, 0, 0) lands at world (0, 0, 0), ten units along z
        // from a camera at -10. Callers that need another z set the position again afterwards.
        go.transform.position = new Vector3(x, y, 0);
        // For a root the active argument is ignored, since only Activate turns roots on; a child
        // made with active true still stays inactive in the hierarchy while its root is inactive.
        if (parent != null) go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the added component rather than the object, so callers reach the object through its
    /// gameObject property.
    /// </summary>
    public static T Make<T>(string name, GameObject parent, float x = 0, float y = 0, bool active = true) where T : Component
    {
        return Make(name, parent, x, y, active).AddComponent<T>();
    }

    /// <summary>
    /// Buttons always sit at the world origin and get an Image beside the Button; no click handlers
    /// are attached here.
    /// </summary>
    public static Button MakeButton(string name, GameObject parent, bool active = true)
    {
        GameObject go = Make(name, parent, 0, 0, active);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// Every sprite wraps a blank 1×1 texture with its pivot at the centre, so the name is the only
    /// thing that tells two sprites apart; two calls with the same name still give two distinct
    /// Sprite objects.
    /// </summary>
    public static Sprite Art(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// Each call adds another AudioSource, so two calls on one object give it two sources. The clip
    /// is silent, mono, 44100 Hz and seconds × 44100 samples long: 60 seconds gives 2,646,000
    /// samples and 0.5 gives 22,050.
    /// </summary>
    public static AudioSource Sound(GameObject go, float seconds = 1, bool loop = false)
    {
        var source = go.AddComponent<AudioSource>();
        source.loop = loop;
        source.clip = AudioClip.Create(go.name, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    public static void Activate(GameObject root) { root.SetActive(true); }

    /// <summary>
    /// AnimationEventClip sends LoadMenuLevel to the splash object's behaviours once its Update
    /// calls have counted two seconds of frame time.
    /// </summary>
    static void BuildSplash()
    {
        var splash = Make<SplashFadeOutAnimationEventScript>("StudioSplash", null);
        AnimationEventClip.Add(splash.gameObject, "LoadMenuLevel", 2);
        Activate(splash.gameObject);
    }

    /// <summary>
    /// Same pattern as the splash, with LoadGameEvent sent after five seconds.
    /// </summary>
    static void BuildStartVideo()
    {
        var video = Make<StartVideoScript>("StartVideo", null);
        AnimationEventClip.Add(video.gameObject, "LoadGameEvent", 5);
        Activate(video.gameObject);
    }

    /// <summary>
    /// The menu and the music manager are separate roots; every menu child is made before Activate
    /// so the menu script starts with all its fields set.
    /// </summary>
    static void BuildMenu()
    {
        GameObject root = Make("Menu", null);
        var menu = root.AddComponent<FirstMenuScript>();
        // Panels and dialogs start inactive, and their own buttons are made as their children, so
        // those buttons stay hidden until the panel or dialog is shown.
        menu.informationPanel = Make("informationPanel", root, active: false);
        menu.settingButton = MakeButton("settingButton", root);
        menu.sideMenuCloseButton = MakeButton("sideMenuCloseButton", root, false);
        menu.informationButton = MakeButton("informationButton", root);
        menu.informationSiteButton = MakeButton("informationSiteButton", menu.informationPanel);
        menu.soundButton = MakeButton("soundButton", root);
        menu.playButton = MakeButton("playButton", root);
        menu.newGameButton = MakeButton("newGameButton", root);
        menu.starButton = MakeButton("starButton", root);
        menu.gamePadButton = MakeButton("gamePadButton", root);
        menu.exitDialogGameObject = Make("exitDialog", root, active: false);
        menu.exitDialogOkButton = MakeButton("exitDialogOkButton", menu.exitDialogGameObject);
        menu.exitDialogNoButton = MakeButton("exitDialogNoButton", menu.exitDialogGameObject);
        menu.newGameDialogGameObject = Make("newGameDialog", root, active: false);
        menu.newGameDialogOkButton = MakeButton("newGameDialogOkButton", menu.newGameDialogGameObject);
        menu.newGameDialogNoButton = MakeButton("newGameDialogNoButton", menu.newGameDialogGameObject);
        // Both sprite pairs here are blank and told apart only by name.
        menu.bigStartNewGameButtonSprite = Art("bigStartNewGameButton");
        menu.sideMenuAnimator = Make<Animator>("sideMenu", root);
        menu.soundButtonSprite = Art("soundButton");
        menu.soundMuteButtonSprite = Art("soundMuteButton");
        // The 60-second source at volume 0.8 and the sound controller script share this one
        // object.
        GameObject menuMusic = Make("menuMusic", root);
        Sound(menuMusic, 60).volume = 0.8f;
        menu.menuMusicTurnSoundOnOrOfControllerScript = menuMusic.AddComponent<TurnSoundOnOrOffControllerScript>();
        Activate(root);

        // Its own root, so that DontDestroyOnLoad keeps it across scene loads.
        GameObject music = Make("MusicManager", null);
        // The manager root gets its own one-second source, apart from the 60-second sources on its
        // baseMusic and puzzleMusic children.
        Sound(music);
        var manager = music.AddComponent<MusicManagerScript>();
        manager.baseMusicGameObject = Make("baseMusic", music);
        manager.puzzleMusicGameObject = Make("puzzleMusic", music);
        Sound(manager.baseMusicGameObject, 60);
        Sound(manager.puzzleMusicGameObject, 60);
        Activate(music);
    }

    // Mahdiyar's room with the game's managers; the rooms' camera points lie side by side along x.
    public static void BuildGame()
    {
        // Everything below hangs under this one root, so loading another scene destroys it all
        // together; it is wired while inactive and activated on the last line.
        GameObject root = Make("Game", null);
        var game = root.AddComponent<GameManagerScript>();

        // Make puts the camera at z 0, so the position is set again to z -10, back from the z 0
        // plane where every other object is made. The MainCamera tag is what Camera.main looks up,
        // which Program uses to turn tap coordinates into screen points.
        GameObject mainCamera = Make("Main Camera", root);
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();
        var cameraScript = mainCamera.AddComponent<CameraScript>();
        // The blur component sits on the camera but starts disabled.
        game._cameraBlurImageEffect = mainCamera.AddComponent<Blur>();
        game._cameraBlurImageEffect.enabled = false;

        GameObject character = Make("Character", root, 0, -2.5f);
        // Two separate looping half-second sources on the character, each from its own Sound call.
        Sound(character, 0.5f, true);
        Sound(character, 0.5f, true);
        // The 1 × 3 box centred on the character at (0, -2.5) spans x -0.5 to 0.5 and y -4 to -1
        // in world space.
        var body = character.AddComponent<BoxCollider2D>();
        body.size = new Vector2(1, 3);
        var characterScript = character.AddComponent<CharacterScript>();
        characterScript.collider2DComponnent = body;
        // An empty array instead of null, so code looping over it sees zero items.
        characterScript.puzzle10ObjectItemGameObjectsForActivate = new GameObject[0];
        // TargetPoint starts at the character's position but is a child of the root, not of the
        // character, so moving the character does not move it.
        characterScript.targetPointTransform = Make("TargetPoint", root, 0, -2.5f).transform;
        // The three character looks are children at the character's own position, with only the
        // inside look active; their animators below are stored in the order inside, outside,
        // prayer room.
        cameraScript.inSideCharacterGameObject = Make("InSideCharacter", character, 0, -2.5f);
        cameraScript.outSideCharacterGameObject = Make("OutSideCharacter", character, 0, -2.5f, false);
        cameraScript.prayerRoomCharacterGameObject = Make("PrayerRoomCharacter", character, 0, -2.5f, false);
        characterScript.characterAnimators = new[] {
            cameraScript.inSideCharacterGameObject.AddComponent<Animator>(),
            cameraScript.outSideCharacterGameObject.AddComponent<Animator>(),
            cameraScript.prayerRoomCharacterGameObject.AddComponent<Animator>() };

        cameraScript.fadeSpriteRenderer = Make<SpriteRenderer>("Fade", mainCamera, 0, 0);
        // White with alpha 0, so the fade sprite starts fully transparent.
        cameraScript.fadeSpriteRenderer.color = new Color(1, 1, 1, 0);
        cameraScript.characterTransform = character.transform;
        cameraScript.targetTransform = characterScript.targetPointTransform;
        cameraScript.mahdiyarRoomCameraPointTransform = Make("MahdiyarRoomPoint", root, 0).transform;
        // Points gives three transforms per room at left + 40, left + 20 and left, in the order
        // Right, Middle, Left: HalAndKitchen gets 70, 50, 30, OutHome 130, 110, 90 and PrayerRoom
        // 190, 170, 150, so the groups never overlap; the single points below continue from 220 to
        // 340 in steps of 20.
        cameraScript.level1HalAndKitchenCameraPointTransforms = Points(root, "HalAndKitchen", 30);
        cameraScript.level2OutHomeCameraPointTransforms = Points(root, "OutHome", 90);
        cameraScript.level3PrayerRoomCameraPointTransforms = Points(root, "PrayerRoom", 150);
        cameraScript.schoolCameraPoint = Make("SchoolPoint", root, 220).transform;
        cameraScript.classRoomCameraPointTransform = Make("ClassRoomPoint", root, 240).transform;
        cameraScript.puzzleBTHCameraPoint = Make("PuzzleBTHPoint", root, 260).transform;
        cameraScript.puzzleOloomCameraPoint = Make("PuzzleOloomPoint", root, 280).transform;
        cameraScript.puzzleMorghCameraPoint = Make("PuzzleMorghPoint", root, 300).transform;
        cameraScript.puzzleMilkCameraPoint = Make("PuzzleMilkPoint", root, 320).transform;
        cameraScript.puzzlePaintCameraPoint = Make("PuzzlePaintPoint", root, 340).transform;

        // The puzzle camera sits at y 100, far above the rooms, and starts inactive; its z is set
        // again to -10 because Make puts it at 0.
        GameObject puzzleCamera = Make("PuzzleCamera", root, 0, 100, false);
        puzzleCamera.transform.position = new Vector3(0, 100, -10);
        game._puzzleCamera = puzzleCamera.AddComponent<Camera>();
        game._puzzleCameraAnimator = puzzleCamera.AddComponent<Animator>();
        // A 40 × 2 box at y 94 spans x -20 to 20 and y 93 to 95, six units below the puzzle
        // camera's centre.
        var outBound = Make<BoxCollider2D>("PuzzleOutBound", root, 0, 94);
        outBound.size = new Vector2(40, 2);
        game._puzzleCameraOutBoundCollider2D = outBound;
        game._puzzleCanvasGameObject = Make("PuzzleCanvas", root, active: false);
        game._puzzleExitButton = MakeButton("puzzleExitButton", root, false);
        game._puzzleLibraryBagGameObject = Make("PuzzleLibraryBag", root, active: false);
        // Every puzzle is an inactive child of the puzzle camera at its position (0, 100), so each
        // shows only while both it and the camera are active.
        game._puzzle10ObjectGameObject = Make("Puzzle10Object", puzzleCamera, 0, 100, false);
        game._puzzleCakeGameObject = Make("PuzzleCake", puzzleCamera, 0, 100, false);
        game._puzzleFerGameObject = Make("PuzzleFer", puzzleCamera, 0, 100, false);
        game._puzzleMathGameObject = Make("PuzzleMath", puzzleCamera, 0, 100, false);
        game._puzzleLibraryGameObject = Make("PuzzleLibrary", puzzleCamera, 0, 100, false);
        game._puzzleMilkDeviceGameObject = Make("PuzzleMilkDevice", puzzleCamera, 0, 100, false);
        game._puzzleAudioDeviceGameObject = Make("PuzzleAudioDevice", puzzleCamera, 0, 100, false);

        game._characterScript = characterScript;
        game._cameraScript = cameraScript;
        game._levelTargetTransform = Make("LevelTarget", root).transform;
        // The write sound lives on the game root itself, with a one-second silent clip.
        game._writeAudioSource = Sound(root);
        game._usableItemNameText = Make<Text>("usableItemName", root);
        game._normalDialogText = Make<Text>("normalDialogText", root);
        game._dialogManagerScript = Make<DialogManagerScript>("DialogManager", root);
        // The dialog object starts hidden and carries the Text for its lines; Program prints that
        // text whenever the object is active and the text has changed.
        game._dialogManagerScript.dialogGameObject = Make("Dialog", root, active: false);
        game._dialogManagerScript.dialogText = game._dialogManagerScript.dialogGameObject.AddComponent<Text>();
        game._hintButton = MakeButton("hintButton", root, false);
        // The hint manager has its own object, but its fill image is a child of the hint button,
        // so the fill is hidden whenever the button is.
        Make<HintButtonManagerScript>("HintManager", root).onImage = Make<Image>("hintFill", game._hintButton.gameObject);
        game._inventoryGameObject = Make("Inventory", root);
        game._inventoryScript = BuildInventory(game._inventoryGameObject);
        BuildNoteBook(root, game);
        BuildPauseMenu(root);
        Make<Level1ManagerScript>("Level1Manager", root);
        Make<TouchManager>("TouchManager", root);

        // The sleep object at (2, -1.5) is tagged touchable, and its 3 × 1.5 box spans x 0.5 to
        // 3.5 and y -2.25 to -0.75.
        var sleep = Make<MahdiyarRoomMahdiyarSleepScript>("MahdiyarSleep", root, 2, -1.5f);
        sleep.tag = "TouchableGameObjectTag";
        sleep.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(3, 1.5f);

        var save = Make<SaveManagerScript>("SaveManager", root);
        // Fills every public GameObject[] field of the save manager with an empty array through
        // reflection, so none stays null without naming each field; fields of other types are left
        // as they are.
        foreach (var field in typeof(SaveManagerScript).GetFields())
            if (field.FieldType == typeof(GameObject[])) field.SetValue(save, new GameObject[0]);
        // The cow stands at x 100, between the OutHome points at 90 and 110.
        save._cowAnimator = Make<Animator>("Cow", root, 100, -2);
        Activate(root);
    }

    /// <summary>
    /// Index 0 is the rightmost point and index 2 the leftmost, since the array lists Right,
    /// Middle, Left.
    /// </summary>
    static Transform[] Points(GameObject root, string room, float left)
    {
        return new[] { Make(room + "Right", root, left + 40).transform, Make(room + "Middle", root, left + 20).transform, Make(room + "Left", root, left).transform };
    }

    static InventoryManagerScript BuildInventory(GameObject inventory)
    {
        var manager = inventory.AddComponent<InventoryManagerScript>();
        manager.audioSourceComponent = Sound(inventory);
        manager.inventoryItemSFXAudioSource = Sound(inventory);
        manager.inventoryPanelGameObject = Make("inventoryPanel", inventory, active: false);
        // Made with new GameObject and an explicit RectTransform rather than Make, so the cast
        // below holds; it is parented but given no position or activity of its own, and it stays
        // hidden under the inactive panel.
        var content = new GameObject("inventoryContent", typeof(RectTransform));
        content.transform.SetParent(manager.inventoryPanelGameObject.transform);
        manager.inventoryContentPanelRectTransform = (RectTransform)content.transform;
        // The item template is built from its component types and hung under an inactive Prefabs
        // object, so the template itself never shows; its InventoryItemScript is linked to the
        // LayoutElement created with it.
        var item = new GameObject("inventoryItem", typeof(RectTransform), typeof(Image), typeof(LayoutElement));
        item.transform.SetParent(Make("Prefabs", inventory, active: false).transform);
        item.AddComponent<InventoryItemScript>().layoutElementComponent = item.GetComponent<LayoutElement>();
        manager.inventoryItemRectTransformPrefab = (RectTransform)item.transform;
        manager.openInventoryButtonSprite = Art("openInventoryButton");
        manager.closeInventoryButtonSprite = Art("closeInventoryButton");
        manager.backwardInventoryButton = MakeButton("backwardInventoryButton", inventory);
        // The forward button starts hidden while the backward one starts visible.
        manager.forwardInventoryButton = MakeButton("forwardInventoryButton", inventory, false);
        return manager;
    }

    static void BuildNoteBook(GameObject root, GameManagerScript game)
    {
        game._noteBookButton = MakeButton("noteBookButton", root);
        game._noteBookGlowGameObject = Make("noteBookGlow", root, active: false);
        game._noteBookGameObject = Make("NoteBook", root, active: false);
        var noteBook = game._noteBookGameObject.AddComponent<NoteBookScript>();
        noteBook.nextButton = MakeButton("noteBookNextButton", game._noteBookGameObject);
        noteBook.preButton = MakeButton("noteBookPreButton", game._noteBookGameObject);
        // Ten story pages, story0 to story9, all inactive children of the notebook, which is
        // itself inactive at first.
        noteBook.storyGameObjects = new GameObject[10];
        for (int page = 0; page < noteBook.storyGameObjects.Length; page++)
            noteBook.storyGameObjects[page] = Make("story" + page, game._noteBookGameObject, active: false);
        // The catcher button's script holds both the button it sits on and the notebook object it
        // belongs to.
        Button catcher = MakeButton("noteBookCatcherButton", game._noteBookGameObject);
        var catcherScript = catcher.gameObject.AddComponent<NoteBookRaycastCatcherButtonScript>();
        catcherScript.button = catcher;
        catcherScript.noteBookGameObject = game._noteBookGameObject;
    }

    static void BuildPauseMenu(GameObject root)
    {
        // The pause menu's buttons are children of the game root, not of the PauseMenu object, so
        // deactivating PauseMenu alone does not hide them.
        var pause = Make<PuaseMenuScript>("PauseMenu", root);
        pause.pauseButton = MakeButton("pauseButton", root);
        pause.menuButton = MakeButton("menuButton", root);
        pause.soundButton = MakeButton("pauseSoundButton", root);
        pause.questionButton = MakeButton("questionButton", root);
        pause.closeMenuButton = MakeButton("closeMenuButton", root, false);
        pause.helpImageButton = MakeButton("helpImageButton", root, false);
        // New blank sprites with the same names as the menu scene's, but distinct objects from
        // them.
        pause.soundButtonSprite = Art("soundButton");
        pause.soundMuteButtonSprite = Art("soundMuteButton");
        pause.sideMenuAnimator = Make<Animator>("pauseSideMenu", root);
    }
}

// What an animation clip's event is to Unity: the host sends the event (SendMessage) when its time is up.
public class AnimationEventClip : MonoBehaviour
{
    public string eventName;
    public float seconds;
    /// <summary>
    /// Frame time counted by Update; it stops growing once it reaches seconds.
    /// </summary>
    float elapsed;

    /// <summary>
    /// Each call adds another clip, so one object can carry several timed events.
    /// </summary>
    public static void Add(GameObject go, string eventName, float seconds)
    {
        var clip = go.AddComponent<AnimationEventClip>();
        clip.eventName = eventName;
        clip.seconds = seconds;
    }

    void Update()
    {
        // The first test stops elapsed from growing once the event has fired, so it fires at most
        // once: with seconds 2 and frames of 0.5 s, elapsed goes 0.5, 1, 1.5, 2 and the message
        // goes out on the fourth Update. With seconds 0 or less it never fires, since 0 < seconds
        // is false from the start.
        if (elapsed < seconds && (elapsed += Time.deltaTime) >= seconds) SendMessage(eventName);
    }
}
