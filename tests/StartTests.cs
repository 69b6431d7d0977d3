/*
 * These xUnit tests drive the game's opening flow with scripted input and stepped frames, then
 * check the current scene, which objects exist, animator flags and stored preferences. Each test
 * loads a level, acts through Player with clicks, key presses, single frames or timed runs, and
 * then reads back the result. The tests share state through PlayerPrefs keys such as soundIsOn,
 * LoadWantLevel, lastState and lastXPosition, and through saved states set with Saved. A level
 * change passes through LoadingLevel, which takes one frame before the wanted level appears.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Start and menus, save and resume.
public class StartTests : GameTest
{
    [Fact]
    public void SplashEventGoesThroughLoadingToMenu()
    {
        Load("SplashLevel");
        Find("StudioSplash").SendMessage("LoadMenuLevel");
        // The first frame lands on LoadingLevel and the second on MenuLevel, so the check after
        // each frame shows the loading scene is passed through and not skipped.
        Player.Frame();
        Assert.Equal("LoadingLevel", Scene);
        Player.Frame();
        Assert.Equal("MenuLevel", Scene);
    }

    [Fact]
    public void FirstLaunchMenuOffersOnlyTheStart()
    {
        Load("MenuLevel");
        var menu = Object.FindObjectsOfType<FirstMenuScript>()[0];
        // With nothing saved, the play button carries the big start sprite and there is no
        // new-game button.
        Assert.Same(menu.bigStartNewGameButtonSprite, menu.playButton.image.sprite);
        Assert.Null(Find("newGameButton"));
        Player.Click(Find("playButton"));
        Player.Run(0.1f);
        Assert.Equal("StartVideoLevel", Scene);
    }

    [Fact]
    public void SavedProgressContinuesOrStartsAnew()
    {
        // Saving state 0 makes the menu show the new-game button, which the first-launch test
        // shows is otherwise missing.
        Saved(0);
        Load("MenuLevel");
        Player.Click(Find("newGameButton"));
        // Declining the dialog closes it and keeps progress, so play continues into GameLevel
        // instead of the start video.
        Player.Click(Find("newGameDialogNoButton"));
        Assert.Null(Find("newGameDialog"));
        Player.Click(Find("playButton"));
        Player.Run(0.1f);
        Assert.Equal("GameLevel", Scene);

        Load("MenuLevel");
        Player.Click(Find("newGameButton"));
        // Confirming starts over: the start video loads and state 0 is no longer active.
        Player.Click(Find("newGameDialogOkButton"));
        Player.Run(0.1f);
        Assert.Equal("StartVideoLevel", Scene);
        Assert.False(SaveManagerScript.IsActivateState(0));
    }

    [Fact]
    public void SideMenuLinksSoundAndEscape()
    {
        Load("MenuLevel");
        var menu = Object.FindObjectsOfType<FirstMenuScript>()[0];
        Player.Click(Find("settingButton"));
        Assert.True(menu.sideMenuAnimator.GetBool("Open"));
        Player.Click(Find("informationButton"));
        // informationButton opens a panel, while the next three buttons each add one entry to
        // Player.opened, giving the count of 3.
        Player.Click(Find("informationSiteButton"));
        Player.Click(Find("gamePadButton"));
        Player.Click(Find("starButton"));
        Assert.Equal(3, Player.opened.Count);
        Player.Click(Find("sideMenuCloseButton"));
        Assert.Null(Find("informationPanel"));
        // The close button hides the panel but leaves Close unset; only Escape sets it.
        Assert.False(menu.sideMenuAnimator.GetBool("Close"));
        Player.KeyDown(KeyCode.Escape);
        Player.Frame();
        Assert.True(menu.sideMenuAnimator.GetBool("Close"));
        Assert.Null(Find("sideMenuCloseButton"));

        Player.Click(Find("soundButton"));
        Player.Frame();
        // GetInt uses a default of 1, so this passes only if the key was actually stored as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("soundIsOn", 1));
        Assert.Same(menu.soundMuteButtonSprite, menu.soundButton.image.sprite);
        Assert.Equal(0, Find("menuMusic").GetComponent<AudioSource>().volume);

        // With the side menu closed, Escape opens the exit dialog. No dismisses it, and a second
        // Escape followed by OK quits.
        Player.KeyDown(KeyCode.Escape);
        Player.Frame();
        Player.Click(Find("exitDialogNoButton"));
        Assert.Null(Find("exitDialog"));
        Player.KeyDown(KeyCode.Escape);
        Player.Frame();
        Player.Click(Find("exitDialogOkButton"));
        Assert.True(Player.quit);
    }

    [Fact]
    public void LoadLevelRecordsTheWantedLevels()
    {
        // Both requests come before any frame: the pref holds the latest one, and
        // lastLoadWantLevelName holds the one before. MenuLevel then StartVideoLevel gives
        // LoadWantLevel = StartVideoLevel and last = MenuLevel.
        LoadingLevelManagerScript.LoadLevel("MenuLevel");
        LoadingLevelManagerScript.LoadLevel("StartVideoLevel");
        Assert.Equal("StartVideoLevel", PlayerPrefs.GetString("LoadWantLevel"));
        Assert.Equal("MenuLevel", LoadingLevelManagerScript.lastLoadWantLevelName);
        Player.Frame();
        Assert.Equal("LoadingLevel", Scene);
        Player.Frame();
        Assert.Equal("StartVideoLevel", Scene);
    }

    [Fact]
    public void VideoAndVanDemoEventsLoadTheGame()
    {
        // VanDemoLevel is registered here with one object carrying the fade event script, so the
        // test can send it LoadGameLevel.
        Player.AddScene("VanDemoLevel", () => GameScenes.Activate(GameScenes.Make<VanDemoFadeSpriteAnimationEventScript>("VanDemoFade", null).gameObject));
        Load("StartVideoLevel");
        Find("StartVideo").SendMessage("LoadGameEvent");
        Player.Run(0.05f);
        Assert.Equal("GameLevel", Scene);
        Load("VanDemoLevel");
        Find("VanDemoFade").SendMessage("LoadGameLevel");
        Player.Run(0.05f);
        Assert.Equal("GameLevel", Scene);
    }

    [Fact]
    public void SoundGroupMutesAndRestoresItsVolumes()
    {
        PlayerPrefs.SetInt("soundIsOn", 0);
        GameObject group = GameScenes.Make("Group", null);
        // The two sources start at 0.5 and 0.8. With sound off, the controller zeroes both on its
        // first frame.
        GameScenes.Sound(group).volume = 0.5f;
        GameScenes.Sound(group).volume = 0.8f;
        var controller = group.AddComponent<TurnSoundOnOrOffControllerScript>();
        GameScenes.Activate(group);
        Player.Frame();
        AudioSource[] sources = group.GetComponents<AudioSource>();
        Assert.Equal(new[] { 0f, 0f }, new[] { sources[0].volume, sources[1].volume });

        PlayerPrefs.SetInt("soundIsOn", 1);
        // The flag makes the controller reapply the pref on the next frame, and the volumes return
        // to 0.5 and 0.8. This means the original volumes are kept apart from the zeroed ones.
        controller.soundTurnChanged = true;
        Player.Frame();
        Assert.Equal(new[] { 0.5f, 0.8f }, new[] { sources[0].volume, sources[1].volume });

        PlayerPrefs.SetInt("soundIsOn", 0);
        group.SetActive(false);
        group.SetActive(true);
        // No frame runs between re-enabling and the check, so muting is applied during enabling
        // itself.
        Assert.Equal(new[] { 0f, 0f }, new[] { sources[0].volume, sources[1].volume });
    }

    [Fact]
    public void MusicLivesAcrossScenesAndFollowsPuzzles()
    {
        Load("MenuLevel");
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Null(Find("baseMusic"));
        LoadingLevelManagerScript.LoadLevel("GameLevel");
        Player.Run(0.1f);
        Assert.NotNull(Find("baseMusic"));
        Assert.Null(Find("puzzleMusic"));
        // Starting puzzle 10 swaps base music for puzzle music after one frame.
        GameManagerScript.StartOrEndPuzzle10Object(true);
        Player.Frame();
        Assert.Null(Find("baseMusic"));
        Assert.NotNull(Find("puzzleMusic"));

        LoadingLevelManagerScript.LoadLevel("MenuLevel");
        Player.Run(0.1f);
        // Back in the menu, one music manager remains and neither game track is left playing.
        Assert.Single(Object.FindObjectsOfType<MusicManagerScript>());
        Assert.Null(Find("baseMusic"));
        Assert.Null(Find("puzzleMusic"));
    }

    [Fact]
    public void PauseMenuStopsWalkingAndComesBack()
    {
        Saved(0);
        Load("GameLevel");
        // A sound group is added so the pause menu's sound button has a source to mute.
        GameObject group = GameScenes.Make("Group", null);
        GameScenes.Sound(group);
        group.AddComponent<TurnSoundOnOrOffControllerScript>();
        GameScenes.Activate(group);
        var pause = Object.FindObjectsOfType<PuaseMenuScript>()[0];
        Transform character = GameManagerScript.characterScript.transform;
        Tap(new Vector3(6, -2.5f));
        Player.Run(0.2f);
        Player.Click(Find("pauseButton"));
        // The tap started a walk. The position is taken after pausing and must not change over
        // half a second.
        float x = character.position.x;
        Player.Run(0.5f);
        Assert.Equal(x, character.position.x);
        Assert.True(pause.sideMenuAnimator.GetBool("Open"));

        Player.Click(Find("questionButton"));
        // The first Escape closes the help image but keeps the menu open, and the second Escape
        // closes the menu.
        Player.KeyDown(KeyCode.Escape);
        Player.Frame();
        Assert.Null(Find("helpImageButton"));
        Assert.NotNull(Find("closeMenuButton"));
        Player.KeyDown(KeyCode.Escape);
        Player.Frame();
        Assert.True(pause.sideMenuAnimator.GetBool("Close"));
        Assert.False(GameManagerScript.isInPuzzleRoom);

        Player.Click(Find("pauseSoundButton"));
        Player.Frame();
        Assert.Same(pause.soundMuteButtonSprite, pause.soundButton.image.sprite);
        Assert.Equal(0, group.GetComponent<AudioSource>().volume);
        Player.Click(Find("menuButton"));
        Player.Run(0.1f);
        Assert.Equal("MenuLevel", Scene);
    }

    [Fact]
    public void WithoutProgressTheBoySleepsInHisRoom()
    {
        Load("GameLevel");
        // With no saved states, play starts in the room state with no Character, only the sleeping
        // object.
        Assert.Equal(CameraScript.STATE_MAHDIYAR_ROOM, GameManagerScript.cameraScript.curState);
        Assert.Null(Find("Character"));
        Assert.NotNull(Find("MahdiyarSleep"));
    }

    [Fact]
    public void ProgressResumesRoomPlaceAndStatesUpToTheFirstMissing()
    {
        // States 0, 1, 2 and 5 are saved, and state 3 is missing.
        Saved(0, 1, 2, 5);
        PlayerPrefs.SetInt("lastState", CameraScript.STATE_HAL_AND_KITCHEN);
        PlayerPrefs.SetFloat("lastXPosition", 37);
        GameObject dirt = null, rug = null, cake = null;
        // The GameLevel setup is replaced so test objects are hung on the save manager's state
        // lists before loading.
        Player.AddScene("GameLevel", () =>
        {
            GameScenes.BuildGame();
            var save = Object.FindObjectsOfType<SaveManagerScript>()[0];
            save._state1GameObjectsForDeActive = new[] { dirt = GameScenes.Make("Dirt", Find("Game")) };
            save._state1GameObjectsForActivivate = new[] { rug = GameScenes.Make("Rug", Find("Game"), active: false) };
            save._state5GameObjectsForActivivate = new[] { cake = GameScenes.Make("Cake", Find("Game"), active: false) };
        });
        Load("GameLevel");
        Assert.Equal(CameraScript.STATE_HAL_AND_KITCHEN, GameManagerScript.cameraScript.curState);
        Assert.Equal(37, GameManagerScript.characterScript.transform.position.x);
        // State 1 is applied, so the dirt turns off and the rug turns on. State 5 is saved but not
        // applied because state 3 comes first and is missing, so the cake stays off.
        Assert.False(dirt.activeSelf);
        Assert.True(rug.activeSelf);
        Assert.False(cake.activeSelf);

        // Activating state 4 at runtime marks it as active and sets the cow animator's IsCorrect.
        SaveManagerScript.ActivateState(4);
        Assert.True(SaveManagerScript.IsActivateState(4));
        Assert.True(SaveManagerScript.cowAnimator.GetBool("IsCorrect"));
    }
}
