// ホスト (Unity の役): シーンとプレハブを組み立て、マウスとボタンでゲームを遊ぶ
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    // キャラクターのレイヤー
    const int CharaLayer = 8;

    // プレハブ (シーンの外)
    public static GameObject Kinoko, Takenoko, KinokoArcher, TakenokoArcher;

    // 結果パネルとテキスト (最初は非表示)
    public static GameObject ResultPanel;
    public static Text ResultText;

    // パレットのトグル
    static List<Toggle> palette = new List<Toggle>();

    // dotnet run --project example -- [kinoko|takenoko] [1-4]
    public static void Main(string[] args)
    {
        // The scene asked for in Boot is built only when a frame runs. This frame must therefore
        // come before the first Find, which would otherwise get null and throw.
        Boot();
        Host.Frame();
        // タイトル: BGM を変えてスタート
        Find<BGMcontroller>("BGM").OnClick2();
        Find<GameStart>("StartButton").OnStartButtonClicked();
        Host.Frame();
        // サイドとステージを選ぶ
        TitleScript title = Find<TitleScript>("Title");
        if (args.Length > 0 && args[0] == "takenoko")
        {
            Find<Toggle>("KinokoToggle").isOn = false;
            Find<Toggle>("TakenokoToggle").isOn = true;
            title.OnToggleChanged();
        }
        // The stage method is picked by name, so a second argument of "3" calls Stage3. A value
        // that names no such method makes GetMethod return null, and Invoke then throws.
        typeof(TitleScript).GetMethod("Stage" + (args.Length > 1 ? args[1] : "1")).Invoke(title, null);
        Host.Frame();
        // 両方のキャラクターを置く
        Place("KinokoToggle", -2, -8);
        Place("KinokoToggle", 2, -8);
        Place("KinokoToggle", 0, -10);
        Place("KinokoArcherToggle", 0, -14);
        Find<ToggleSwitchScript>("Switch").OnClick();
        Place("TakenokoToggle", -2, 8);
        Place("TakenokoToggle", 2, 8);
        Place("TakenokoToggle", 0, 10);
        Place("TakenokoArcherToggle", 0, 14);
        // 一人を右クリックで消し、一人をドラッグする
        Mouse(1, new Vector3(0, 0.5f, 10), new Vector3(0, 0.5f, 10));
        Console.WriteLine(Find<Text>("CostText").text);
        // Presses on the kinoko at (2, -8) and releases over (4, 1, -8), dragging it there.
        Mouse(0, new Vector3(2, 0.5f, -8), new Vector3(4, 1, -8));
        // バトル開始
        StartButton start = Find<StartButton>("StartButton");
        start.OnClick();
        Console.WriteLine("ボタン: " + start.GetComponentInChildren<Text>().text);
        for (int i = 0; i < 5000 && !ResultPanel.activeSelf; i++)
        {
            Host.Frame();
        }
        Console.WriteLine("結果: " + (ResultText.gameObject.activeSelf ? ResultText.text : "(非表示)"));
        GameResultController result = Find<GameResultController>("StartButton");
        result.NextStage();
        Host.Frame();
        result.BackToTitle();
        Host.Frame();
    }

    // プレハブを作り、タイトルを読み込む
    public static void Boot()
    {
        // Index 0 is the left button and 1 the right one, as Mouse uses them; a fresh array also
        // clears any button left pressed.
        Input.mouseButtons = new bool[3];
        // Placement is skipped while the pointer is over UI, so Boot clears a flag that a previous
        // run may have set.
        EventSystem.current.pointerOverGameObject = false;
        // プレハブは最初の読み込みでシーンの外に出る
        Kinoko = Chara<KinokoDestroy, Movecontroller, KinokoAttack>("Kinoko", "hitkinoko");
        Takenoko = Chara<TakenokoDestroy, MoveControllerTakenoko, TakenokoAttack>("Takenoko", "hittakenoko");
        // The archer is built exactly like Kinoko, tag included, and is renamed afterwards so that
        // its palette toggle becomes KinokoArcherToggle.
        KinokoArcher = Chara<KinokoDestroy, Movecontroller, KinokoAttack>("Kinoko", "hitkinoko");
        KinokoArcher.name = "KinokoArcher";
        // Kinoko stand at negative z, so their arrows get a positive speed and the takenoko arrows
        // a negative one.
        KinokoArcher.AddComponent<arrowattack>().arrow = Arrow<arrowhit>("hitkinoko", 0.2f);
        TakenokoArcher = Chara<TakenokoDestroy, MoveControllerTakenoko, TakenokoAttack>("Takenoko", "hittakenoko");
        TakenokoArcher.name = "TakenokoArcher";
        TakenokoArcher.AddComponent<arrowattacktakenoko>().arrow = Arrow<arrowhittakenoko>("hittakenoko", -0.2f);
        // Must be set before LoadScene so that the load builds its objects through Build.
        Host.BuildScene = Build;
        SceneManager.LoadScene("scene1");
    }

    public static T Find<T>(string name)
    {
        // Looks only among live objects of the loaded scene; a missing or hidden name gives null,
        // and GetComponent then throws.
        return GameObject.Find(name).GetComponent<T>();
    }

    // パレットのトグルを一つだけ選び (ToggleGroup の役)、フィールドの点を左クリックする
    public static void Place(string toggle, float x, float z)
    {
        // Turns exactly one toggle on by name and every other off, including the toggles of the
        // hidden palette.
        palette.ForEach(t => t.isOn = t.name == toggle);
        // y 0 is the top face of the field, whose box spans y from -1 to 0, so the click hits the
        // field.
        Mouse(0, new Vector3(x, 0, z), new Vector3(x, 0, z));
        Console.WriteLine(Find<Text>("CostText").text);
    }

    // ボタンを押し、動かし、離す。位置はワールドの点をカメラで画面に写したもの
    public static void Mouse(int button, Vector3 from, Vector3 to)
    {
        // Needs the Main Camera, which only a stage scene builds, so Mouse and Place fail on the
        // title scenes.
        Input.mousePosition = Camera.main.WorldToScreenPoint(from);
        // The position is set before the press so the press frame sees the start point. The three
        // frames give press, move and release in that order.
        Input.mouseButtons[button] = true;
        Host.Frame();
        Input.mousePosition = Camera.main.WorldToScreenPoint(to);
        Host.Frame();
        Input.mouseButtons[button] = false;
        Host.Frame();
    }

    // シーンファイルの役
    static void Build(string scene)
    {
        Console.WriteLine("シーン: " + scene);
        if (scene == "scene1")
        {
            GameObject start = new GameObject("StartButton");
            start.AddComponent<GameStart>();
            start.AddComponent<change>();
            GameObject bgm = new GameObject("BGM");
            bgm.AddComponent<AudioSource>().isPlaying = true;
            BGMcontroller controller = bgm.AddComponent<BGMcontroller>();
            controller.A = new AudioClip { name = "A" };
            controller.B = new AudioClip { name = "B" };
        }
        else if (scene == "Stageselect")
        {
            Set(new GameObject("Title").AddComponent<TitleScript>(), "TakenokoToggle", new GameObject("TakenokoToggle").AddComponent<Toggle>(), "KinokoToggle", new GameObject("KinokoToggle").AddComponent<Toggle>());
        }
        else
        {
            // Every other name, such as kinokostage2 or takenokostage4, builds the same stage.
            Stage();
        }
    }

    // どのステージも同じ配置
    static void Stage()
    {
        GameObject field = new GameObject("Field");
        field.transform.position = new Vector3(0, -0.5f, 0);
        // With its center at y -0.5, the field covers x from -10 to 10, y from -1 to 0 and z from
        // -20 to 20.
        field.AddComponent<BoxCollider>().size = new Vector3(20, 1, 40);
        new GameObject("TargetGameObject");
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 20, -25);
        camera.transform.rotation = Quaternion.Euler(40, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        GameObject bar = new GameObject("CostBar");
        // The cost starts full at 100; one placed kinoko brings it to 90.
        bar.AddComponent<Slider>().value = 100;
        GameObject cost = Child(bar, "CostText");
        cost.AddComponent<Text>();
        cost.AddComponent<CostDisplay>();
        Set(new GameObject("DestroyScript").AddComponent<DestroyScript>(), "mask", new LayerMask { value = 1 << CharaLayer }, "Costbar", bar);
        palette.Clear();
        GameObject kinoko = Palette("KINOKO", bar, Kinoko, KinokoArcher);
        GameObject takenoko = Palette("TAKENOKO", bar, Takenoko, TakenokoArcher);
        takenoko.SetActive(false);
        GameObject toggleSwitch = new GameObject("Switch");
        Set(toggleSwitch.AddComponent<ToggleSwitchScript>(), "TAKENOKO", takenoko, "KINOKO", kinoko);
        ResultPanel = new GameObject("ResultPanel");
        ResultText = Child(ResultPanel, "ResultText").AddComponent<Text>();
        ResultPanel.SetActive(false);
        GameObject start = new GameObject("StartButton");
        Set(start.AddComponent<StartButton>(), "TAKENOKO", takenoko, "KINOKO", kinoko, "Switch", toggleSwitch);
        // Disabled until the battle starts, when StartButton turns it on.
        Set(start.AddComponent<GameResultController>(), "ResultPanel", ResultPanel, "ResultTextObject", ResultText.gameObject).enabled = false;
        // Reached through GetComponentInChildren; it reads リセット once the battle starts.
        Child(start, "Text").AddComponent<Text>().text = "スタート";
        new GameObject("BackButton").AddComponent<TitleBackScript>();
    }

    // プレハブごとに置くためのトグル
    static GameObject Palette(string name, GameObject bar, params GameObject[] prefabs)
    {
        GameObject group = new GameObject(name);
        foreach (GameObject prefab in prefabs)
        {
            // The toggle name is the prefab name plus Toggle: Kinoko gives KinokoToggle, and
            // KinokoArcher gives KinokoArcherToggle.
            Toggle toggle = Child(group, prefab.name + "Toggle").AddComponent<Toggle>();
            Set(toggle.gameObject.AddComponent<ToggleScript>(), "Prefab", prefab, "Costbar", bar);
            palette.Add(toggle);
        }
        return group;
    }

    // キャラクターのプレハブ: 動きと攻撃はスタートまで止めておく
    static GameObject Chara<TDestroy, TMove, TAttack>(string tag, string hitTag)
        where TDestroy : MonoBehaviour, new() where TMove : MonoBehaviour, new() where TAttack : MonoBehaviour, new()
    {
        GameObject chara = new GameObject(tag) { tag = tag, layer = CharaLayer };
        chara.AddComponent<CharaStatus>();
        chara.AddComponent<Animator>();
        chara.AddComponent<Rigidbody>();
        chara.AddComponent<BoxCollider>();
        chara.AddComponent<MouseDrag>();
        chara.AddComponent<TDestroy>();
        chara.AddComponent<TMove>().enabled = false;
        chara.AddComponent<TAttack>().enabled = false;
        // 前にある攻撃の当たり判定。その Atk で相手の HP を減らす
        GameObject hit = Child(chara, "hit");
        hit.tag = hitTag;
        // The character is still at the origin here, so this world position is also the local
        // offset 0.75 in front.
        hit.transform.position = new Vector3(0, 0, 0.75f);
        hit.AddComponent<CharaStatus>();
        BoxCollider box = hit.AddComponent<BoxCollider>();
        box.size = new Vector3(1, 1, 0.5f);
        box.isTrigger = true;
        box.enabled = false;
        hit.AddComponent<Swing>();
        return chara;
    }

    // 矢のプレハブ: speed の向きに相手の側へ飛ぶ
    static GameObject Arrow<T>(string tag, float speed) where T : MonoBehaviour, new()
    {
        // The tag tells the two sides' arrows apart. Copies are named Arrow(Clone), which is how
        // the tests count them.
        GameObject arrow = new GameObject("Arrow") { tag = tag };
        arrow.AddComponent<BoxCollider>().isTrigger = true;
        arrow.AddComponent<CharaStatus>().speed = speed;
        arrow.AddComponent<T>();
        return arrow;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // [SerializeField] の値をエディタのように入れる (名前と値の組)
    static T Set<T>(T target, params object[] values)
    {
        // Values alternate name, value. An odd count overruns the array, and a name that T does
        // not declare makes GetField return null, so the call throws.
        for (int i = 0; i < values.Length; i += 2)
        {
            typeof(T).GetField((string)values[i], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, values[i + 1]);
        }
        return target;
    }
}

// 攻撃アニメーションの役: attack の間、剣 (hit) を 0.2 秒ごとに振り上げ、振り下ろす
public class Swing : MonoBehaviour
{
    float time;

    void FixedUpdate()
    {
        time = transform.parent.GetComponent<Animator>().GetBool("attack") ? time + Time.deltaTime : 0;
        // Example: time 0.3 gives 0.3 % 0.4 = 0.3, so the sword is up at 1.5; time 0.45 gives
        // 0.05, so it is down at 0.
        transform.localPosition = new Vector3(0, time % 0.4f < 0.2f ? 0 : 1.5f, 0.75f);
    }
}
