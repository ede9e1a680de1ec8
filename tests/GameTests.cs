// ジョブごとのテストと、ジョブが頼るルールのテスト。シーンは例 (Game) が組み立てる
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// スタンドインの状態は static なので一つずつ走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // 読み込みは次のフレーム
    static string Loaded()
    {
        // Runs the frame in which the requested scene gets built, then reports which scene is
        // active.
        Host.Frame();
        return SceneManager.GetActiveScene().name;
    }

    static GameObject[] Tagged(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
        }
    }

    static void Load(string scene)
    {
        // Boot first resets the shared static state a previous test may have changed; the frame
        // afterwards builds the requested scene.
        Game.Boot();
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    // きのこと、パレットを切り替えてたけのこを置く
    static void PlaceBoth(int kinokos, int takenokos)
    {
        for (int i = 0; i < kinokos; i++)
        {
            // Kinoko go at x 0, 2, 4 on z -3 and takenoko on z 3. They are two apart, so no click
            // lands on a character already placed.
            Game.Place("KinokoToggle", 2 * i, -3);
        }
        Game.Find<ToggleSwitchScript>("Switch").OnClick();
        for (int i = 0; i < takenokos; i++)
        {
            Game.Place("TakenokoToggle", 2 * i, 3);
        }
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Allows an error of 0.001 and reports the actual vector on failure.
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"({actual.x}, {actual.y}, {actual.z})");
    }

    [Fact]
    public void TitleStartLoadsStageSelect()
    {
        Game.Boot();
        Host.Frame();
        Game.Find<GameStart>("StartButton").OnStartButtonClicked();
        // The title's start button, the title script and change.OnClick are checked as three ways
        // into Stageselect.
        Assert.Equal("Stageselect", Loaded());
        Game.Find<TitleScript>("Title").StartButton();
        Assert.Equal("Stageselect", Loaded());
        SceneManager.LoadScene("scene1");
        Host.Frame();
        Game.Find<change>("StartButton").OnClick();
        Assert.Equal("Stageselect", Loaded());
    }

    [Fact]
    public void SideAndStageChooseScene()
    {
        Load("Stageselect");
        Assert.True(Game.Find<Toggle>("KinokoToggle").isOn);
        Game.Find<TitleScript>("Title").Stage2();
        // The scene name is the side, then stage, then the number.
        Assert.Equal("kinokostage2", Loaded());
        Load("Stageselect");
        Game.Find<Toggle>("TakenokoToggle").isOn = true;
        Game.Find<TitleScript>("Title").OnToggleChanged();
        Game.Find<TitleScript>("Title").Stage3();
        Assert.Equal("takenokostage3", Loaded());
    }

    [Fact]
    public void BackButtonsLoadTitle()
    {
        Load("kinokostage1");
        Game.Find<TitleBackScript>("BackButton").OnClick();
        Assert.Equal("scene1", Loaded());
        Load("takenokostage2");
        Game.Find<GameResultController>("StartButton").BackToTitle();
        Assert.Equal("scene1", Loaded());
    }

    [Fact]
    public void LeftClickOnFieldPlacesCharacter()
    {
        Load("kinokostage1");
        Game.Place("KinokoToggle", 1, -5);
        // The click hits the field top at y 0 and the character ends up at y 0.5. One kinoko costs
        // 10, taking the cost from 100 to 90.
        Near(new Vector3(1, 0.5f, -5), Assert.Single(Tagged("Kinoko")).transform.position);
        Assert.Equal(90, Game.Find<Slider>("CostBar").value);
    }

    [Fact]
    public void NothingPlacedOnCharacterOrOverUI()
    {
        Load("kinokostage1");
        Game.Place("KinokoToggle", 0, -5);
        // The second click at the same point hits the first character. The third is blocked
        // because the pointer counts as over UI, so only one cost of 10 is paid.
        Game.Place("KinokoToggle", 0, -5);
        EventSystem.current.pointerOverGameObject = true;
        Game.Place("KinokoToggle", 3, -5);
        Assert.Single(Tagged("Kinoko"));
        Assert.Equal(90, Game.Find<Slider>("CostBar").value);
    }

    [Fact]
    public void ToggleNotInteractableUnderCost()
    {
        Load("kinokostage1");
        // 5 is below the cost of one kinoko, so its toggle stops being interactable and the click
        // places nothing. At exactly 10 it is usable again after a frame.
        Game.Find<Slider>("CostBar").value = 5;
        Game.Place("KinokoToggle", 0, -5);
        Assert.False(Game.Find<Toggle>("KinokoToggle").interactable);
        Assert.Empty(Tagged("Kinoko"));
        Game.Find<Slider>("CostBar").value = 10;
        Host.Frame();
        Assert.True(Game.Find<Toggle>("KinokoToggle").interactable);
    }

    [Fact]
    public void RightClickRemovesCharacterAndGivesCostBack()
    {
        Load("kinokostage1");
        Game.Place("KinokoToggle", 0, -5);
        // This click hits only the field, so nothing is removed. The next one, at the character's
        // height, removes it and refunds the 10.
        Game.Mouse(1, new Vector3(3, 0, -5), new Vector3(3, 0, -5));
        Assert.Single(Tagged("Kinoko"));
        Game.Mouse(1, new Vector3(0, 0.5f, -5), new Vector3(0, 0.5f, -5));
        Assert.Empty(Tagged("Kinoko"));
        Assert.Equal(100, Game.Find<Slider>("CostBar").value);
    }

    [Fact]
    public void CostTextShowsSliderValue()
    {
        Load("kinokostage1");
        Assert.Equal("コスト : 100/100", Game.Find<Text>("CostText").text);
        Game.Find<Slider>("CostBar").value = 70;
        Host.Frame();
        Assert.Equal("コスト : 70/100", Game.Find<Text>("CostText").text);
    }

    [Fact]
    public void DragMovesCharacterUnderMouse()
    {
        Load("kinokostage1");
        Game.Place("KinokoToggle", 0, -5);
        Game.Mouse(0, new Vector3(0, 0.5f, -5), new Vector3(3, 1, -5));
        Near(new Vector3(3, 1, -5), Assert.Single(Tagged("Kinoko")).transform.position);
    }

    [Fact]
    public void SwitchSwapsPalettes()
    {
        Load("kinokostage1");
        // Kept as a reference, because GameObject.Find cannot see the palette once it is hidden.
        GameObject kinoko = GameObject.Find("KINOKO");
        Game.Find<ToggleSwitchScript>("Switch").OnClick();
        Assert.False(kinoko.activeSelf);
        Assert.NotNull(GameObject.Find("TAKENOKO"));
        Game.Find<ToggleSwitchScript>("Switch").OnClick();
        Assert.True(kinoko.activeSelf);
        Assert.Null(GameObject.Find("TAKENOKO"));
    }

    [Fact]
    public void StartButtonStartsBattle()
    {
        Load("kinokostage1");
        PlaceBoth(1, 1);
        StartButton start = Game.Find<StartButton>("StartButton");
        start.OnClick();
        // Null only if the switch and both palettes are all gone or hidden.
        Assert.Null(GameObject.Find("Switch") ?? GameObject.Find("KINOKO") ?? GameObject.Find("TAKENOKO"));
        GameObject kinoko = Tagged("Kinoko")[0], takenoko = Tagged("Takenoko")[0];
        Assert.True(kinoko.GetComponent<Movecontroller>().enabled && kinoko.GetComponent<KinokoAttack>().enabled);
        Assert.True(takenoko.GetComponent<MoveControllerTakenoko>().enabled && takenoko.GetComponent<TakenokoAttack>().enabled);
        Assert.True(start.GetComponent<GameResultController>().enabled);
        Assert.Equal("リセット", start.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void SecondStartClickReloadsStage()
    {
        Load("takenokostage2");
        PlaceBoth(1, 0);
        Game.Find<StartButton>("StartButton").OnClick();
        // One frame between the clicks lets the battle start before the second click reloads the
        // stage.
        Host.Frame();
        Game.Find<StartButton>("StartButton").OnClick();
        Assert.Equal("takenokostage2", Loaded());
        Assert.Empty(Tagged("Kinoko"));
        Assert.Equal("スタート", Game.Find<StartButton>("StartButton").GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void BothSidesWalkFightAndDie()
    {
        Load("kinokostage1");
        PlaceBoth(1, 1);
        GameObject kinoko = Tagged("Kinoko")[0], takenoko = Tagged("Takenoko")[0];
        Game.Find<StartButton>("StartButton").OnClick();
        Host.Frame();
        Assert.True(kinoko.GetComponent<Animator>().GetBool("speed") && takenoko.GetComponent<Animator>().GetBool("speed"));
        // After one frame, kinoko have moved toward positive z and takenoko toward negative z.
        Assert.True(kinoko.transform.position.z > -3 && takenoko.transform.position.z < 3);
        CharaStatus kinokoStatus = kinoko.GetComponent<CharaStatus>(), takenokoStatus = takenoko.GetComponent<CharaStatus>();
        // Runs until the first hit lands, for at most 200 frames; both sides are then at 80, after
        // one hit of 20 each.
        for (int i = 0; i < 200 && takenokoStatus.HP == 100; i++)
        {
            Host.Frame();
        }
        Assert.True(kinoko.GetComponent<Animator>().GetBool("attack") && takenoko.GetComponent<Animator>().GetBool("attack"));
        Assert.Equal(80, takenokoStatus.HP);
        Assert.Equal(80, kinokoStatus.HP);
        Frames(200);
        Assert.True(kinoko.GetComponent<Animator>().GetBool("death") && takenoko.GetComponent<Animator>().GetBool("death"));
        Assert.Empty(Tagged("Kinoko").Concat(Tagged("Takenoko")));
        // These counters are static on GameResultController and here count one death per side.
        Assert.Equal(1, GameResultController.DestroyedKinokosNumber);
        Assert.Equal(1, GameResultController.DestroyedTakenokosNumber);
    }

    [Fact]
    public void FallBelowStageKillsCharacter()
    {
        Load("kinokostage1");
        PlaceBoth(1, 1);
        Game.Find<StartButton>("StartButton").OnClick();
        Host.Frame();
        GameObject kinoko = Tagged("Kinoko")[0];
        // Put below the field, whose box ends at y -1, so it no longer stands on anything.
        kinoko.transform.position = new Vector3(0, -2, -3);
        Frames(2);
        Assert.True(kinoko.GetComponent<Animator>().GetBool("death"));
        Assert.Equal("たけのこ勝利！", Game.ResultText.text);
        Frames(5);
        Assert.Empty(Tagged("Kinoko"));
    }

    [Theory]
    [InlineData(2, 1, "きのこ勝利！")]
    [InlineData(1, 2, "たけのこ勝利！")]
    public void LargerSideWins(int kinokos, int takenokos, string result)
    {
        Load("kinokostage1");
        PlaceBoth(kinokos, takenokos);
        Game.Find<StartButton>("StartButton").OnClick();
        // 相手がいなくなっても、残った側は例外を出さない
        System.IO.TextWriter error = System.Console.Error;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetError(log);
        Frames(300);
        System.Console.SetError(error);
        Assert.Equal(result, Game.ResultText.text);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    static int Arrows()
    {
        // Counts only copies: Instantiate names them Arrow(Clone), so the prefab itself, named
        // Arrow, is left out.
        return Tagged("hitkinoko").Count(g => g.name == "Arrow(Clone)");
    }

    [Fact]
    public void ArcherArrowHitsEnemy()
    {
        Load("kinokostage1");
        Game.Place("KinokoArcherToggle", 0, -5);
        // With no kinoko to place, this only switches palettes and places one takenoko at (0, 3).
        PlaceBoth(0, 1);
        CharaStatus takenoko = Tagged("Takenoko")[0].GetComponent<CharaStatus>();
        for (int i = 0; i < 150 && takenoko.HP == 100; i++)
        {
            Host.Frame();
        }
        Assert.True(Tagged("Kinoko")[0].GetComponent<Animator>().GetBool("attack"));
        Assert.Equal(80, takenoko.HP);
        Assert.Equal(0, Arrows());
    }

    [Fact]
    public void ArrowsComeEveryTwoSecondsAndLastThree()
    {
        Load("kinokostage1");
        Game.Place("KinokoArcherToggle", 0, -5);
        // frames ends one above the number of frames run, so the first arrow exists 49 frames
        // after the placement.
        int frames = 1;
        for (; Arrows() == 0; frames++)
        {
            Host.Frame();
        }
        Assert.Equal(50, frames);
        // The second arrow appears 100 frames after the first. 50 frames later the first is gone,
        // so an arrow lasts more than 100 and at most 150 frames.
        Frames(99);
        Assert.Equal(1, Arrows());
        Host.Frame();
        Assert.Equal(2, Arrows());
        Frames(50);
        Assert.Equal(1, Arrows());
    }

    [Fact]
    public void ResultPanelNamesWinnerAndLeadsOn()
    {
        Load("kinokostage1");
        PlaceBoth(1, 0);
        Game.Find<StartButton>("StartButton").OnClick();
        Frames(100);
        Assert.Equal("きのこ勝利！", Game.ResultText.text);
        // The winner text is set first, and the panel appears one frame later.
        Assert.False(Game.ResultPanel.activeSelf);
        Host.Frame();
        Assert.True(Game.ResultPanel.activeSelf && Game.ResultText.gameObject.activeSelf);
        // ReTry reloads the same stage, and Game.ResultPanel then points at the new, hidden panel.
        Game.Find<GameResultController>("StartButton").ReTry();
        Assert.Equal("kinokostage1", Loaded());
        Assert.False(Game.ResultPanel.activeSelf);
        Game.Find<GameResultController>("StartButton").NextStage();
        Assert.Equal("kinokostage2", Loaded());
        Load("takenokostage3");
        Game.Find<GameResultController>("StartButton").NextStage();
        // NextStage adds one to the stage number and keeps the side.
        Assert.Equal("takenokostage4", Loaded());
        PlaceBoth(0, 1);
        Game.Find<StartButton>("StartButton").OnClick();
        Frames(2);
        Assert.Equal("たけのこ勝利！", Game.ResultText.text);
        // On stage 4 the winner text is set, but the text object stays hidden.
        Assert.False(Game.ResultText.gameObject.activeSelf);
    }

    [Fact]
    public void CameraFollowsZoomsAndOrbits()
    {
        Load("kinokostage1");
        Transform camera = GameObject.Find("Main Camera").transform, target = GameObject.Find("TargetGameObject").transform;
        Vector3 moved = camera.position + new Vector3(1, 0, 0);
        target.position = new Vector3(1, 0, 0);
        Host.Frame();
        // Moving the target by 1 in x moves the camera by the same offset within one frame.
        Near(moved, camera.position);
        Vector3 zoomed = camera.position + camera.forward * 5;
        // A scroll value of 1 moves the camera 5 units along its forward direction.
        Input.axes["Mouse ScrollWheel"] = 1;
        Host.Frame();
        Near(zoomed, camera.position);
        float distance = Vector3.Distance(camera.position, target.position);
        // Dragging sideways with the left button orbits the camera: the distance to the target
        // stays the same to three places while the camera moves more than 1.
        Input.mouseButtons[0] = true;
        Input.axes["Mouse X"] = 1;
        Host.Frame();
        Input.mouseButtons[0] = false;
        Assert.Equal(distance, Vector3.Distance(camera.position, target.position), 3);
        Assert.True(Vector3.Distance(zoomed, camera.position) > 1);
    }

    [Fact]
    public void MusicStopsAndClipBPlays()
    {
        Game.Boot();
        Host.Frame();
        BGMcontroller bgm = Game.Find<BGMcontroller>("BGM");
        bgm.OnClick2();
        // The music stops, and clip B is the one played as a one-shot.
        Assert.False(bgm.AS.isPlaying);
        Assert.Same(bgm.B, bgm.AS.oneShot);
    }
}
