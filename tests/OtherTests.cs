/*
 * Drives six features of the example game through the stub Player, one test each, and checks what
 * shows frame by frame. Most tests wake the boy in his room with WokenUp, load GameLevel, and hang
 * extra scripts under the scene's Game object. Time passes only through Player.Frame and
 * Player.Run at 1/60 s a frame, so every duration below is a count of frames. Cam reads the camera
 * script that GameManagerScript keeps in a static field.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The van, debug console, endless background, atmosphere, room art, camera texture.
public class OtherTests : GameTest
{
    static CameraScript Cam { get { return GameManagerScript.cameraScript; } }

    [Fact]
    public void VanEventsAndTheRideToSchool()
    {
        WokenUp();
        Load("GameLevel");
        Player.AddScene("VanDemoLevel", () => GameScenes.Make("VanDemo", null));
        // Item builds the van inactive, so its animator and audio source are set before Activate
        // turns it on.
        var van = Item<VanUsableItemScript>("Van", 3);
        van.vanAnimator = van.gameObject.AddComponent<Animator>();
        van.audioSourceComponent = GameScenes.Sound(van.gameObject, 5);
        var wheels = GameScenes.Make<VanAnimationEventsScript>("Wheels", Find("Game"));
        wheels.wheelAnimators = new[] { wheels.gameObject.AddComponent<Animator>(), GameScenes.Make<Animator>("Wheel2", wheels.gameObject) };
        // Both wheel animators start disabled, so the assertion after StartWheel shows that the
        // message turned them on.
        wheels.wheelAnimators[0].enabled = wheels.wheelAnimators[1].enabled = false;
        Activate(van);
        Player.Frame();
        // SendMessage reaches these methods by name on every script of the object, with no
        // reference to the script types.
        van.SendMessage("StartVan");
        wheels.SendMessage("StartWheel");
        Assert.True(van.vanAnimator.GetBool("Start"));
        Assert.True(wheels.wheelAnimators[0].enabled && wheels.wheelAnimators[1].enabled);
        // Run(3.9f) is 234 frames and Run(1.7f) another 102, so the ride is expected to save state
        // 9 and reach the school between 3.9 s and 5.6 s after the start.
        Player.Run(3.9f);
        Assert.False(SaveManagerScript.IsActivateState(9));
        Player.Run(1.7f);
        Assert.True(SaveManagerScript.IsActivateState(9));
        Assert.Equal(CameraScript.STATE_SCHOOL, Cam.curState);

        // Clearing state 9 and going back to the room lets the van be used again, this time by
        // clicking its button.
        PlayerPrefs.SetInt(SaveManagerScript.IS_STATE_COMPLATE_VLNAME + 9, 0);
        Cam.GoToMahdiyarRoom();
        Player.Click(van.usableGameObjectButton.gameObject);
        Player.Run(0.7f);
        Assert.True(van.audioSourceComponent.isPlaying);
        // After 0.7 s plus 1.6 s, 138 frames from the click, the ride has saved state 9 and the
        // school as last state, and loaded VanDemoLevel.
        Player.Run(1.6f);
        Assert.True(SaveManagerScript.IsActivateState(9));
        Assert.Equal(CameraScript.STATE_SCHOOL, PlayerPrefs.GetInt("lastState"));
        Assert.Equal("VanDemoLevel", Scene);
    }

    [Fact]
    public void DebugConsoleRunsTypedCommands()
    {
        // The console scene holds only the three console scripts, built as the scene loads.
        Player.AddScene("ConsoleLevel", () =>
        {
            GameObject console = GameScenes.Make("Console", null);
            console.AddComponent<DebugCMDFunctionsScript>();
            console.AddComponent<DebugCMDScript>();
            console.AddComponent<DebugLogScript>();
            GameScenes.Activate(console);
        });
        Load("ConsoleLevel");
        // Console.Out is swapped for a StringWriter to read what Print writes, and restored in
        // finally so that a failed assertion still leaves standard output in place for the later
        // tests.
        TextWriter output = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Player.KeyDown(KeyCode.Tab);
            Player.Run(2 * Player.FrameTime);
            Assert.Contains("", Player.guiTexts);
            // Log(hello) is expected among the texts IMGUI drew, and gone again 3.1 s later.
            Command("Log(hello)");
            Assert.Contains("hello", Player.guiTexts);
            Player.Run(3.1f);
            Assert.DoesNotContain("hello", Player.guiTexts);
            Command("Print(x)");
            // An unknown command is expected to print SyntaxError on the line after the output of
            // Print(x).
            Command("hello");
            Assert.Contains("x" + Environment.NewLine + "SyntaxError", printed.ToString());
        }
        finally { Console.SetOut(output); }
        for (int i = 0; i < 5; i++) Player.KeyDown(KeyCode.Backspace);

        GameObject before = Find("Console");
        // Reset() is expected to reload the same scene, so the Console object found afterwards is
        // a new instance.
        Command("Reset()");
        Assert.Equal("ConsoleLevel", Scene);
        Assert.NotSame(before, Find("Console"));
        Player.Frame();
        Player.KeyDown(KeyCode.Tab);
        Command("LoadLevel(MenuLevel)"); // typed in the frame the console opens
        Assert.Equal("MenuLevel", Scene);
    }

    /// <summary>
    /// Typed characters arrive as KeyDown events with no key code in one frame; Return submits them
    /// in the next.
    /// </summary>
    static void Command(string text)
    {
        Player.Type(text);
        Player.Frame();
        Player.KeyDown(KeyCode.Return);
        Player.Frame();
    }

    [Fact]
    public void EndlessTilesScrollAndWrapBehindTheNext()
    {
        GameObject root = GameScenes.Make("Background", null);
        // Two tiles 10 apart, each reaching 5 right (Start) and 5 left (End) of its centre, scroll
        // toward an end line at x -6 with moveSpeed 4 and divider 2.
        var tiles = new[] { GameScenes.Make<TileEndlessBackgroundScript>("TileA", root, 0, 0), GameScenes.Make<TileEndlessBackgroundScript>("TileB", root, 10, 0) };
        Transform endLine = GameScenes.Make("EndLine", root, -6, 0).transform;
        for (int i = 0; i < 2; i++)
        {
            float x = tiles[i].transform.position.x;
            GameScenes.Make("Start", tiles[i].gameObject, x + 5);
            GameScenes.Make("End", tiles[i].gameObject, x - 5);
            tiles[i].endLine = endLine;
            tiles[i].nextTile = tiles[1 - i];
            tiles[i].moveSpeed = 4;
            tiles[i].divider = 2;
        }
        // The tiles live outside any loaded scene; one second, 60 frames, is expected to move
        // TileA from 0 to -2, 2 units a second.
        GameScenes.Activate(root);
        Player.Run(1);
        Assert.Equal(-2, tiles[0].transform.position.x, 1);
        // Five more seconds carry TileA's End well past the end line; a difference of +10 means
        // TileA now sits to the right of TileB, behind it, at the same spacing.
        Player.Run(5);
        Assert.Equal(10, tiles[0].transform.position.x - tiles[1].transform.position.x, 1);
    }

    [Fact]
    public void AtmospherePlaysEachAreasClip()
    {
        WokenUp();
        Load("GameLevel");
        var atmosphere = GameScenes.Make<AtmospherManagerScript>("Atmosphere", Find("Game"));
        atmosphere.audioSourceComponent = atmosphere.gameObject.AddComponent<AudioSource>();
        // Each clip is 441000 samples at 44100 Hz, ten seconds of mono, so it is still playing one
        // frame after its area is entered.
        atmosphere.outHomeAtmospherAudioClip = AudioClip.Create("outHome", 441000, 1, 44100, false);
        atmosphere.schoolAtmospherAudioClip = AudioClip.Create("school", 441000, 1, 44100, false);
        atmosphere.classRoomAtmospherAudioClip = AudioClip.Create("classRoom", 441000, 1, 44100, false);
        // Each camera move is paired with the clip expected there; the room is paired with null,
        // where the source must not play.
        var areas = new (Action go, AudioClip clip)[] { (() => Cam.GoToOutHome(0), atmosphere.outHomeAtmospherAudioClip),
            (Cam.GoToSchool, atmosphere.schoolAtmospherAudioClip), (Cam.GoToClassRoom, atmosphere.classRoomAtmospherAudioClip), (Cam.GoToMahdiyarRoom, null) };
        foreach (var (go, clip) in areas)
        {
            go();
            Player.Frame();
            Assert.Same(clip, atmosphere.audioSourceComponent.clip);
            Assert.Equal(clip != null, atmosphere.audioSourceComponent.isPlaying);
        }
    }

    [Fact]
    public void HallArtLoadsFromResourcesOnlyInTheHall()
    {
        WokenUp();
        Load("GameLevel");
        var art = GameScenes.Make<HalAndKitchenSpriteResourceLoaderScript>("HallArt", Find("Game"));
        art.gameObject.AddComponent<SpriteRenderer>();
        // spriteName is private in ResourceLoaderScript, so it is set by reflection to the
        // resource the script loads.
        typeof(ResourceLoaderScript).GetField("spriteName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(art, "HalAndKitchenBackground");
        Player.Frame();
        // Outside the hall the renderer has no sprite; entering the hall loads it, and going back
        // to the room drops it again.
        Assert.Null(art.GetComponent<SpriteRenderer>().sprite);
        Cam.GoToHalAndKitchen();
        Player.Frame();
        Assert.Equal("HalAndKitchenBackground", art.GetComponent<SpriteRenderer>().sprite.name);
        Cam.GoToMahdiyarRoom();
        Player.Frame();
        Assert.Null(art.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void CameraPictureGoesOnTheMaterialEveryFrame()
    {
        WokenUp();
        Load("GameLevel");
        var screen = GameScenes.Make<CameraToTextureInMaterialScript>("Screen", Find("Game"));
        var mesh = screen.gameObject.AddComponent<MeshRenderer>();
        screen.targetCamera = GameScenes.Make<Camera>("TargetCamera", Find("Game"));
        // The script is expected to copy the camera's 256 × 128 RenderTexture each frame into a
        // Texture2D of the same size on the mesh's material.
        screen.targetCamera.targetTexture = new RenderTexture(256, 128, 0);
        Player.Frame();
        var first = (Texture2D)mesh.material.mainTexture;
        Assert.Equal(256, first.width);
        Assert.Equal(128, first.height);
        // RenderTexture.active must be back to null after the copy.
        Assert.Null(RenderTexture.active);
        Player.Frame();
        // The next frame puts a new texture on the material and destroys the first, which Unity's
        // overloaded == reports as equal to null.
        Assert.NotSame(first, mesh.material.mainTexture);
        Assert.True(first == null);
    }
}
