using System;
using System.IO;
using Pathfinding;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test builds its stage with the example's code and runs it on input lines, as the example does.
public class GameTests
{
    /// <summary>
    /// Step's result is ignored, so after a scene loads, frame lines do nothing while member lines
    /// still run, which the menu test's quit and load checks need.
    /// </summary>
    static void Run(params string[] lines) { foreach (var line in lines) Stages.Step(line); }
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Vector3 Position(string name) => GameObject.Find(name).transform.position;
    static (int, int) ActiveAndChased() => (Get<Swapper>("EventSystem").activeCharacter, Get<Swapper>("EventSystem").followedByMonster);

    [Fact]
    public void SplashFadesInLoadsItsLevelAndLogsSprites()
    {
        var output = Console.Out;
        var log = new StringWriter();
        // The stub's Debug.Log writes to Console, so this redirect captures the sprite log.
        Console.SetOut(log);
        Stages.Build("splash");
        // Passes 3 to Splash's member nb before the empty line runs the first frame, where Start
        // is sent.
        Run("Splash.nb 3", "");
        Assert.Contains("Sprite1", log.ToString());
        var renderer = Get<Image>("Splash").canvasRenderer;
        Assert.Equal(0, renderer.GetAlpha());
        Run("25");
        Assert.Equal(0.5, renderer.GetAlpha(), 3);
        Run("49");
        Assert.Equal(1, renderer.GetAlpha());
        Assert.Null(SceneManager.loadedScene);
        Run("");
        Assert.Equal(1, SceneManager.loadedScene);
        // Sprites come 5 s apart; the stand-in loads no other scene, so frames can go on.
        Assert.DoesNotContain("Sprite2", log.ToString());
        // Step runs no frames once a scene is loaded, so Engine is driven directly: 800 frames are
        // 16 s.
        for (int i = 0; i < 800; i++) Engine.Frame(new KeyCode[0]);
        Assert.Matches("Sprite3\\s*$", log.ToString());

        Console.SetOut(log = new StringWriter());
        Stages.Build("splash");
        Run("");
        Console.SetOut(output);
        Assert.DoesNotContain("Sprite", log.ToString());
    }

    [Fact]
    public void MenuSelectsOnFirstPressLoadsQuitsAndSetsTheVolume()
    {
        Stages.Build("menu");
        var events = Get<EventSystem>("EventSystem");
        Run("UpArrow");
        Assert.Equal("Play", events.currentSelectedGameObject.name);
        // The empty line releases the keys so that DownArrow is a new press; with a selection
        // already made, Quit stays selected.
        Run("EventSystem.SetSelectedGameObject Quit", "", "DownArrow");
        Assert.Equal("Quit", events.currentSelectedGameObject.name);
        // Deactivating sends OnDisable to Menu's components, after which the next UpArrow selects
        // Play again.
        Run("Menu.SetActive false", "Menu.SetActive true", "UpArrow");
        Assert.Equal("Play", events.currentSelectedGameObject.name);

        // Transform has no value member, so the Slider's field is set; VolumeController is then
        // called with no arguments.
        Run("Volume.value 0.25", "Volume.VolumeController");
        Assert.Equal(0.25f, Get<AudioSource>("Volume").volume);
        Run("Quit.Quit");
        Assert.True(Application.quitRequested);
        Run("Play.LoadByIndex 2");
        Assert.Equal(2, SceneManager.loadedScene);
    }

    [Fact]
    public void OpeningWalkHoldsSpeedAtZeroThenHandsOver()
    {
        Stages.Build("game");
        GameObject.Find("Character1").transform.position = new Vector3(0, -2.5f, 1);
        Run("30");
        var player = Get<PlayerBehaviour>("Character1");
        // 30 frames are 0.6 s, and y rose 1.8 units from -2.5, which is 3 units a second, while
        // speed reads 0.
        Assert.Equal((0f, -0.7), (player.speed, Math.Round(Position("Character1").y, 4)));
        Assert.NotNull(GameObject.Find("Artefact_pillier"));
        Run("30");
        Assert.Equal((5f, new Vector3(0, 0.5f, 1)), (player.speed, Position("Character1")));
        Assert.Null(GameObject.Find("Artefact_pillier"));
    }

    [Fact]
    public void ArrowsMoveTheActiveCharacterOneWayAFrameUnlessItHides()
    {
        Stages.Build("game");
        // 10 frames at speed 5 cover 10 × 0.02 × 5 = 1 unit, all on x, so with both arrows held
        // only left moves it.
        Run("60", "10 LeftArrow UpArrow");
        Assert.Equal((-1, 0.5), (Math.Round(Position("Character1").x, 4), Math.Round(Position("Character1").y, 4)));
        var anim = Get<Animator>("Character1");
        Assert.Equal((-1f, 1f, true, -1f), (anim.GetFloat("moveX_1"), anim.GetFloat("moveY_1"), anim.GetBool("PlayerMoving_1"), anim.GetFloat("LastMoveX_1")));
        Run("S", "10 RightArrow");
        Assert.Equal(-1, Position("Character1").x, 4);
    }

    [Fact]
    public void QAndDChangeTheActiveCharacterWithWrapAroundAndTheCameraFollows()
    {
        Stages.Build("game");
        // D steps down with wrap-around (1 to 4) and Q steps up (4 to 1, then 2); the chase stays
        // on Character1 and the camera follows the active character.
        Run("60", "D");
        Assert.Equal((4, 1), ActiveAndChased());
        Assert.Equal(new Vector3(0, 4.5f, -10), Position("Main Camera"));
        Run("Q", "", "Q");
        Assert.Equal((2, 1), ActiveAndChased());
        Assert.Equal(new Vector3(3, 0.5f, -10), Position("Main Camera"));
    }

