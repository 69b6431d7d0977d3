/*
 * Solves each puzzle of the example through pointer input, with a wrong move in each, then checks
 * the saved state and the puzzle closing. LoadGame registers GameLevel so that
 * GameScenes.BuildGame runs and then the test's lambda adds the puzzle's scripts and parts, all
 * inside the load and before its frames. The lambda also writes the test's locals, and it runs
 * again on every later load of GameLevel in the same test, which refreshes them. Part builds
 * tagged, collidered sprites at world points, and Drag and Tap turn those points into screen
 * pixels through the camera showing them. Several tests play a second game after
 * PlayerPrefs.DeleteAll, and since the GameTest constructor does not run again, any static the
 * first game left carries over.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Every puzzle solved by input, with one wrong move, its state and its closing.
public class PuzzleTests : GameTest
{
    static GameObject Game { get { return Find("Game"); } }
    /// <summary>
    /// The first GameManagerScript in the loaded scene, so the build lambdas can reach its puzzle
    /// root objects.
    /// </summary>
    static GameManagerScript Manager { get { return UnityEngine.Object.FindObjectsOfType<GameManagerScript>()[0]; } }

    // GameLevel woken up, with what build adds wired before the scene's first frame.
    static void LoadGame(Action build)
    {
        WokenUp();
        // Replacing the GameLevel builder makes build run right after BuildGame inside
        // SceneManager.LoadScene, before Load's two frames.
        Player.AddScene("GameLevel", () => { GameScenes.BuildGame(); build(); });
        Load("GameLevel");
    }

    // A puzzle's part as a scene holds it: a sprite with a box collider of that size, tagged for touch.
    static T Part<T>(string name, GameObject parent, float x, float y, float size = 1, string tag = "TouchableGameObjectTag") where T : Component
    {
        // With the default size 1, the box collider added below covers x ± 0.5 and y ± 0.5 around
        // the point, so presses at the part's position hit it.
        GameObject go = GameScenes.Make(name, parent, x, y);
        go.tag = tag;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        // If T is already on the object (SpriteRenderer, BoxCollider2D, or Collider2D, which finds
        // the box) that component is returned; any other type is added, so Part<PolygonCollider2D>
        // leaves the object with both a box and a polygon collider.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Puzzle parts sit around y 100 and are seen through the puzzle camera while a puzzle is open;
    /// room objects go through the main camera.
    /// </summary>
    static Camera Eye { get { return GameManagerScript.isInPuzzle ? GameManagerScript.puzzleCamera : Camera.main; } }

    // Press at the first point, move through the others a frame each, hold, release.
    static void Drag(float hold, params Vector3[] path)
    {
        // One frame after the press, one frame for each further point, the hold, then the release
        // and one frame; with a single point and no hold, as Tap uses, that is a press frame and a
        // release frame.
        Player.MouseDown(Eye.WorldToScreenPoint(path[0]));
        Player.Frame();
        foreach (Vector3 point in path.Skip(1))
        {
            Player.MouseMove(Eye.WorldToScreenPoint(point));
            Player.Frame();
        }
        Player.Run(hold);
        Player.MouseUp(Eye.WorldToScreenPoint(path[path.Length - 1]));
        Player.Frame();
    }

    static void Tap(float x, float y) { Drag(0, new Vector3(x, y)); }

    static Puzzle10ObjectItemScript[] TidyRoom(out Puzzle10ObjectManager manager)
    {
        // The toys, ground and box are built under the game manager's Puzzle10Object root.
        GameObject puzzle = Manager._puzzle10ObjectGameObject;
        manager = puzzle.AddComponent<Puzzle10ObjectManager>();
        manager._boxGroundPolygonCollider = Part<PolygonCollider2D>("BoxGround", puzzle, 0, 99, 1, "Puzzle10ObjectBoxGroundTag");
        // The ground is an 8 × 4 rectangle around (0, 99), x from -4 to 4 and y from 97 to 101;
        // the tests expect drops inside it to stay and drops below it to return.
        manager._boxGroundPolygonCollider.points = new[] { new Vector2(-4, -2), new Vector2(4, -2), new Vector2(4, 2), new Vector2(-4, 2) };
        manager._boxPolygonCollider = Part<PolygonCollider2D>("Box", puzzle, 6, 99, 1, "Puzzle10ObjectBoxTag");
        var items = new[] { Part<Puzzle10ObjectItemScript>("Toy1", puzzle, -6, 103, 1, "Puzzle10ObjectItemTag"), Part<Puzzle10ObjectItemScript>("Toy2", puzzle, -3, 103, 1, "Puzzle10ObjectItemTag") };
        foreach (var item in items)
        {
            GameObject go = item.gameObject;
            // The box collider from Part is destroyed and a polygon collider added, and the
            // manager's collider array is built from these polygon colliders.
            Destroy(go.GetComponent<BoxCollider2D>());
            go.AddComponent<PolygonCollider2D>();
            // The shadow renderer is what the tests read for red on overlap and green once placed.
            item.whiteShadowSpriteRenderer = GameScenes.Make<SpriteRenderer>(go.name + "Shadow", go, go.transform.position.x, go.transform.position.y);
        }
        manager._puzzle10ObjectItemPolygonColliders = items.Select(i => i.GetComponent<PolygonCollider2D>()).ToArray();
        manager.puzzle10ObjectItemScripts = items;
        // Dirt and BoxButton are expected gone, and the inactive JaNamaz shown, once the room is
        // tidied.
        manager.mahdiyarRoomBackgroundDirtGameObject = GameScenes.Make("Dirt", Game);
        manager.mahdiyarRoomJaNamazGameObject = GameScenes.Make("JaNamaz", Game, active: false);
        manager.usableItemButtonGameObject = GameScenes.Make("BoxButton", Game);
        return items;
    }

    static void Destroy(UnityEngine.Object o) { UnityEngine.Object.Destroy(o); }

    [Fact]
    public void TidyRoomPlacesToysOnTheBoxGround()
    {
        Puzzle10ObjectItemScript[] toys = null;
        // The discard drops the manager; toys is filled when the builder runs inside LoadGame.
        LoadGame(() => toys = TidyRoom(out _));
        GameManagerScript.StartOrEndPuzzle10Object(true);
        Player.Frame();
        // A tap on the first toy is expected to turn it to 270°.
        Tap(-6, 103);
        Assert.Equal(270, toys[0].transform.rotation.eulerAngles.z, 3);
        // A drop at y 94.8, below the ground's lower edge at 97, sends the toy back to its start
        // at (-6, 103).
        Drag(0, new Vector3(-6, 103), new Vector3(-6, 94.8f));
        Assert.True(new Vector3(-6, 103) == toys[0].transform.position);
        // Toy1 at (-2, 99) and toy2 at (-1.5, 99) overlap, so toy2's shadow turns red; moving toy2
        // to (3, 98) leaves both on the ground apart, and both shadows turn green.
        Drag(0, new Vector3(-6, 103), new Vector3(-2, 99));
        Drag(0, new Vector3(-3, 103), new Vector3(-1.5f, 99));
        Assert.Equal(Color.red, toys[1].whiteShadowSpriteRenderer.color);
        Drag(0, new Vector3(-1.5f, 99), new Vector3(3, 98));
        Assert.Equal(Color.green, toys[0].whiteShadowSpriteRenderer.color);
        Assert.Equal(Color.green, toys[1].whiteShadowSpriteRenderer.color);
        // The win shows a single dialog line within 0.6 s and saves state 1; 0.5 s later the
        // puzzle is closed.
        Assert.Single(Lines(0.6f));
        Assert.True(SaveManagerScript.IsActivateState(1));
        Assert.Null(Find("Dirt"));
        Assert.Null(Find("BoxButton"));
        Assert.NotNull(Find("JaNamaz"));
        Player.Run(0.5f);
        Assert.False(GameManagerScript.isInPuzzle);
        Assert.False(GameManagerScript.puzzle10ObjectGameObject.activeSelf);

        // A new game in the same session: the toys move again.
        PlayerPrefs.DeleteAll();
        // Puzzle10ObjectManager.checkForWin keeps whatever the first win left, yet the rebuilt toy
        // must still stay where it is dropped.
        LoadGame(() => toys = TidyRoom(out _));
        GameManagerScript.StartOrEndPuzzle10Object(true);
        Player.Frame();
        Drag(0, new Vector3(-6, 103), new Vector3(-2, 99));
        Assert.True(new Vector3(-2, 99) == toys[0].transform.position);
    }

    [Fact]
    public void ExitPutsTheToysBack()
    {
        Puzzle10ObjectItemScript[] toys = null;
        LoadGame(() => toys = TidyRoom(out _));
        GameManagerScript.StartOrEndPuzzle10Object(true);
        Player.Frame();
        Tap(-6, 103);
        Drag(0, new Vector3(-6, 103), new Vector3(-2, 99));
        // Leaving by the exit button, with 0.6 s to close, is expected to undo the turn and the
        // move and to save nothing.
        Player.Click(Find("puzzleExitButton"));
        Player.Run(0.6f);
        Assert.True(new Vector3(-6, 103) == toys[0].transform.position);
        Assert.Equal(0, toys[0].transform.rotation.eulerAngles.z, 3);
        Assert.False(toys[0].isInCorrectPlace);
        Assert.False(SaveManagerScript.IsActivateState(1));
        // Reopened, the puzzle still sends a toy dropped off the ground back to its start.
        GameManagerScript.StartOrEndPuzzle10Object(true);
        Player.Frame();
        Drag(0, new Vector3(-6, 103), new Vector3(-6, 94.8f));
        Assert.True(new Vector3(-6, 103) == toys[0].transform.position);
    }

    [Fact]
    public void HintSolvesTheOpenPuzzleOnceAllowed()
    {
        LoadGame(() => TidyRoom(out _));
        GameManagerScript.StartOrEndPuzzle10Object(true);
        // Run(60) is 3600 frames: a hint asked for at 60 s does nothing, while one asked for at
        // 121.6 s in the puzzle solves it and saves state 1.
        Player.Run(60);
        Player.Click(Find("hintButton"));
        Player.Run(0.6f);
        Assert.False(SaveManagerScript.IsActivateState(1));
        Player.Run(61);
        Player.Click(Find("hintButton"));
        Player.Run(0.6f);
        Assert.True(SaveManagerScript.IsActivateState(1));
    }

    [Fact]
    public void OvenTimerBakesAtTwentyFortyAndBlinksOtherwise()
    {
        PuzzleFerManagerScript oven = null;
        LoadGame(() =>
        {
            GameObject puzzle = Manager._puzzleFerGameObject;
            oven = puzzle.AddComponent<PuzzleFerManagerScript>();
            // The minute hand's dial is centred at (-3, 100), the second hand's at (3, 100), and
            // the start button is at (0, 97).
            oven.puzzleFerMinutDegreeHandleScript = Part<PuzzleFerMinutDegreeHandleScript>("MinuteHand", puzzle, -3, 100);
            oven.puzzleFerSecondDegreeHandleScript = Part<PuzzleFerSecondDegreeHandleScript>("SecondHand", puzzle, 3, 100);
            oven.puzzleFerMinutDegreeHandleScript.secondTextMesh = GameScenes.Make<TextMesh>("MinuteText", puzzle);
            oven.puzzleFerSecondDegreeHandleScript.secondTextMesh = GameScenes.Make<TextMesh>("SecondText", puzzle);
            var start = Part<PuzzleFerStartButtonScript>("StartButton", puzzle, 0, 97);
            start.puzzleFerManagerScript = oven;
            start.audioSourceComponent = GameScenes.Sound(start.gameObject);
            // StartSprite, BakedCake, Fire and Error start inactive, and GameObject.Find sees only
            // active objects, so a Find on them tells whether the game has shown them.
            oven.startSpriteGameObject = GameScenes.Make("StartSprite", puzzle, active: false);
            oven.cakeState1GameObject = GameScenes.Make("RawCake", puzzle);
            oven.cakeState2GameObject = GameScenes.Make("BakedCake", puzzle, active: false);
            oven.fireGameObject = GameScenes.Make("Fire", puzzle, active: false);
            oven.errorSpriteGameObject = GameScenes.Make("Error", puzzle, active: false);
        });
        GameManagerScript.StartOrEndPuzzleFer(true);
        Player.Frame();
        // Dial gives the point 2 units from a dial's centre, at an angle taken clockwise from
        // straight up: Dial(-3, 117) is about (-1.22, 99.09), and Dial(3, 237) about (1.32,
        // 98.91).
        Vector3 Dial(float x, float degrees) => new Vector3(x + 2 * Mathf.Sin(degrees * Mathf.Deg2Rad), 100 + 2 * Mathf.Cos(degrees * Mathf.Deg2Rad));
        Drag(0, new Vector3(-3, 100), Dial(-3, 117));
        Tap(0, 97);
        // With only the minute hand set, the oven is expected to fail: over 72 frames (1.2 s)
        // Error is visible in 25 to 35 of them, about half, and state 6 is not saved.
        int blinks = 0;
        for (int i = 0; i < 72; i++, Player.Frame()) blinks += Find("Error") != null ? 1 : 0;
        Assert.InRange(blinks, 25, 35);
        Assert.False(SaveManagerScript.IsActivateState(6));

        // With the minute hand left at 117° and the second hand turned to 237°, the texts read 20
        // and 40.
        Drag(0, new Vector3(3, 100), Dial(3, 237));
        Assert.Equal("20", oven.puzzleFerMinutDegreeHandleScript.secondTextMesh.text);
        Assert.Equal("40", oven.puzzleFerSecondDegreeHandleScript.secondTextMesh.text);
        // The correct start shows StartSprite at once and Fire within 2 s, saves state 6, then
        // brings two dialog lines within 7.5 s, swaps in the baked cake and closes the puzzle.
        Tap(0, 97);
        Assert.NotNull(Find("StartSprite"));
        Player.Run(2);
        Assert.NotNull(Find("Fire"));
        Assert.True(SaveManagerScript.IsActivateState(6));
        Assert.Equal(2, Lines(7.5f).Count);
        Assert.True(oven.cakeState2GameObject.activeSelf);
        Assert.False(oven.cakeState1GameObject.activeSelf);
        Assert.False(GameManagerScript.isInPuzzle);
    }

    [Fact]
    public void MathsPiecesSnapOneToAPlace()
    {
        PuzzleMathManagerScript maths = null;
        LoadGame(() =>
        {
            GameObject puzzle = Manager._puzzleMathGameObject;
            maths = puzzle.AddComponent<PuzzleMathManagerScript>();
            maths.bestScoreGameObject = GameScenes.Make("BestScore", puzzle, active: false);
            // The places are Untagged, so only the pieces are touchable; Seven (id 1) starts below
            // Place1 (id 1), and Plus (id 2) below Place2.
            var places = new[] { Part<PuzzleMathNumberPlaceScript>("Place1", puzzle, -2, 101, 1, "Untagged"), Part<PuzzleMathNumberPlaceScript>("Place2", puzzle, 2, 101, 1, "Untagged") };
            var pieces = new[] { Part<PuzzleMathNumberOrCommandScript>("Seven", puzzle, -2, 97), Part<PuzzleMathNumberOrCommandScript>("Plus", puzzle, 2, 97) };
            for (int i = 0; i < 2; i++)
            {
                places[i].collider2DComponent = places[i].GetComponent<Collider2D>();
                pieces[i].collider2DComponent = pieces[i].GetComponent<Collider2D>();
                places[i].itemID = pieces[i].itemID = i + 1;
                // Each piece gets both places, so it can snap into either one.
                pieces[i].numberPlaces = places;
            }
            maths.puzzleMathNumberOrCommandScripts = pieces;
        });
        GameManagerScript.StartOrEndPuzzleMath(true);
        Player.Frame();
        PuzzleMathNumberOrCommandScript seven = maths.puzzleMathNumberOrCommandScripts[0], plus = maths.puzzleMathNumberOrCommandScripts[1];
        // Plus dropped near Place1 snaps to its centre (-2, 101), though the ids differ.
        Drag(0, new Vector3(2, 97), new Vector3(-2.2f, 101.3f));
        Assert.True(new Vector3(-2, 101) == plus.transform.position);
        // A drag from a snapped piece to far off leaves it in its place and still tied to it.
        Drag(0, new Vector3(-2, 101), new Vector3(-5, 94.5f));
        Assert.True(new Vector3(-2, 101) == plus.transform.position);
        Assert.NotNull(plus.lastTouchedNumberPlaceScript);
        // Seven dropped near Place1 while Plus holds it is not tied to it, and a drag from there
        // to far off leaves it at (-1.8, 101.2).
        Drag(0, new Vector3(-2, 97), new Vector3(-1.8f, 101.2f));
        Assert.Null(seven.lastTouchedNumberPlaceScript);
        Drag(0, new Vector3(-1.8f, 101.2f), new Vector3(-5, 94.5f));
        Assert.True(new Vector3(-1.8f, 101.2f) == seven.transform.position);
        // Plus moved to Place2 frees Place1 for Seven; with each piece on the place of its id,
        // BestScore shows, state 11 is saved within 1.6 s, and the puzzle closes 0.5 s later.
        Drag(0, new Vector3(-2, 101), new Vector3(2.2f, 100.8f));
        Drag(0, new Vector3(-1.8f, 101.2f), new Vector3(-2.1f, 101.1f));
        Assert.NotNull(Find("BestScore"));
        Player.Run(1.6f);
        Assert.True(SaveManagerScript.IsActivateState(11));
        Player.Run(0.5f);
        Assert.False(GameManagerScript.isInPuzzle);
    }

    [Fact]
    public void SchoolBagTakesTheBooksOnceAllArePlaced()
    {
        PuzzleLibraryManagerScript library = null;
        LoadGame(() =>
        {
            GameObject puzzle = Manager._puzzleLibraryGameObject;
            library = puzzle.AddComponent<PuzzleLibraryManagerScript>();
            library._boxGroundPolygonCollider = Part<PolygonCollider2D>("LibraryGround", puzzle, 0, 99, 1, "PuzzleLibraryGroundTag");
            library._boxGroundPolygonCollider.points = new[] { new Vector2(-4, -2), new Vector2(4, -2), new Vector2(4, 2), new Vector2(-4, 2) };
            // A book on the forbidden area at (6, 99) stays red.
            library._boxPolygonCollider2D = Part<PolygonCollider2D>("Forbidden", puzzle, 6, 99, 1, "PuzzleLibraryForbiddenTag");
            // Book1 to Book3 sit at x -3, 0 and 3, y 103, with collectID 1 to 3; the collider
            // array takes the BoxCollider2D that Part added.
            library.puzzleLibraryItemScripts = Enumerable.Range(1, 3).Select(i => Part<PuzzleLibraryItemScript>("Book" + i, puzzle, 3 * i - 6, 103, 1, "PuzzleLibraryItemTag")).ToArray();
            library._puzzleLibraryItemPolygonColliders = library.puzzleLibraryItemScripts.Select(b => b.GetComponent<BoxCollider2D>()).ToArray();
            for (int i = 0; i < 3; i++) library.puzzleLibraryItemScripts[i].collectID = i + 1;
            library._bagBook1ImageGameObject = GameScenes.Make("BagBook1", puzzle, active: false);
            library._bagBook2ImageGameObject = GameScenes.Make("BagBook2", puzzle, active: false);
            library._bagBook3ImageGameObject = GameScenes.Make("BagBook3", puzzle, active: false);
            // The help text is read after the books are placed.
            library.puzzleHelpText = GameScenes.Make<Text>("LibraryHelp", puzzle);
        });
        GameManagerScript.StartOrEndPuzzleLibrary(true);
        Player.Frame();
        SpriteRenderer second = library.puzzleLibraryItemScripts[1].GetComponent<SpriteRenderer>();
        // Book1 is placed at (-3, 99); book2 dropped at (-2.5, 99) overlaps it and goes red.
        Drag(0, new Vector3(-3, 103), new Vector3(-3, 99));
        Drag(0, new Vector3(0, 103), new Vector3(-2.5f, 99));
        Assert.Equal(Color.red, second.color);
        // The press at x -2.2 is 0.3 right of book2's centre; after the move to 6.3 the book rests
        // at (6, 99) on the forbidden area, still red, and a drop from there below the ground
        // sends it back to (6, 99).
        Drag(0, new Vector3(-2.2f, 99), new Vector3(6.3f, 99));
        Assert.Equal(Color.red, second.color);
        Drag(0, new Vector3(6, 99), new Vector3(0, 94.6f));
        Assert.True(new Vector3(6, 99) == second.transform.position);
        // With book2 moved to (0, 99) and book3 placed at (3, 99), no books overlap, so book2
        // turns green.
        Drag(0, new Vector3(6, 99), new Vector3(0, 99));
        Drag(0, new Vector3(3, 103), new Vector3(3, 99));
        Assert.Equal(Color.green, second.color);
        Player.Frame();
        Assert.NotEqual("", library.puzzleHelpText.text);
        // Tapping each placed book puts it in the bag: BagBook3 shows, one dialog line follows,
        // state 8 is saved, and the puzzle closes.
        foreach (float x in new[] { -3f, 0f, 3f }) Tap(x, 99);
        Assert.NotNull(Find("BagBook3"));
        Assert.Single(Lines(1));
        Assert.True(SaveManagerScript.IsActivateState(8));
        Player.Run(0.5f);
        Assert.False(GameManagerScript.isInPuzzle);

        // A new game in the same session: the books are placed again, then wait to be put in the bag.
        PlayerPrefs.DeleteAll();
        // Load runs the builder from LoadGame again, so library refers to the rebuilt puzzle;
        // PuzzleLibraryManagerScript.shouldCatched is not reset between the two games.
        WokenUp();
        Load("GameLevel");
        GameManagerScript.StartOrEndPuzzleLibrary(true);
        Player.Frame();
        foreach (float x in new[] { -3f, 0f, 3f }) Drag(0, new Vector3(x, 103), new Vector3(x, 99));
        Assert.True(new Vector3(3, 99) == library.puzzleLibraryItemScripts[2].transform.position);
        // Placed but not tapped into the bag, the books leave state 8 unsaved after a second.
        Player.Run(1);
        Assert.False(SaveManagerScript.IsActivateState(8));
    }

    /// <summary>
    /// Builds the milk device the way the maths puzzle is built: two parts below two untagged
    /// places, ids matching by index, each part allowed in either place.
    /// </summary>
    static PuzzleMilkDeviceManagerScript MilkDevice()
    {
        GameObject puzzle = Manager._puzzleMilkDeviceGameObject;
        var device = puzzle.AddComponent<PuzzleMilkDeviceManagerScript>();
        var places = new[] { Part<PuzzleMilkDeviceDevicePlaceScript>("MilkPlace1", puzzle, -2, 101, 1, "Untagged"), Part<PuzzleMilkDeviceDevicePlaceScript>("MilkPlace2", puzzle, 2, 101, 1, "Untagged") };
        device.puzzleDeviceDeviceScripts = new[] { Part<PuzzleMilkDeviceDeviceScript>("MilkPart1", puzzle, -2, 97), Part<PuzzleMilkDeviceDeviceScript>("MilkPart2", puzzle, 2, 97) };
        for (int i = 0; i < 2; i++)
        {
            PuzzleMilkDeviceDeviceScript part = device.puzzleDeviceDeviceScripts[i];
            places[i].collider2DComponent = places[i].GetComponent<Collider2D>();
            part.collider2DComponent = part.GetComponent<Collider2D>();
            part.spriteRendererComponent = part.GetComponent<SpriteRenderer>();
            places[i].itemID = part.itemID = i + 1;
            part.devicePlaces = places;
        }
        device.bestScoreGameObject = GameScenes.Make("BestScore", puzzle, active: false);
        device.bestScore2GameObject = GameScenes.Make("BestScore2", puzzle, active: false);
        // BrokenPart is expected to disappear once the device is mended.
        device.deActiveAfterWin = GameScenes.Make("BrokenPart", puzzle);
        device.cowSoundAudioSource = GameScenes.Sound(puzzle, 3);
        return device;
    }

    [Fact]
    public void MilkDevicePartsSnapIntoPlace()
    {
        PuzzleMilkDeviceManagerScript device = null;
        LoadGame(() => device = MilkDevice());
        GameManagerScript.StartOrEndPuzzleMilkDevice(true);
        Player.Frame();
        // Part2 snaps to Place1 and stays tied to it after a drag to far off; part1 dropped near
        // the taken place is not tied, and no BestScore shows.
        Drag(0, new Vector3(2, 97), new Vector3(-1.8f, 101));
        Drag(0, new Vector3(-2, 101), new Vector3(-5, 94.5f));
        Assert.NotNull(device.puzzleDeviceDeviceScripts[1].lastTouchedDevicePlaceScript);
        Drag(0, new Vector3(-2, 97), new Vector3(-2, 100.8f));
        Assert.Null(device.puzzleDeviceDeviceScripts[0].lastTouchedDevicePlaceScript);
        Assert.Null(Find("BestScore"));
        // Part2 moved to Place2 frees Place1 for part1; a frame later BestScore and BestScore2
        // show, BrokenPart is gone, state 4 is saved, and the cow animator gets IsCorrect.
        Drag(0, new Vector3(-2, 101), new Vector3(2.1f, 101));
        Drag(0, new Vector3(-2, 100.8f), new Vector3(-2, 101.1f));
        Player.Frame();
        Assert.NotNull(Find("BestScore"));
        Assert.NotNull(Find("BestScore2"));
        Assert.Null(Find("BrokenPart"));
        Assert.True(SaveManagerScript.IsActivateState(4));
        Assert.True(SaveManagerScript.cowAnimator.GetBool("IsCorrect"));
        // The cow sound is playing after 1.6 s, and the puzzle closes 0.5 s later.
        Player.Run(1.6f);
        Assert.True(device.cowSoundAudioSource.isPlaying);
        Player.Run(0.5f);
        Assert.False(GameManagerScript.isInPuzzle);

        // A new game in the same session: solved again, the device is mended again.
        PlayerPrefs.DeleteAll();
        // PuzzleMilkDeviceManagerScript.isPuzzleEnd is not reset between the games; each part
        // dropped on its own place must still solve the rebuilt device.
        LoadGame(() => device = MilkDevice());
        GameManagerScript.StartOrEndPuzzleMilkDevice(true);
        Player.Frame();
        Drag(0, new Vector3(-2, 97), new Vector3(-2, 101));
        Drag(0, new Vector3(2, 97), new Vector3(2, 101));
        Player.Frame();
        Assert.True(SaveManagerScript.IsActivateState(4));
    }

    [Fact]
    public void AudioDeviceUprightAndInPlaceEndsTheGame()
    {
        PuzzleAudioDeviceManagerScript device = null;
        PuzzleMilkDeviceManagerScript milk = null;
        LoadGame(() =>
        {
            GameObject puzzle = Manager._puzzleAudioDeviceGameObject;
            device = puzzle.AddComponent<PuzzleAudioDeviceManagerScript>();
            // One part and one place share id 1; the milk device is built too, for the second game
            // below.
            var place = Part<PuzzleAudioDeviceItemPlaceScript>("AudioPlace", puzzle, 0, 101, 1, "Untagged");
            var part = Part<PuzzleAudioDeviceItemScript>("AudioPart", puzzle, 0, 97);
            place.collider2DComponent = place.GetComponent<Collider2D>();
            part.collider2DComponent = part.GetComponent<Collider2D>();
            part.spriteRendererComponent = part.GetComponent<SpriteRenderer>();
            place.itemID = part.itemID = 1;
            part.devicePlaces = new[] { place };
            device.puzzleDeviceDeviceScripts = new[] { part };
            device.bestScoreGameObject = GameScenes.Make("BestScore", puzzle, active: false);
            milk = MilkDevice();
        });
        // EndVideoLevel is the scene expected once this puzzle is solved; here it holds only a
        // marker object.
        Player.AddScene("EndVideoLevel", () => GameScenes.Make("EndVideo", null));
        GameManagerScript.StartOrEndPuzzleAudioDevice(true);
        Player.Frame();
        // One tap gives the part a quarter turn, 90° as the end of the test asserts, so it is
        // turned when it snaps into the place.
        Tap(0, 97);
        Drag(0, new Vector3(0, 97), new Vector3(0.2f, 100.9f));
        Drag(0, new Vector3(0, 101), new Vector3(0, 94.5f));
        Assert.NotNull(device.puzzleDeviceDeviceScripts[0].lastTouchedDevicePlaceScript);
        // In place but turned, the part does not win.
        Player.Frame();
        Assert.Null(Find("BestScore"));
        // Three more taps make four quarter turns, 360°, upright again: BestScore shows, and
        // within 1.6 s EndVideoLevel is loaded.
        for (int i = 0; i < 3; i++) Tap(0, 101);
        Assert.NotNull(Find("BestScore"));
        Player.Run(1.6f);
        Assert.Equal("EndVideoLevel", Scene);

        // Played again in the same session: the milk device takes its parts and this puzzle waits to be solved.
        Load("GameLevel");
        // After the end video GameLevel is loaded again in the same session, with no puzzle open.
        Assert.False(GameManagerScript.isInPuzzle);
        GameManagerScript.StartOrEndPuzzleMilkDevice(true);
        Player.Frame();
        // The milk part is expected to tie to its place before that puzzle is left unsolved.
        Drag(0, new Vector3(-2, 97), new Vector3(-2, 101));
        Assert.NotNull(milk.puzzleDeviceDeviceScripts[0].lastTouchedDevicePlaceScript);
        Player.Click(Find("puzzleExitButton"));
        Player.Run(0.6f);
        // PuzzleAudioDeviceManagerScript.isPuzzleEnd is not reset between the games, yet reopening
        // this puzzle must not load the end video within 1.6 s, and a tap still turns the part
        // from 0 to 90°.
        GameManagerScript.StartOrEndPuzzleAudioDevice(true);
        Player.Run(1.6f);
        Assert.Equal("GameLevel", Scene);
        Tap(0, 97);
        Assert.Equal(90, device.puzzleDeviceDeviceScripts[0].transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void HenMovesForTheWheatThenGivesTheEgg()
    {
        // The build adds a Level2ManagerScript whose hen starts at (3, -1).
        LoadGame(() => GameScenes.Make<Level2ManagerScript>("Level2Manager", Game)._morghGameObject = GameScenes.Make("Hen", Game, 3, -1));
        // The items are made after the load, under that scene's Game object, and stay inactive
        // until Activate.
        var wheat = Item<PuzzleMorghPutWheatUsableItemScript>("PutWheat", 2);
        wheat.wheatGameObject = GameScenes.Make("Wheat", Game, active: false);
        wheat.movedAudioSource = GameScenes.Sound(wheat.gameObject, 5);
        var egg = Item<PuzzleMorghPickUpEggUsableItemScript>("Egg", 3);
        egg.spriteRendererComponent = egg.graphicGameObjectSpriteRenderer;
        Activate(wheat, egg);
        Player.Frame();
        // Without the wheat bag, item 105, using the wheat shows no Wheat and the egg gives no
        // item 106.
        Player.Click(wheat.usableGameObjectButton.gameObject);
        Player.Click(egg.usableGameObjectButton.gameObject);
        Assert.Null(Find("Wheat"));
        Assert.False(GameManagerScript.inventoryManagerScript.HasItem(106));

        // With 105 added, the wheat is put down with a sound, the hen reaches x 6 within 1.6 s,
        // and the PutWheat item is removed; the egg then gives 106 and takes 105.
        GameManagerScript.inventoryManagerScript.AddInventoryItem(new InventoryContent(105, GameScenes.Art("wheatBag"), ""));
        Player.Click(wheat.usableGameObjectButton.gameObject);
        Assert.True(wheat.movedAudioSource.isPlaying);
        Assert.NotNull(Find("Wheat"));
        Player.Run(1.6f);
        Assert.Equal(6, Find("Hen").transform.position.x);
        Assert.Null(Find("PutWheat"));
        Player.Click(egg.usableGameObjectButton.gameObject);
        Assert.True(GameManagerScript.inventoryManagerScript.HasItem(106));
        Assert.False(GameManagerScript.inventoryManagerScript.HasItem(105));

        // Loaded again in the same session: the egg waits for the hen again.
        WokenUp();
        // Level2ManagerScript.morghMoved is not reset between the loads; the rebuilt egg, used
        // before any wheat, is expected to give nothing.
        Load("GameLevel");
        egg = Item<PuzzleMorghPickUpEggUsableItemScript>("Egg", 3);
        egg.spriteRendererComponent = egg.graphicGameObjectSpriteRenderer;
        Activate(egg);
        Player.Frame();
        Player.Click(egg.usableGameObjectButton.gameObject);
        Assert.False(GameManagerScript.inventoryManagerScript.HasItem(106));
    }

    [Fact]
    public void HelpTogglersToggleOnTap()
    {
        LoadGame(() => { });
        // These parts are added after the load with no puzzle open, so Tap converts through the
        // main camera.
        var help = Part<PuzzleHelpTogglerGameObjectScript>("Help", Game, -4, 1);
        help.helpGameObject = GameScenes.Make("HelpImage", Game, active: false);
        var cakeHelp = Part<PuzzleCakeHelpScript>("CakeHelp", Game, -6, 1);
        cakeHelp.animatorComponent = cakeHelp.gameObject.AddComponent<Animator>();
        Player.Frame();
        Tap(-4, 1);
        Assert.NotNull(Find("HelpImage"));
        Tap(-4, 1);
        Assert.Null(Find("HelpImage"));
        // Clearing the trigger first makes GetBool report only what the tap set.
        cakeHelp.animatorComponent.ResetTrigger("Delete");
        Tap(-6, 1);
        Assert.True(cakeHelp.animatorComponent.GetBool("Delete"));
    }

    /// <summary>
    /// An inactive child named after the part, used as that part's selection glow.
    /// </summary>
    static GameObject Glow(Component part) { return GameScenes.Make(part.name + "Glow", part.gameObject, active: false); }

    [Fact]
    public void BathroomWashBrushCombAndAttar()
    {
        PuzzleBTHFaceScript face = null;
        PuzzleBTHToothPasteScript paste = null;
        LoadGame(() =>
        {
            var level1 = UnityEngine.Object.FindObjectsOfType<Level1ManagerScript>()[0];
            // One inactive progress bar at (260, 4) serves all four timed steps of the bathroom.
            var bar = GameScenes.Make<PuzzleInnerLoadingProgressBarScript>("BathProgress", Game, 260, 4, false);
            bar.progressImage = bar.gameObject.AddComponent<Image>();
            level1._puzzleBTHHoleInnerLoadingScript = level1._puzzleBTHCombInnerLoadingScript = bar;
            level1._puzzleBTHToothBrushInnerLoadingScript = level1._puzzleBTHToothBrushingInnerLoadingScript = bar;
            // The face at (262, 2.5) is 2 wide and 2 high, and its collider is the faceCollider2D
            // of every tool.
            level1._puzzleBTHFaceScript = face = Part<PuzzleBTHFaceScript>("Face", Game, 262, 2.5f, 2);
            face.faceAnimator = face.gameObject.AddComponent<Animator>();
            face.shouldSelectParticleGameObject = Glow(face);
            Collider2D faceCollider = face.GetComponent<Collider2D>();
            var tap = Part<PuzzleBTHTapScript>("Tap", Game, 255, 2.5f);
            tap.shouldSelectParticleGameObject = Glow(tap);
            tap.faceScript = face;
            tap.washAudioSource = GameScenes.Sound(tap.gameObject);
            // The tools form a chain, hole, brush, paste, glass, comb and attar, each holding the
            // next, laid out 2.5 apart along y -3 from x 254.
            var hole = face.holeScript = Part<PuzzleBTHHoleScript>("Hole", Game, 254, -3);
            var brush = hole.toothBrushScript = Part<PuzzleBTHToothBrushScript>("Brush", Game, 256.5f, -3);
            paste = brush.toothPasteScript = Part<PuzzleBTHToothPasteScript>("Paste", Game, 259, -3);
            var glass = brush.glassScript = Part<PuzzleBTHGlassScript>("Glass", Game, 261.5f, -3);
            var comb = glass.combScript = Part<PuzzleBTHCombScript>("Comb", Game, 264, -3);
            var attar = comb.attarScript = Part<PuzzleBTHAttarScript>("Attar", Game, 266.5f, -3);
            hole.faceCollider2D = brush.faceCollider2D = glass.faceCollider2D = comb.faceCollider2D = attar.faceCollider2D = faceCollider;
            hole.useAudioSource = GameScenes.Sound(hole.gameObject);
            // BrushPlace is an untagged sprite at (258, -0.5) where the brush is put down for the
            // paste.
            brush.placeHintSpriteRenderer = Part<SpriteRenderer>("BrushPlace", Game, 258, -0.5f, 1, "Untagged");
            brush.placeHintCollider2D = brush.placeHintSpriteRenderer.GetComponent<Collider2D>();
            brush.withPasteSprite = GameScenes.Art("brushWithPaste");
            brush.audioSourceComponent = brush.pickUpAudioSourceComponent = GameScenes.Sound(brush.gameObject);
            paste.toothBrushScript = brush;
            paste.toothBrushCollider2D = brush.GetComponent<Collider2D>();
            paste.useAudioSource = GameScenes.Sound(paste.gameObject);
            glass.waterSpriteRendererComponent = GameScenes.Make<SpriteRenderer>("Water", glass.gameObject, 261.5f, -3, false);
            glass.waterGameObject = glass.waterSpriteRendererComponent.gameObject;
            glass.tapCollider2D = tap.GetComponent<Collider2D>();
            glass.fillGlassAudioSource = GameScenes.Sound(glass.gameObject);
            comb.audioSourceComponent = GameScenes.Sound(comb.gameObject);
            attar.useAudioSource = GameScenes.Sound(attar.gameObject, 5);
            foreach (DraggableItemClass part in new DraggableItemClass[] { hole, brush, paste, glass, comb, attar }) part.shouldSelectParticleGameObject = Glow(part);
        });
        // No frame runs after the camera move; the frames of the first Tap serve.
        GameManagerScript.cameraScript.GoToPuzzleBTH();
        Vector3 faceAt = new Vector3(262, 2.5f);
        // The tap, then the face, is tapped first; the hole held 3.6 s on the face washes it.
        Tap(255, 2.5f);
        Tap(262, 2.5f);
        Drag(3.6f, new Vector3(254, -3), faceAt);
        Assert.True(face.faceAnimator.GetBool("FaceWashed"));
        // Dragging the brush anywhere but its place leaves the paste unusable.
        Drag(0, new Vector3(256.5f, -3), new Vector3(250, -3));
        Assert.False(paste.canDragAndTouch);
        // With the brush in its place, the paste held on it 2.1 s loads it, and the brush then
        // held 3.1 s on the face brushes.
        Drag(0, new Vector3(256.5f, -3), new Vector3(258, -0.5f));
        Drag(2.1f, new Vector3(259, -3), new Vector3(258, -0.5f));
        Assert.True(face.faceAnimator.GetBool("IsInBrushTooth"));
        Drag(3.1f, new Vector3(258, -0.5f), faceAt);
        // The glass held 1.1 s on the tap fills with water, then held 2.1 s on the face it
        // finishes the brushing.
        Drag(1.1f, new Vector3(261.5f, -3), new Vector3(255, 2.5f));
        Assert.NotNull(Find("Water"));
        Drag(2.1f, new Vector3(261.5f, -3), faceAt);
        Assert.True(face.faceAnimator.GetBool("ToothBrushed"));
        // The comb held 4.1 s sets all three hair states and IsFinal; the attar held 1.1 s brings
        // one dialog line within 1.5 s, and state 2 is saved only 0.6 s later, with the camera
        // moved to the hall and kitchen.
        Drag(4.1f, new Vector3(264, -3), faceAt);
        Assert.True(new[] { "HairIsInState1", "HairIsInState2", "HairIsInState3", "IsFinal" }.All(face.faceAnimator.GetBool));
        Drag(1.1f, new Vector3(266.5f, -3), faceAt);
        Assert.Single(Lines(1.5f));
        Assert.False(SaveManagerScript.IsActivateState(2));
        Player.Run(0.6f);
        Assert.True(SaveManagerScript.IsActivateState(2));
        Assert.Equal(CameraScript.STATE_HAL_AND_KITCHEN, GameManagerScript.cameraScript.curState);
    }

    [Fact]
    public void CakeMixesInOrderAndBakesTheState()
    {
        PuzzleCakeContainerScript bowl = null;
        PuzzleCakeMixerScript mixer = null;
        LoadGame(() =>
        {
            GameObject puzzle = Manager._puzzleCakeGameObject;
            var level1 = UnityEngine.Object.FindObjectsOfType<Level1ManagerScript>()[0];
            // The bowl at (0, 101) is 2 wide and 2 high, with eight inactive stages, BowlState1 to
            // BowlState8.
            level1._puzzleCakeContainerScript = bowl = Part<PuzzleCakeContainerScript>("Bowl", puzzle, 0, 101, 2, "Untagged");
            level1._puzzleCakeContainerCollider2D = bowl.GetComponent<Collider2D>();
            bowl.stateGameObjects = Enumerable.Range(1, 8).Select(i => GameScenes.Make("BowlState" + i, bowl.gameObject, active: false)).ToArray();
            // The ingredients sit along y 96.5 at x -7 (spoon), -4.5, -2, 2, 4.5 and 7 (mixer),
            // each holding the next; the oil and the cocoa are untagged targets at (-6, 103) and
            // (6, 103).
            var spoon = Part<PuzzleCakeSpoonScript>("Spoon", puzzle, -7, 96.5f);
            var flour = spoon.cakeArdScript = Part<PuzzleCakeArdScript>("Flour", puzzle, -4.5f, 96.5f);
            var sugar = flour.sugarScript = Part<PuzzleCakeSugarScript>("Sugar", puzzle, -2, 96.5f);
            var egg = sugar.eggScript = Part<PuzzleCakeEggScript>("Egg", puzzle, 2, 96.5f);
            var milk = egg.milkScript = Part<PuzzleCakeMilkScript>("Milk", puzzle, 4.5f, 96.5f);
            mixer = spoon.mixerScript = Part<PuzzleCakeMixerScript>("Mixer", puzzle, 7, 96.5f);
            milk.spoonScript = spoon;
            spoon.containerCollider2D = spoon.GetComponent<Collider2D>();
            spoon.oilCollider2D = Part<Collider2D>("Oil", puzzle, -6, 103, 1, "Untagged");
            spoon.cacaoCollider2D = Part<Collider2D>("Cocoa", puzzle, 6, 103, 1, "Untagged");
            spoon.oilInContainerSpriteRenderer = GameScenes.Make<SpriteRenderer>("SpoonOil", spoon.gameObject, -7, 96.5f, false);
            spoon.cacaoInContainerSpriteRenderer = GameScenes.Make<SpriteRenderer>("SpoonCocoa", spoon.gameObject, -7, 96.5f, false);
            spoon.animatorComponent = spoon.gameObject.AddComponent<Animator>();
            flour.contentSpriteRendererComponent = GameScenes.Make<SpriteRenderer>("FlourContent", flour.gameObject, -4.5f, 96.5f);
            milk.contentSpriteRenderer = GameScenes.Make<SpriteRenderer>("MilkContent", milk.gameObject, 4.5f, 96.5f);
            sugar.useAudioSource = GameScenes.Sound(sugar.gameObject);
            egg.brokenSprite = GameScenes.Art("brokenEgg");
            mixer.useAudioSource = GameScenes.Sound(mixer.gameObject);
            mixer.puzzleCakeLoadingProgressBar = GameScenes.Make<PuzzleInnerLoadingProgressBarScript>("CakeProgress", puzzle, 0, 104, false);
            mixer.puzzleCakeLoadingProgressBar.progressImage = mixer.puzzleCakeLoadingProgressBar.gameObject.AddComponent<Image>();
            puzzle.AddComponent<PuzzleCakeManagerScript>().puzleCakeAradScript = flour;
            puzzle.AddComponent<PuzzleCakeHintManagerScript>();
        });
        GameManagerScript.StartOrEndPuzzleCake(true);
        Player.Frame();
        Vector3 bowlAt = new Vector3(0, 101);
        // The spoon goes through the oil to the bowl, the flour follows, and then the puzzle is
        // left and reopened.
        Drag(0, new Vector3(-7, 96.5f), new Vector3(-6, 103), bowlAt);
        Drag(0, new Vector3(-4.5f, 96.5f), bowlAt);
        Player.Click(Find("puzzleExitButton"));
        Player.Run(0.6f);
        GameManagerScript.StartOrEndPuzzleCake(true);
        Player.Frame();
        // Sugar before the spoon is expected to add nothing, so BowlState3 stays hidden.
        Drag(0, new Vector3(-2, 96.5f), bowlAt);
        Assert.Null(Find("BowlState3"));
        // In order, the spoon with oil, then flour, sugar, egg and milk show BowlState1 to
        // BowlState5.
        Drag(0, new Vector3(-7, 96.5f), new Vector3(-6, 103), bowlAt);
        Assert.NotNull(Find("BowlState1"));
        int state = 2;
        foreach (float x in new[] { -4.5f, -2, 2, 4.5f })
        {
            Drag(0, new Vector3(x, 96.5f), bowlAt);
            Assert.NotNull(Find("BowlState" + state++));
        }
        // The milk's content sprite is expected to be gone once the milk is poured.
        Assert.Null(Find("MilkContent"));
        Player.Run(0.2f);
        // The spoon again, this time through the cocoa, gives BowlState6.
        Drag(0, new Vector3(-7, 96.5f), new Vector3(6, 103), bowlAt);
        Assert.NotNull(Find("BowlState6"));
        // The mixer is pressed and moved onto the bowl without a release: after 60 held frames
        // BowlState7 shows and the bar is half full.
        Player.MouseDown(GameManagerScript.puzzleCamera.WorldToScreenPoint(new Vector3(7, 96.5f)));
        Player.Frame();
        Player.MouseMove(GameManagerScript.puzzleCamera.WorldToScreenPoint(bowlAt));
        Player.Run(1);
        Assert.NotNull(Find("BowlState7"));
        Assert.Equal(0.5f, mixer.puzzleCakeLoadingProgressBar.progressImage.fillAmount, 1);
        // No frame runs after the release, so BowlState8 and the removal of the bar come while the
        // mixer is still held, within 2.1 s of mixing.
        Player.Run(1.1f);
        Player.MouseUp(GameManagerScript.puzzleCamera.WorldToScreenPoint(bowlAt));
        Assert.NotNull(Find("BowlState8"));
        Assert.Null(Find("CakeProgress"));
        // State 5 is saved within 0.5 s, and the puzzle closes 0.5 s later.
        Player.Run(0.5f);
        Assert.True(SaveManagerScript.IsActivateState(5));
        Player.Run(0.5f);
        Assert.False(GameManagerScript.isInPuzzle);
    }

    // Every SpriteRenderer and GameObject field of a script gets an object of that name under it.
    static void Wire(Component script, bool active)
    {
        // Type.GetFields returns only public fields, so private ones stay unset; each object is
        // named after its field, which lets Find look it up by that name.
        foreach (var field in script.GetType().GetFields())
            if (field.FieldType == typeof(SpriteRenderer)) field.SetValue(script, GameScenes.Make<SpriteRenderer>(field.Name, script.gameObject, 0, 0, active));
            else if (field.FieldType == typeof(GameObject)) field.SetValue(script, GameScenes.Make(field.Name, script.gameObject, 0, 0, active));
    }

    [Fact]
    public void LoomTakesTheJobsInOrder()
    {
        PuzzleOloomManagerScript loom = null;
        LoadGame(() =>
        {
            // The loom at (280, 0) gets an inactive child for every public SpriteRenderer and
            // GameObject field.
            loom = GameScenes.Make<PuzzleOloomManagerScript>("Loom", Game, 280, 0);
            Wire(loom, false);
            foreach (SpriteRenderer job in new[] { loom.moalemSpriteRenderer, loom.keshavarzSpriteRenderer, loom.ghasabSpriteRenderer, loom.mohandesSpriteRenderer, loom.kargarSpriteRenderer, loom.khayatSpriteRenderer })
            {
                // The six job pictures are made active but fully transparent, so their alpha shows
                // when each is revealed.
                job.gameObject.SetActive(true);
                job.color = new Color(1, 1, 1, 0);
            }
            // Job1 to Job6 sit at x 272 to 284.5, 2.5 apart, y -3; each correct place is 3 to the
            // right, at y 1.
            loom.puzzleOloomItems = Enumerable.Range(1, 6).Select(id => Part<PuzzleOloomDraggaleItemScript>("Job" + id, loom.gameObject, 269.5f + 2.5f * id, -3)).ToArray();
            foreach (var item in loom.puzzleOloomItems)
            {
                item.id = Array.IndexOf(loom.puzzleOloomItems, item) + 1;
                item.spriteRendererComponent = item.GetComponent<SpriteRenderer>();
                item.complateSprite = GameScenes.Art("complete");
                item.correctTransform = GameScenes.Make(item.name + "Place", loom.gameObject, item.transform.position.x + 3, 1).transform;
            }
            GameScenes.Make<Level3ManagerScript>("Level3Manager", Game)._puzzleOlooomManagerScript = loom;
        });
        GameManagerScript.cameraScript.GoToPuzzleOloom();
        // After 1.5 s the first job picture has faded in to alpha 1.
        Player.Run(1.5f);
        Assert.Equal(1, loom.moalemSpriteRenderer.color.a, 3);
        // Job2 dropped right on its own place while Job1 is unplaced goes back to its start.
        Drag(0, new Vector3(274.5f, -3), new Vector3(277.5f, -3));
        Assert.True(new Vector3(274.5f, -3) == loom.puzzleOloomItems[1].transform.position);
        for (int id = 1; id <= 6; id++)
        {
            float x = 269.5f + 2.5f * id;
            // Each job dropped at (x + 3, -3), 4 below its place, snaps to (x + 3, 1).
            Drag(0, new Vector3(x, -3), new Vector3(x + 3, -3));
            Assert.True(new Vector3(x + 3, 1) == loom.puzzleOloomItems[id - 1].transform.position);
            if (id == 1)
            {
                // After the first job, 2 s reveal the second picture and show
                // moalemLineGameObject.
                Player.Run(2);
                Assert.Equal(1, loom.keshavarzSpriteRenderer.color.a, 3);
                Assert.NotNull(Find("moalemLineGameObject"));
            }
        }
        // 3.5 s after the last job the camera is in the class room and state 10 is saved.
        Player.Run(3.5f);
        Assert.Equal(CameraScript.STATE_CLASS_ROOM, GameManagerScript.cameraScript.curState);
        Assert.True(SaveManagerScript.IsActivateState(10));
    }

    static PuzzlePaintManagerScript Paint()
    {
        // Seven parts at x 333 to 345, 2 apart, y 2, and three colour buttons named blueButton,
        // redButton and yellowButton.
        var paint = GameScenes.Make<PuzzlePaintManagerScript>("Paint", Game, 340, 0);
        paint.colorPlateSpriteRenderers = Enumerable.Range(0, 3).Select(i => GameScenes.Make<SpriteRenderer>("Plate" + i, paint.gameObject)).ToArray();
        paint.puzzlePaintItems = Enumerable.Range(0, 7).Select(i => Part<PuzzlePaintItemScript>("PaintPart" + i, paint.gameObject, 333 + 2 * i, 2)).ToArray();
        foreach (var item in paint.puzzlePaintItems)
        {
            item.paintManager = paint;
            item.spriteRenderer = item.GetComponent<SpriteRenderer>();
        }
        paint.cloudsAnimator = paint.gameObject.AddComponent<Animator>();
        // Each public Sprite field gets art named after the field.
        foreach (var field in typeof(PuzzlePaintManagerScript).GetFields())
            if (field.FieldType == typeof(Sprite)) field.SetValue(paint, GameScenes.Art(field.Name));
        paint.blueColor = new Color(0, 0, 1);
        paint.yellowColor = new Color(1, 1, 0);
        paint.redColor = new Color(1, 0, 0);
        paint.greenColor = new Color(0, 1, 0);
        paint.orangeColor = new Color(1, 0.5f, 0);
        paint.pinkColor = new Color(1, 0.4f, 0.7f);
        paint.blueButton = GameScenes.MakeButton("blueButton", paint.gameObject);
        paint.redButton = GameScenes.MakeButton("redButton", paint.gameObject);
        paint.yellowButton = GameScenes.MakeButton("yellowButton", paint.gameObject);
        return paint;
    }

    /// <summary>
    /// Clicks each colour's button (blue becomes blueButton), then taps each part by its index at
    /// (333 + 2 × index, 2).
    /// </summary>
    static void PaintWith(string buttons, params int[] parts)
    {
        foreach (string button in buttons.Split(' ')) Player.Click(Find(button + "Button"));
        foreach (int part in parts) Tap(333 + 2 * part, 2);
    }

    [Fact]
    public void PaintMixesColoursAndOpensTheSun()
    {
        PuzzlePaintManagerScript paint = null;
        LoadGame(() => paint = Paint());
        GameManagerScript.cameraScript.GoToPuzzlePaint();
        Player.Frame();
        // Two clicks choose a colour: blue and red give pink, blue and yellow green, yellow and
        // red orange; a part can be painted over, as part 5 is with red red.
        PaintWith("blue blue", 0, 4);
        PaintWith("blue yellow", 1, 2);
        PaintWith("yellow red", 3);
        PaintWith("blue red", 5);
        Assert.Equal(paint.pinkColor, paint.puzzlePaintItems[5].spriteRenderer.color);
        PaintWith("red red", 5);
        // The clouds stay closed until part 6, the last one left, is painted.
        Assert.False(paint.cloudsAnimator.GetBool("Open"));
        PaintWith("yellow yellow", 6);
        Assert.Equal(paint.orangeColor, paint.puzzlePaintItems[3].spriteRenderer.color);
        Assert.Equal(paint.greenColor, paint.puzzlePaintItems[2].spriteRenderer.color);
        Assert.True(paint.cloudsAnimator.GetBool("Open"));
        // State 12 is saved between 1.9 s and 3.7 s after that, with the camera back at the
        // school.
        Player.Run(1.9f);
        Assert.False(SaveManagerScript.IsActivateState(12));
        Player.Run(1.8f);
        Assert.True(SaveManagerScript.IsActivateState(12));
        Assert.Equal(CameraScript.STATE_SCHOOL, GameManagerScript.cameraScript.curState);
    }

    [Fact]
    public void SunItemFreesTheSunAndFadesTheCovers()
    {
        PuzzlePaintManagerScript paint = null;
        LoadGame(() => paint = Paint());
        // The sun item shares the paint manager and its clouds animator.
        var sun = Item<PuzzlePaintSunUsableItemScript>("Sun", 2);
        sun.puzzlePaintManager = paint;
        sun.cloudsAnimator = paint.cloudsAnimator;
        sun.covers = new[] { GameScenes.Make<SpriteRenderer>("Cover1", Game), GameScenes.Make<SpriteRenderer>("Cover2", Game) };
        Activate(sun);
        Player.Frame();
        // Using it frees the sun, opens the clouds and destroys the SunButton object; within 1.2 s
        // both covers fade to zero alpha.
        Player.Click(sun.usableGameObjectButton.gameObject);
        Assert.True(paint.sunIsFree);
        Assert.True(paint.cloudsAnimator.GetBool("Open"));
        Assert.Null(Find("SunButton"));
        Player.Run(1.2f);
        Assert.True(sun.covers.All(c => c.color.a <= 0));
    }
}
