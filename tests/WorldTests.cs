/*
 * Drives the game level end to end through xUnit facts: each test loads the GameLevel scene, feeds
 * input through the shared Player helper (taps, clicks, touches, pointer events and simulated
 * seconds), then asserts on static game state in GameManagerScript, CameraScript,
 * SaveManagerScript, NoteBookScript and PlayerPrefs. Most tests call WokenUp before Load so the
 * level starts past the sleeping opening. The tests that skip it check behaviour before waking.
 * Scene items are built with Item, switched on with Activate and given one Player.Frame before any
 * click. Use wraps a click plus a run of simulated time, so an item's delayed action has finished
 * before the asserts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game world.
public class WorldTests : GameTest
{
    /// <summary>
    /// Each of these three properties reads the current static script again on every access, so
    /// they follow whichever scene the last Load built.
    /// </summary>
    static CameraScript Cam { get { return GameManagerScript.cameraScript; } }
    static Transform Character { get { return GameManagerScript.characterScript.transform; } }
    /// <summary>
    /// The tests read index 0 as the walking step sound and index 1 as the running one.
    /// </summary>
    static AudioSource[] Steps { get { return GameManagerScript.characterScript.GetComponents<AudioSource>(); } }

    [Fact]
    public void TappingTheSleepingBoyWakesHimUp()
    {
        // No WokenUp here, so the level starts with the boy still asleep.
        Load("GameLevel");
        Tap(new Vector3(2, -1.5f));
        // The 1.6 seconds lets the wake-up finish before the sleeping object is checked for
        // removal and the playable character for presence.
        Player.Run(1.6f);
        Assert.NotNull(Find("Character"));
        Assert.Null(Find("MahdiyarSleep"));
        Assert.Equal(5, Lines(16).Count);
        // Waking up is expected to mark save state 0 as active.
        Assert.True(SaveManagerScript.IsActivateState(0));
    }

    [Fact]
    public void WalkFacesItsWayAndStopsNearTheTarget()
    {
        WokenUp();
        Load("GameLevel");
        Tap(new Vector3(6, -2.5f));
        Player.Run(0.5f);
        // Half a second into the walk toward x = 6 the character is only part of the way there,
        // between 2.4 and 2.8.
        Assert.InRange(Character.position.x, 2.4f, 2.8f);
        Assert.True(GameManagerScript.characterScript.characterAnimators[0].GetBool("IsInWalk"));
        Assert.True(Steps[0].isPlaying);
        Assert.True(Character.localScale.x < 0);
        Player.Run(1.5f);
        // The walk ends short of the tapped x = 6, anywhere from 5.6 to 6, and the walking sound
        // and animator flag both stop.
        Assert.InRange(Character.position.x, 5.6f, 6f);
        Assert.False(Steps[0].isPlaying);
        Assert.False(GameManagerScript.characterScript.characterAnimators[0].GetBool("IsInWalk"));
        // The stopping position is expected to be written to PlayerPrefs at once.
        Assert.Equal(Character.position.x, PlayerPrefs.GetFloat("lastXPosition"));

        // Switching the simulated platform to Android makes the game read touches instead of the
        // mouse for the next move.
        Player.platform = RuntimePlatform.Android;
        Player.Touch(Camera.main.WorldToScreenPoint(new Vector3(0, -2.5f)), TouchPhase.Began);
        Player.Run(0.5f);
        // Starting from 5.6 to 6 and heading to x = 0, half a second leaves the character between
        // 3 and 3.6.
        Assert.InRange(Character.position.x, 3f, 3.6f);
        Assert.True(Character.localScale.x > 0);
    }

    [Fact]
    public void DoubleClickRuns()
    {
        WokenUp();
        Load("GameLevel");
        // Two taps on the same point in a row count as a double click, which starts the running
        // sound (Steps[1]) instead of the walking one.
        Tap(new Vector3(-8, -2.5f));
        Tap(new Vector3(-8, -2.5f));
        Player.Run(0.5f);
        Assert.True(Steps[1].isPlaying);
        Assert.InRange(Character.position.x, -4.6f, -4f);
    }

    [Fact]
    public void ForbiddenPlacesAndPuzzleRoomsStopTheWalk()
    {
        WokenUp();
        // AddScene swaps in a custom GameLevel build with a wall collider at x = 3 tagged
        // ForbiddenToBeColliderTag, between the character and the target.
        Player.AddScene("GameLevel", () =>
        {
            GameScenes.BuildGame();
            var wall = GameScenes.Make<BoxCollider2D>("Wall", Find("Game"), 3, -2.5f);
            wall.tag = "ForbiddenToBeColliderTag";
        });
        Load("GameLevel");
        Tap(new Vector3(6, -2.5f));
        Player.Run(1.5f);
        // The walk halts between 1.5 and 2, short of the wall's x = 3.
        Assert.InRange(Character.position.x, 1.5f, 2f);
        // A hundred repeated taps plus five more seconds must still not push the character through
        // the wall.
        for (int i = 0; i < 100; i++) Tap(new Vector3(6, -2.5f));
        Player.Run(5);
        Assert.InRange(Character.position.x, 1.5f, 2f);

        // Inside a puzzle room, taps are expected not to move the character at all, even a short
        // distance.
        Cam.GoToPuzzleBTH();
        float x = Character.position.x;
        Tap(new Vector3(x + 3, Character.position.y));
        Player.Run(0.5f);
        Assert.Equal(x, Character.position.x);
    }

    [Fact]
    public void EveryRoomPlacesCameraAndCharacter()
    {
        WokenUp();
        Load("GameLevel");
        // Each tuple holds a camera state, whether that state counts as a puzzle room, and the
        // prefix of a room-specific character object, or null where none is checked.
        var rooms = new[] { (1, false, "InSide"), (2, false, "InSide"), (3, true, null), (4, true, null), (5, true, null), (6, true, null),
                            (7, false, "PrayerRoom"), (8, false, "OutSide"), (9, true, null), (10, false, "OutSide"), (11, true, null) };
        foreach (var (state, puzzleRoom, variant) in rooms)
        {
            // Every state change must also save the state number and the camera's x to PlayerPrefs
            // and move the character onto the camera's target transform.
            Cam.GoToState(state);
            Assert.Equal(state, Cam.curState);
            Assert.Equal(puzzleRoom, GameManagerScript.isInPuzzleRoom);
            Assert.Equal(state, PlayerPrefs.GetInt("lastState"));
            Assert.Equal(Cam.transform.position.x, PlayerPrefs.GetFloat("lastXPosition"));
            Assert.Equal(Cam.targetTransform.position, Character.position);
            if (variant != null) Assert.NotNull(Find(variant + "Character"));
        }
        // After the last entry (state 11) the camera sits at x = 240 and the regular Character
        // object is not found.
        Assert.Equal(240, Cam.transform.position.x);
        Assert.Null(Find("Character"));
    }

    [Fact]
    public void HallFollowsTheCharacterWithinBoundsAndGreetsOnce()
    {
        WokenUp();
        Load("GameLevel");
        // Entering the hall is expected to start a two-line greeting.
        Cam.GoToHalAndKitchen();
        Assert.Equal(2, Lines(6).Count);
        float right = Cam.transform.position.x;
        // The tap point is 8.5 units left of the camera's position on entry, so the character
        // walks left and the camera has to follow.
        Tap(new Vector3(right - 8.5f, -2.5f));
        Player.Run(3);
        // While following, the camera stays 1 to 1.3 units to the right of the character.
        Assert.InRange(Cam.transform.position.x, Character.position.x + 1, Character.position.x + 1.3f);
        // Moving the character to x = 0 puts it past the hall's left edge, so after one frame the
        // camera is clamped at 30 + 160/18, about 38.889, checked to three decimals.
        Character.position = new Vector3(0, -2.5f);
        Player.Frame();
        Assert.Equal(30 + 160f / 18, Cam.transform.position.x, 3);

        // Leaving and coming back must not replay the greeting, so no lines appear this time.
        Cam.GoToMahdiyarRoom();
        Cam.GoToHalAndKitchen();
        Assert.Empty(Lines(1));
    }

    [Fact]
    public void FadeRunsItsActionAtFullFade()
    {
        WokenUp();
        Load("GameLevel");
        bool done = false;
        Cam.FadeOutIn(() => done = true);
        // 89 frames is too early and 91 is late enough, so the callback must fire at about the
        // 90th frame of the fade-out, when the screen is fully covered.
        Player.Run(89 * Player.FrameTime);
        Assert.False(done);
        Player.Run(2 * Player.FrameTime);
        Assert.True(done);
        Assert.True(Cam.isInFullFadeScreen);
        Assert.Equal(1, Cam.fadeSpriteRenderer.color.a);
        // A quarter second after the action, the full-fade flag is cleared; 1.5 seconds more
        // brings the overlay alpha back to 0 within three decimals.
        Player.Run(0.25f);
        Assert.False(Cam.isInFullFadeScreen);
        Player.Run(1.5f);
        Assert.Equal(0, Cam.fadeSpriteRenderer.color.a, 3);
    }

    [Fact]
    public void RoomsRefuseBeforeWakingUp()
    {
        // Without WokenUp, each of the three room changes below is refused and the camera stays in
        // the starting room.
        Load("GameLevel");
        Cam.GoToHalAndKitchen();
        Cam.GoToOutHome(0);
        Cam.GoToPuzzleBTH();
        Assert.Equal(CameraScript.STATE_MAHDIYAR_ROOM, Cam.curState);
    }

    [Fact]
    public void PuzzleFrameOpensAndClosesWithTheExitButton()
    {
        WokenUp();
        Load("GameLevel");
        // Opening this puzzle hides the inventory, turns on the blur effect and sets the
        // StartPuzzle animator flag.
        GameManagerScript.StartOrEndPuzzle10Object(true);
        Player.Frame();
        Assert.Null(Find("Inventory"));
        Assert.True(GameManagerScript.cameraBlurImageEffect.enabled);
        Assert.True(GameManagerScript.puzzleCameraAnimator.GetBool("StartPuzzle"));
        Assert.NotNull(Find("PuzzleCanvas"));
        Assert.NotNull(Find("Puzzle10Object"));
        // The exit button sets EndPuzzle at once, but isInPuzzle only clears between 0.45 and 0.55
        // seconds later, after which the puzzle objects and exit button are gone and the inventory
        // returns.
        Player.Click(Find("puzzleExitButton"));
        Assert.True(GameManagerScript.puzzleCameraAnimator.GetBool("EndPuzzle"));
        Player.Run(0.45f);
        Assert.True(GameManagerScript.isInPuzzle);
        Player.Run(0.1f);
        Assert.False(GameManagerScript.isInPuzzle);
        Assert.NotNull(Find("Inventory"));
        Assert.False(GameManagerScript.cameraBlurImageEffect.enabled);
        Assert.Null(Find("PuzzleCamera"));
        Assert.False(GameManagerScript.puzzle10ObjectGameObject.activeSelf);
        Assert.Null(Find("puzzleExitButton"));

        // The notebook button still works once the puzzle has closed, and opening the notebook
        // counts as being in a puzzle room.
        Player.Click(Find("noteBookButton"));
        Assert.NotNull(Find("NoteBook"));
        Assert.True(GameManagerScript.isInPuzzleRoom);
    }

    [Fact]
    public void ExitButtonLeavesEachPuzzleRoom()
    {
        WokenUp();
        Load("GameLevel");
        // Each pair is a puzzle room state and the state its exit button is expected to lead to;
        // for example, leaving state 3 lands in state 1.
        var ways = new[] { (3, 1), (6, 8), (5, 8), (4, 11), (9, 10) };
        foreach (var (room, next) in ways)
        {
            Cam.GoToState(room);
            Player.Frame();
            Player.Click(Find("puzzleExitButton"));
            // 3.5 seconds covers the transition before the new state is read.
            Player.Run(3.5f);
            Assert.Equal(next, Cam.curState);
        }
        // After the last exit, the exit button is expected to be hidden.
        Assert.Null(Find("puzzleExitButton"));
    }

    [Fact]
    public void TouchesGoToTheTaggedColliderAndFollowThePointer()
    {
        WokenUp();
        Load("GameLevel");
        // Both objects get colliders, but only the first carries TouchableGameObjectTag, so a
        // press on the second one must select nothing.
        var piece = GameScenes.Make<DraggableClass>("Piece", Find("Game"), -4, 1);
        var plain = GameScenes.Make<DraggableClass>("Plain", Find("Game"), -7, 1);
        piece.tag = "TouchableGameObjectTag";
        piece.gameObject.AddComponent<BoxCollider2D>();
        plain.gameObject.AddComponent<BoxCollider2D>();
        Player.Frame();
        Player.MouseDown(Camera.main.WorldToScreenPoint(new Vector3(-7, 1)));
        Player.Frame();
        Assert.Null(GameManagerScript.curItemSelected);
        Player.MouseUp(Camera.main.WorldToScreenPoint(new Vector3(-7, 1)));
        Player.Frame();

        // Pressing at x = -4.2 grabs the piece 0.2 left of its center at x = -4.
        Player.MouseDown(Camera.main.WorldToScreenPoint(new Vector3(-4.2f, 1)));
        Player.Frame();
        Assert.Same(piece, GameManagerScript.curItemSelected);
        Player.MouseMove(Camera.main.WorldToScreenPoint(new Vector3(-2.2f, 2)));
        Player.Frame();
        // The grab offset is kept while dragging: pointer at (-2.2, 2) plus the offset (0.2, 0)
        // places the piece at (-2, 2). Unity's Vector3 == compares with a small tolerance, so
        // float rounding does not fail the check.
        Assert.True(new Vector3(-2, 2) == piece.transform.position);
        Player.MouseUp(Camera.main.WorldToScreenPoint(new Vector3(-2.2f, 2)));
        Player.Frame();
        Assert.Null(GameManagerScript.curItemSelected);

        // In puzzle mode, pieces tagged Puzzle10ObjectItemTag under the puzzle camera, here at y =
        // 101, are expected to be hit-tested through that camera instead of the main one.
        GameManagerScript.StartOrEndPuzzle10Object(true);
        piece.tag = "Puzzle10ObjectItemTag";
        piece.transform.SetParent(GameManagerScript.puzzleCamera.transform);
        piece.transform.position = new Vector3(2, 101);
        Player.platform = RuntimePlatform.Android;
        Player.Touch(GameManagerScript.puzzleCamera.WorldToScreenPoint(new Vector3(2, 101)), TouchPhase.Began);
        Player.Frame();
        Assert.Same(piece, GameManagerScript.curItemSelected);
        Player.Touch(GameManagerScript.puzzleCamera.WorldToScreenPoint(new Vector3(3, 102)), TouchPhase.Moved);
        Player.Frame();
        // The touch began exactly on the piece, so there is no offset and the piece lands exactly
        // on the moved touch point.
        Assert.True(new Vector3(3, 102) == piece.transform.position);
        Player.Touch(GameManagerScript.puzzleCamera.WorldToScreenPoint(new Vector3(3, 102)), TouchPhase.Ended);
        Player.Frame();
        Assert.Null(GameManagerScript.curItemSelected);
    }

    /// <summary>
    /// Test-only usable item whose click removes it straight away, used to check RemoveTheObject's
    /// fade and destroy.
    /// </summary>
    class RemovableItem : UsableItemClass
    {
        protected override void OnClick() { RemoveTheObject(); }
    }

    [Fact]
    public void UsableItemClicksLongClicksAndActsOnArrival()
    {
        WokenUp();
        Load("GameLevel");
        // Item builds a usable item of the given type and name at the given x.
        var pencil = Item<MahdiyarRoomPencilCaseUsableItemScript>("PencilCase", 4);
        var removable = Item<RemovableItem>("Removable", -4);
        Activate(pencil, removable);
        Player.Frame();
        GameObject button = pencil.usableGameObjectButton.gameObject;
        GameManagerScript.usableItemNameText.text = "PencilCase";
        // Pressing and then leaving the button clears the shown item name without acting.
        Player.PointerDown(button);
        Player.PointerExit(button);
        Assert.Equal("", GameManagerScript.usableItemNameText.text);
        GameManagerScript.usableItemNameText.text = "PencilCase";
        // Holding for 0.75 seconds is a long press; it also clears the name text, and releasing
        // afterwards must not send the character walking.
        Player.PointerDown(button);
        Player.Run(0.75f);
        Assert.Equal("", GameManagerScript.usableItemNameText.text);
        Player.PointerUp(button);
        Assert.False(GameManagerScript.haveLevelTarget);

        // A plain click first walks the character to the item at x = 4, so item 102 is still
        // missing after 0.3 seconds and present by 0.9, by which time the pencil case object is
        // gone.
        Player.Click(button);
        Player.Run(0.3f);
        Assert.False(GameManagerScript.inventoryManagerScript.HasItem(102));
        Player.Run(0.6f);
        Assert.True(GameManagerScript.inventoryManagerScript.HasItem(102));
        Assert.Null(Find("PencilCase"));

        // The button disappears at once, and within 0.4 seconds the graphic has faded to zero
        // alpha and the object is destroyed.
        Player.Click(removable.usableGameObjectButton.gameObject);
        Assert.Null(Find("RemovableButton"));
        Player.Run(0.4f);
        Assert.True(removable.graphicGameObjectSpriteRenderer.color.a <= 0);
        Assert.Null(Find("Removable"));
    }

    [Fact]
    public void DoorsAndWaysTakeTheirRooms()
    {
        WokenUp();
        Load("GameLevel");
        var door = Item<MahdiyarRoomDoorUsableItemScript>("MahdiyarRoomDoor", -3);
        var back = Item<HalAndKitchenDoorForMahdiyarRoomUsableItemScript>("HallDoor", 64);
        var outside = Item<HalAndKitchenOutHomeUsableItemScript>("OutDoor", 62);
        // Each door gets an audio source so the test can check that the door sound plays while the
        // room changes.
        door.audioSourceComponent = GameScenes.Sound(door.gameObject, 10);
        back.audioSourceComponent = GameScenes.Sound(back.gameObject, 10);
        outside.audioSourceComponent = GameScenes.Sound(outside.gameObject, 10);
        var bathExit = GameScenes.Make<PuzzleBTHExitButton>("BTHExit", Find("Game"));
        bathExit.exitButton = GameScenes.MakeButton("bathExitButton", Find("Game"));
        var loomBack = GameScenes.Make<PuzzleOloomBackButtonScript>("LoomBack", Find("Game"));
        loomBack.button = GameScenes.MakeButton("loomBackButton", Find("Game"));
        Activate(door, back, outside);
        Player.Frame();

        // Before Saved(1), the bedroom door only answers with one dialog line and the state stays
        // the same.
        Player.Click(door.usableGameObjectButton.gameObject);
        Assert.Single(Lines(1.5f));
        Assert.Equal(CameraScript.STATE_MAHDIYAR_ROOM, Cam.curState);
        Saved(1);
        // After Saved(1) the same door leads to the hall within five seconds, with its sound
        // playing.
        Player.Click(door.usableGameObjectButton.gameObject);
        Player.Run(5);
        Assert.True(door.audioSourceComponent.isPlaying);
        Assert.Equal(CameraScript.STATE_HAL_AND_KITCHEN, Cam.curState);

        Player.Click(back.usableGameObjectButton.gameObject);
        Player.Run(5);
        Assert.Equal(CameraScript.STATE_MAHDIYAR_ROOM, Cam.curState);
        Cam.GoToHalAndKitchen();
        Player.Click(outside.usableGameObjectButton.gameObject);
        Player.Run(5);
        Assert.Equal(CameraScript.STATE_OUT_HOME, Cam.curState);

        // The bath exit changes the state straight away, while the loom back button needs 3.5
        // seconds before the classroom state is reached.
        Cam.GoToPuzzleBTH();
        Player.Click(bathExit.exitButton.gameObject);
        Assert.Equal(CameraScript.STATE_HAL_AND_KITCHEN, Cam.curState);
        Cam.GoToPuzzleOloom();
        Player.Click(loomBack.button.gameObject);
        Player.Run(3.5f);
        Assert.Equal(CameraScript.STATE_CLASS_ROOM, Cam.curState);

        var classWay = Item<ClassRoomUsableItemScript>("ClassRoomWay", 222, -1.67f);
        var classDoor = Item<ClassRoomDoorUsableItemScript>("ClassRoomDoor", 240);
        Activate(classWay, classDoor);
        Player.Frame();
        // Two round trips check that the class door and the way back can each be used more than
        // once.
        for (int i = 0; i < 2; i++)
        {
            Use(classDoor, 3.5f);
            Assert.Equal(CameraScript.STATE_SCHOOL, Cam.curState);
            Use(classWay, 5);
            Assert.Equal(CameraScript.STATE_CLASS_ROOM, Cam.curState);
        }
    }

    /// <summary>
    /// Clicks the item's button, then runs enough simulated time for the walk and the item's action
    /// to finish.
    /// </summary>
    static void Use(UsableItemClass item, float seconds)
    {
        Player.Click(item.usableGameObjectButton.gameObject);
        Player.Run(seconds);
    }

    [Fact]
    public void PickUpsGoIntoTheInventory()
    {
        WokenUp();
        Load("GameLevel");
        var car = Item<MahdiyarRoomCarUsableItemScript>("Car", 1);
        var ard = Item<HalAndKitchenArdAndOilUsableItemScript>("Ard", 2);
        var oil = Item<HalAndKitchenArdAndOilUsableItemScript>("Oil", 3);
        // Both ingredients share one script; clearing isArd makes the second copy act as the oil.
        oil.isArd = false;
        var wheat = Item<HalAndKitchenWheatBagUsableItem>("WheatBag", 4);
        var cake = Item<HalAndKitchenCakeOnTableUsableItem>("Cake", 5);
        var egg = Item<PuzzleMorghPickUpEggUsableItemScript>("Egg", 6);
        // The egg and milk scripts read their own renderer fields, so these are pointed at the
        // graphic the Item helper made.
        egg.spriteRendererComponent = egg.graphicGameObjectSpriteRenderer;
        var milk = Item<PuzzleMilkMilkUsableItemScript>("Milk", 7);
        milk.spriteRendereComponent = milk.childSpriteRendereComponent = milk.graphicGameObjectSpriteRenderer;
        Activate(car, ard, oil, wheat, cake, egg, milk);
        Player.Frame();
        foreach (UsableItemClass item in new UsableItemClass[] { car, ard, oil, wheat, cake }) Use(item, 0.5f);
        Assert.True(Level1ManagerScript.mahdiyarRoomCarCatched && Level1ManagerScript.ardIsCatched && Level1ManagerScript.oilIsCatched);
        // Taking these five items is expected to activate save state 7 and remove the wheat bag
        // object.
        Assert.True(SaveManagerScript.IsActivateState(7));
        Assert.Null(Find("WheatBag"));

        // The egg is used once before MorghMoved and once after, checking ids 106 and 105 right
        // after each use.
        Use(egg, 0.1f);
        Assert.False(GameManagerScript.inventoryManagerScript.HasItem(106));
        Level2ManagerScript.MorghMoved();
        Use(egg, 0.1f);
        Assert.False(GameManagerScript.inventoryManagerScript.HasItem(105));
        // The milk item leads back to the outside state within 4.5 seconds; by the end both pickup
        // objects are gone and all six listed ids are in the inventory.
        Use(milk, 4.5f);
        Assert.Equal(CameraScript.STATE_OUT_HOME, Cam.curState);
        Assert.Null(Find("Egg"));
        Assert.Null(Find("Milk"));
        foreach (int id in new[] { 101, 103, 104, 106, 107, 108 })
            Assert.True(GameManagerScript.inventoryManagerScript.HasItem(id), "item " + id);
    }

    [Fact]
    public void StoryPagesGoIntoTheNoteBook()
    {
        WokenUp();
        // Page 4 is added before the scene loads, so the later check over pages 1 to 8 includes
        // one page that did not come from these items.
        NoteBookScript.AddPage(4);
        Load("GameLevel");
        var shahid1 = Item<ShahidStoryUsableItemScript>("Shahid1", 1);
        var shahid2 = Item<ShahidStoryUsableItemScript>("Shahid2", 2);
        shahid2.isShahid2 = true;
        UsableItemClass[] items = { shahid1, shahid2, Item<FarmUsableItemScript>("Farm", 3), Item<LohTahgdirUsableItem>("Loh", 4),
            Item<PirNeshinUsableItemScript>("PirNeshin", 5), Item<WhiteBoardUsableItemScript>("WhiteBoard", 6), Item<BadKonakUsableItemScript>("BadKonak", 7) };
        var mehrab = Item<MehrabUsableItemScript>("Mehrab", 8);
        Activate(items);
        Activate(mehrab);
        Player.Frame();
        // The Mehrab item is expected to hide itself as soon as it is activated.
        Assert.Null(Find("Mehrab"));
        foreach (UsableItemClass item in items) Use(item, 0.5f);
        for (int page = 1; page <= 8; page++) Assert.True(NoteBookScript.IsPageAdded(page), "page " + page);
        // Every story item used here must end up inactive.
        Assert.All(items, item => Assert.False(item.gameObject.activeSelf));
    }

    [Fact]
    public void BoxAndDeskOpenOnlyWithWhatTheyNeed()
    {
        WokenUp();
        Load("GameLevel");
        var box = Item<MahdiyarRoomBoxUsableItemScript>("Box", 2);
        var desk = Item<HalAndKitchenDeskUsableItemScript>("Desk", 3);
        var car = Item<MahdiyarRoomCarUsableItemScript>("Car", 1);
        Activate(box, desk, car);
        Player.Frame();
        // With only the car taken, the box answers with one dialog line and opens no puzzle.
        Use(car, 0.5f);
        Player.Click(box.usableGameObjectButton.gameObject);
        Assert.Single(Lines(3.5f));
        Assert.False(GameManagerScript.isInPuzzle);
        // Three of the desk's flags are set but milkIsCatched is not, so the desk still refuses.
        Level1ManagerScript.ardIsCatched = Level1ManagerScript.oilIsCatched = Level1ManagerScript.eggIsCatched = true;
        Player.Click(desk.usableGameObjectButton.gameObject);
        Assert.Single(Lines(1));
        Assert.False(GameManagerScript.isInPuzzle);

        // With the pencil case flag also set, the box opens the puzzle and takes item 101 (the
        // car) out of the inventory.
        Level1ManagerScript.mahdiyarRoomPencilCaseCatched = true;
        Use(box, 0.5f);
        Assert.NotNull(Find("Puzzle10Object"));
        Assert.False(GameManagerScript.inventoryManagerScript.HasItem(101));
        Player.Click(Find("puzzleExitButton"));
        Player.Run(0.6f);
        Level1ManagerScript.milkIsCatched = true;
        // Once milk is set, the desk opens the cake puzzle and adds notebook page 0.
        Use(desk, 0.5f);
        Assert.NotNull(Find("PuzzleCake"));
        Assert.True(NoteBookScript.IsPageAdded(0));

        // Loaded again in the same session: the box wants the car and the pencil case again.
        WokenUp();
        // Loading again resets the catch flags, so the box refuses once more.
        Load("GameLevel");
        box = Item<MahdiyarRoomBoxUsableItemScript>("Box", 2);
        Activate(box);
        Player.Frame();
        Player.Click(box.usableGameObjectButton.gameObject);
        Assert.Single(Lines(3.5f));
        Assert.False(GameManagerScript.isInPuzzle);
    }

    [Fact]
    public void PuzzleOpenersMotherAndCalendar()
    {
        WokenUp();
        Load("GameLevel");
        var oven = Item<HalAndKitchenFerUsableItemScript>("Oven", 1);
        var library = Item<MahdiyarRoomLibraryUsableItem>("Library", 2);
        var mathsBook = Item<MahdiyarRoomMathNoteBookUsableItemScript>("MathsBook", 3);
        var maths = Item<PuzzleMathUsableItemScript>("Maths", 4);
        var milkDevice = Item<PuzzleMilkPuzzleMilkDeviceUsableItem>("MilkDevice", 5);
        var audioDevice = Item<PrayerRoomPuzzleAudioDeviceUsableItemScript>("AudioDevice", 6);
        var mother = Item<HalAndKitchenMotherUsableItemScript>("Mother", -2);
        var calendar = Item<MahdiyarRoomTaghvimUsableItemScript>("Calendar", -1);
        // The calendar's close button sits inside BigTaghvim, which starts inactive so that
        // opening it can be checked.
        calendar.bigTaghvimButton = GameScenes.MakeButton("bigTaghvimButton", GameScenes.Make("BigTaghvim", Find("Game"), active: false));
        Activate(oven, library, mathsBook, maths, milkDevice, audioDevice, mother, calendar);
        Player.Frame();
        // Casting one element to UsableItemClass gives the tuple array a common element type for
        // all six item types.
        var opened = new[] { (oven, "PuzzleFer"), (library, "PuzzleLibrary"), (mathsBook, "PuzzleMath"), (maths, "PuzzleMath"),
                             ((UsableItemClass)milkDevice, "PuzzleMilkDevice"), (audioDevice, "PuzzleAudioDevice") };
        foreach (var (item, puzzle) in opened)
        {
            Use(item, 1);
            // Comparing names through ?. reports a missing puzzle as a null name instead of
            // throwing.
            Assert.Equal(puzzle, Find(puzzle)?.name);
            Player.Click(Find("puzzleExitButton"));
            Player.Run(0.6f);
        }
        // Using the maths book is expected to remove it from the scene.
        Assert.Null(Find("MathsBook"));

        Player.Click(mother.usableGameObjectButton.gameObject);
        // Talking to the mother gives three lines, activates save state 3 and adds notebook page
        // 9.
        Assert.Equal(3, Lines(14).Count);
        Assert.True(SaveManagerScript.IsActivateState(3));
        Assert.True(NoteBookScript.IsPageAdded(9));

        // The calendar shows BigTaghvim and counts as a puzzle room; its big button closes both
        // again.
        Use(calendar, 0.5f);
        Assert.NotNull(Find("BigTaghvim"));
        Assert.True(GameManagerScript.isInPuzzleRoom);
        Player.Click(calendar.bigTaghvimButton.gameObject);
        Assert.Null(Find("BigTaghvim"));
        Assert.False(GameManagerScript.isInPuzzleRoom);
    }

    [Fact]
    public void InventoryAddsTogglesAndClosesItself()
    {
        WokenUp();
        Load("GameLevel");
        InventoryManagerScript inventory = GameManagerScript.inventoryManagerScript;
        Sprite car = GameScenes.Art("car"), box = GameScenes.Art("box");
        GameManagerScript.usableItemNameText.text = "Car";
        // Adding an item plays both inventory sounds, opens the panel and puts the sprite in the
        // first slot.
        inventory.AddInventoryItem(new InventoryContent(101, car, "Car"));
        Assert.True(inventory.inventoryItemSFXAudioSource.isPlaying);
        Assert.True(inventory.audioSourceComponent.isPlaying);
        Assert.NotNull(Find("inventoryPanel"));
        Transform content = inventory.inventoryContentPanelRectTransform;
        Assert.Same(car, content.GetChild(0).GetComponent<Image>().sprite);
        Player.Frame();
        // After one frame the slot's minimum width is set to an integer fifteenth of the screen
        // width.
        Assert.Equal(Screen.width / 15, content.GetChild(0).GetComponent<LayoutElement>().minWidth);

        // Replacing keeps the slot but swaps id and sprite; removing empties the content panel
        // after a frame.
        inventory.ReplaceInventoryItem(101, new InventoryContent(109, box, "Box"));
        Assert.True(inventory.HasItem(109) && !inventory.HasItem(101));
        Assert.Same(box, content.GetChild(0).GetComponent<Image>().sprite);
        inventory.RemoveIntentoryItem(109);
        Player.Frame();
        Assert.False(inventory.HasItem(109));
        Assert.Equal(0, content.childCount);

        // The panel stays open through 4.8 seconds and is closed by 5.1, so it closes itself about
        // five seconds after opening.
        Player.Run(4.8f);
        Assert.NotNull(Find("inventoryPanel"));
        Player.Run(0.3f);
        Assert.Null(Find("inventoryPanel"));
        // While the panel is closed the backward button shows closeInventoryButtonSprite; clicking
        // it opens the panel and switches to openInventoryButtonSprite.
        Assert.Same(inventory.closeInventoryButtonSprite, inventory.backwardInventoryButton.image.sprite);
        Player.Click(Find("backwardInventoryButton"));
        Assert.NotNull(Find("inventoryPanel"));
        Assert.Same(inventory.openInventoryButtonSprite, inventory.backwardInventoryButton.image.sprite);
        Player.Click(Find("forwardInventoryButton"));
        Assert.Null(Find("inventoryPanel"));

        // A separate toggle is wired to the real panel; one click must show its close object and
        // open the panel.
        var toggle = GameScenes.Make<InventoryButtonScript>("InventoryButton", Find("Game"));
        toggle.inventoryButton = GameScenes.MakeButton("inventoryButton", Find("Game"));
        toggle.openGameObject1 = toggle.openGameObject2 = GameScenes.Make("open", Find("Game"));
        toggle.closeGameObject = GameScenes.Make("close", Find("Game"), active: false);
        toggle.inventoryPanelGameObject = inventory.inventoryPanelGameObject;
        Player.Frame();
        Player.Click(toggle.inventoryButton.gameObject);
        Assert.NotNull(Find("close"));
        Assert.NotNull(Find("inventoryPanel"));
    }

    [Fact]
    public void NameTextClearsAfterASecond()
    {
        WokenUp();
        Load("GameLevel");
        GameManagerScript.inventoryManagerScript.AddInventoryItem(new InventoryContent(101, GameScenes.Art("car"), "Car"));
        GameManagerScript.usableItemNameText.text = "Car";
        // The item name is still shown at 0.9 seconds and gone by 1.1, so it clears about one
        // second after being set.
        Player.Run(0.9f);
        Assert.Equal("Car", GameManagerScript.usableItemNameText.text);
        Player.Run(0.2f);
        Assert.Equal("", GameManagerScript.usableItemNameText.text);
    }

    [Fact]
    public void DialogShowsForItsTime()
    {
        WokenUp();
        Load("GameLevel");
        // A two-second dialog is still up at 1.9 seconds and gone by 2.1.
        GameManagerScript.dialogManagerScript.DisplayDialog("hello", 2);
        Assert.Equal("hello", GameManagerScript.dialogManagerScript.dialogText.text);
        Player.Run(1.9f);
        Assert.NotNull(Find("Dialog"));
        Player.Run(0.2f);
        Assert.Null(Find("Dialog"));
    }

    [Fact]
    public void HintIsAllowedAfterItsTime()
    {
        WokenUp();
        Load("GameLevel");
        Image fill = Object.FindObjectsOfType<HintButtonManagerScript>()[0].onImage;
        // After 30 seconds the fill is about half, with hints still off and the hint button
        // hidden; by 61 seconds hints are allowed, so the level wait is about 60 seconds.
        Player.Run(30);
        Assert.Null(Find("hintButton"));
        Assert.False(HintButtonManagerScript.canHint);
        Assert.Equal(0.5f, fill.fillAmount, 1);
        Player.Run(31);
        Player.Frame();
        Assert.True(HintButtonManagerScript.canHint);

        // Starting a puzzle shows the hint button and resets canHint; it turns back on between 119
        // and 121 seconds, about 120 seconds in a puzzle, with the fill full.
        GameManagerScript.StartOrEndPuzzle10Object(true);
        Player.Frame();
        Assert.NotNull(Find("hintButton"));
        Assert.False(HintButtonManagerScript.canHint);
        Player.Run(119);
        Assert.False(HintButtonManagerScript.canHint);
        Player.Run(2);
        Assert.True(HintButtonManagerScript.canHint);
        Player.Frame();
        Assert.True(HintButtonManagerScript.canHint);
        Assert.Equal(1, fill.fillAmount);
    }

    [Fact]
    public void NoteBookKeepsPagesInOrderAndTurnsThem()
    {
        WokenUp();
        Load("GameLevel");
        // Page 6 is added twice, but the saved page count is 2, so a duplicate page is not counted
        // again.
        NoteBookScript.AddPage(6);
        NoteBookScript.AddPage(4);
        NoteBookScript.AddPage(6);
        Assert.Equal(2, PlayerPrefs.GetInt("noteBookMaxNumber"));
        // New pages light the notebook glow and play the writing sound; opening the notebook turns
        // the glow off.
        Assert.NotNull(Find("noteBookGlow"));
        Assert.True(GameManagerScript.writeAudioSource.isPlaying);

        Player.Click(Find("noteBookButton"));
        Player.Frame();
        Assert.Null(Find("noteBookGlow"));
        // The notebook opens on story4, the page added last; the previous and next buttons move
        // between story4 and story6.
        Assert.NotNull(Find("story4"));
        Player.Click(Find("noteBookPreButton"));
        Player.Click(Find("noteBookPreButton"));
        Assert.NotNull(Find("story6"));
        Assert.Null(Find("story4"));
        Player.Click(Find("noteBookNextButton"));
        Player.Click(Find("noteBookNextButton"));
        Assert.NotNull(Find("story4"));

        // A tap while the notebook is open does not move the character; the catcher button closes
        // the notebook and leaves puzzle-room mode.
        Tap(new Vector3(5, -2.5f));
        Player.Click(Find("noteBookCatcherButton"));
        Assert.Null(Find("NoteBook"));
        Assert.False(GameManagerScript.isInPuzzleRoom);
        // After closing, a tap at x = 5 walks the character there again, stopping between 4.6 and
        // 5.
        Tap(new Vector3(5, -2.5f));
        Player.Run(1.5f);
        Assert.InRange(Character.position.x, 4.6f, 5f);
    }
}