    [Fact]
    public void SpaceHandsTheChaseOnceToTheNearestCharacterInRange()
    {
        Stages.Build("game");
        // After the walk, Character2 is 3 units away and Character3 is 5, so the chase passes to
        // Character2; the camera sits over the clone at Character1's spot.
        Run("60", "Space");
        Assert.Equal((2, 2), ActiveAndChased());
        Assert.Equal(Position("Character1"), Position("Artefact(Clone)"));
        Assert.Equal(new Vector3(0, 0.5f, -10), Position("Main Camera"));
        Assert.Same(GameObject.Find("Character2").transform, Get<AIDestinationSetter>("Monster").target);
        Run("", "Space");
        Assert.Equal((2, 2), ActiveAndChased());

        Stages.Build("game");
        // 120 frames down take Character1 12 units away, to y -11.5, and Space then changes
        // nothing and leaves no clone.
        Run("60", "120 DownArrow", "Space");
        Assert.Equal((1, 1), ActiveAndChased());
        Assert.Null(GameObject.Find("Artefact(Clone)"));

        Stages.Build("game");
        // Space changes nothing while the active character is not the chased one.
        Run("60", "Q", "Space");
        Assert.Equal((2, 1), ActiveAndChased());
    }

    [Fact]
    public void RightShiftWorksOnlyWhileTheActiveCharacterIsChasedAndTheBarsShowIt()
    {
        Stages.Build("game");
        Run("60", "100 RightShift", "");
        // Work grows 0.15 per second of RightShift: 100 frames (2 s) give 0.3, and 350 frames (7
        // s) give 1.05, which the stub's fillAmount clamps to 1.
        Assert.Equal(0.3, Get<Image>("Fill1").fillAmount, 4);
        Run("250 RightShift", "");
        var work = Get<PlayerBehaviour>("Character1").workDone;
        Assert.Equal(1.05, work[0], 6);
        Assert.Equal(1, Get<Image>("Fill1").fillAmount);
        // Character2 is active but not chased, so its RightShift adds nothing.
        Run("Q", "10 RightShift", "");
        Assert.Equal(0, work[1]);
        Assert.Equal(0, Get<Image>("Fill2").fillAmount);
    }

    [Fact]
    public void HidingStopsTheMonsterForFiveSecondsAndCoolsDownFifteen()
    {
        Stages.Build("game");
        Run("60", "S");
        var color = () => Get<SpriteRenderer>("Character1").color.a;
        var monster = Get<AIDestinationSetter>("Monster");
        var stopped = monster.transform.position;
        Assert.Equal(0.5f, color());
        // For 200 frames (4 s) the monster stays put; after 60 more (5.2 s in all) the character
        // shows again and is the target once more.
        Run("200");
        Assert.Equal(stopped, monster.transform.position);
        Run("60");
        Assert.Equal(1, color());
        Assert.Same(GameObject.Find("Character1").transform, monster.target);
        Run("S");
        Assert.Equal(1, color());
        // 761 frames (15.22 s) pass between the two presses, so the second hide works.
        Run("500", "S");
        Assert.Equal(0.5f, color());
    }

    [Fact]
    public void MonsterWalksTowardTheChasedCharacterAndAnimates()
    {
        Stages.Build("game");
        Run("60");
        var distance = () => Vector3.Distance(Position("Monster"), Position("Character1"));
        float before = distance();
        Run("10");
        Assert.True(distance() < before);
        var anim = Get<Animator>("Sprite");
        // Heading from (-24, -18) toward (0, 0.5) is up and to the right, so both move values are
        // 1.
        Assert.Equal((1f, 1f, true), (anim.GetFloat("moveX_5"), anim.GetFloat("moveY_5"), anim.GetBool("PlayerMoving_5")));
        Run("Monster.speed 0", "");
        Assert.False(anim.GetBool("PlayerMoving_5"));
    }

    [Fact]
    public void ExitLoadsTheWinOrLossSceneAndTheMonsterTheCaughtOne()
    {
        Stages.Build("game");
        // 60 frames to the left cover 6 units, from x 0 to Exit at -6.
        Run("60", "60 LeftArrow");
        Assert.Equal(2, SceneManager.loadedScene);

        Stages.Build("game");
        Run("60");
        // With Character4's work set by hand, the exit loads build index 5 instead of 2.
        Get<PlayerBehaviour>("Character4").workDone = new[] { 1, 1, 1, 0.5 };
        Run("60 LeftArrow");
        Assert.Equal(5, SceneManager.loadedScene);

        Stages.Build("game");
        // 20 frames to the right move Character2 2 units, from x 3 onto Character3 at x 5, and
        // that contact loads nothing.
        Run("60", "Q", "20 RightArrow");
        Assert.True(Vector3.Distance(Position("Character2"), Position("Character3")) < 1);
        Assert.Null(SceneManager.loadedScene);
        // At speed 100 the monster covers 40 units in 20 frames, more than the 30 or so to
        // Character1, so the catch loads scene 3.
        Run("Monster.speed 100", "20");
        Assert.Equal(3, SceneManager.loadedScene);
    }
}
