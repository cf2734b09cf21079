// The engine's part: the three scenes built in code, with the objects and references that the
// scripts' fields name. Art and sound are blank placeholders. No game rule lives here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The current scene's buttons and toggles by their object's name, with what a press calls.</summary>
    public static readonly Dictionary<string, (Selectable control, Action handler)> Presses = new Dictionary<string, (Selectable, Action)>();

    public static void Register()
    {
        Engine.RegisterScene(0, Title);
        Engine.RegisterScene(1, Play);
        Engine.RegisterScene(2, Result);
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject { name = name, tag = tag };
        go.transform.position = new Vector3(x, y, z);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static SpriteRenderer Blank(GameObject go, float size)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        int pixels = (int)Math.Round(size * 100);
        renderer.sprite = Sprite.Create(new Texture2D(pixels, pixels), new Rect(0, 0, pixels, pixels), new Vector2(0.5f, 0.5f), 100);
        return renderer;
    }

    static void Box(GameObject go, float size) => go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);

    static AudioSource Source(GameObject go, string clip, float length, bool loop = false)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        source.loop = loop;
        return source;
    }

    static Text Label(GameObject go, string text = "")
    {
        Text label = go.AddComponent<Text>();
        label.text = text;
        return label;
    }

    static T Press<T>(GameObject go, Action handler) where T : Selectable
    {
        T control = go.AddComponent<T>();
        Presses[go.name] = (control, handler);
        return control;
    }

    static Camera MainCamera(float x, float y)
    {
        GameObject camera = Make("Camera", tag: "MainCamera", x: x, y: y, z: -10);
        camera.AddComponent<ScreenSize>();
        camera.AddComponent<AudioScript>();
        return camera.AddComponent<Camera>();
    }

    static void Title()
    {
        Presses.Clear();
        MainCamera(0, 0);
        GameObject background = Make("Background", z: 1);
        Blank(background, 2.56f);
        background.AddComponent<ScrollingBackground>();
        GameObject fader = Make("Fader");
        fader.AddComponent<GUITexture>().color = Color.black;
        ScreenFader screenFader = fader.AddComponent<ScreenFader>();

        GameObject canvas = Make("Canvas");
        TitleScreen title = canvas.AddComponent<TitleScreen>();
        GameObject startPanel = Make("StartPanel", canvas);
        title.startPanel = startPanel.transform;
        title.logo = Make("Logo", startPanel).AddComponent<Image>();
        title.copyright = Label(Make("Copyright", startPanel), "©");
        title.start = Press<Button>(Make("Start", startPanel), title.StartButton);
        Label(Make("StartText", title.start.gameObject));

        GameObject menu = Inactive(Make("MenuPanel", canvas));
        title.menuPanel = menu;
        title.difficulty1 = Press<Button>(Make("Difficulty1", menu), title.difficulty1Button);
        title.difficulty2 = Press<Button>(Make("Difficulty2", menu), title.difficulty2Button);
        title.difficulty3 = Press<Button>(Make("Difficulty3", menu), title.difficulty3Button);
        title.difficulty4 = Press<Button>(Make("Difficulty4", menu), title.difficulty4Button);
        title.difficulty5 = Press<Button>(Make("Difficulty5", menu), title.difficulty5Button);
        title.difficulty6 = Press<Button>(Make("Difficulty6", menu), title.difficulty6Button);
        title.difficulty7 = Press<Button>(Make("Difficulty7", menu), title.difficulty7Button);
        title.difficulty8 = Press<Button>(Make("Difficulty8", menu), title.difficulty8Button);
        title.buttonA = Press<Button>(Make("ButtonA", menu), title.pressedButtonA);
        title.buttonB = Press<Button>(Make("ButtonB", menu), title.pressedButtonB);
        title.play = Press<Button>(Make("Play", menu), screenFader.EndScene);
        title.quit = Press<Button>(Make("Quit", menu), title.QuitButton);
        Label(Make("QuitText", title.quit.gameObject));
        title.gameModeText = Label(Make("GameModeText", menu));
        title.difficultyText = Label(Make("DifficultyText", menu));

        title.infoButton = Press<Toggle>(Inactive(Make("InfoButton", canvas)), title.InstructionButton);
        title.soundSwitch = Press<Toggle>(Make("SoundSwitch", canvas), title.SoundOnOff);

        title.infoPanel = Inactive(Make("InfoPanel", canvas));
        for (int i = 1; i <= 8; i++)
        {
            GameObject info = Make("Info" + i, title.infoPanel);
            Label(info);
            info.AddComponent<Instructions>().textValue = i;
        }

        title.example = Inactive(Make("Example", canvas));
        GameObject finger = Make("dedo", title.example);
        dedo demo = finger.AddComponent<dedo>();
        finger.AddComponent<DemoClip>();
        demo.tile = Make("DemoTile", finger).transform;
        demo.mouse = Make("DemoMouse", finger).transform;
        demo.arrow = Make("DemoArrow", finger).transform;
        demo.stay = Make("DemoStay", finger).transform;
        foreach (Transform part in new[] { demo.tile, demo.mouse, demo.arrow, demo.stay }) Blank(part.gameObject, 0.64f);

        title.backToMain = Label(Inactive(Make("BackToMain", canvas)));
        title.soundOnOffText = Label(Inactive(Make("SoundOnOffText", canvas)));
    }

    static readonly string[] tileSides = { "U", "D", "L", "R", "UD", "LR", "UL", "UR", "DL", "DR", "UDL", "UDR", "ULR", "DLR", "UDLR" };

    static void Play()
    {
        Presses.Clear();
        Camera cam = MainCamera(1.28f, 0.64f);
        GameObject camera = cam.gameObject;
        Background background = camera.AddComponent<Background>();
        Maze maze = camera.AddComponent<Maze>();
        Controls controls = camera.AddComponent<Controls>();
        controls.audioSource = camera.AddComponent<AudioSource>();
        controls.bzzbzzAudio = new AudioClip("bzzbzz", 0.4f);
        controls.woodpopAudio = new AudioClip("woodpop", 0.3f);
        controls.fimAudio = new AudioClip("fim", 1);
        background.cam = cam;
        GameObject backgroundTile = Make("Background", x: 1.28f, y: 0.64f, z: 1);
        Blank(backgroundTile, 2.56f);
        background.background = backgroundTile.transform;

        GameObject mouse = Make("Mouse", x: 3.5f, y: 0);
        Blank(mouse, 0.64f);
        Box(mouse, 0.2f);
        MouseScript mouseScript = mouse.AddComponent<MouseScript>();
        mouseScript.anim = mouse.AddComponent<Animator>();
        mouseScript.audioSource = mouse.AddComponent<AudioSource>();
        mouseScript.woopwoopaudio = new AudioClip("woopwoop", 0.5f);
        mouseScript.fimaudio = new AudioClip("fim", 1);
        mouse.AddComponent<FollowTile>();
        controls.mouse = maze.mouse = mouse;

        GameObject cheese = Make("Cheese", tag: "Cheese", x: 3.5f, y: 0.5f);
        Blank(cheese, 0.64f);
        Box(cheese, 0.2f);
        cheese.AddComponent<FollowTile>();
        cheese.AddComponent<PositionCheese>();
        mouseScript.cheese = maze.cheese = cheese;

        GameObject fraidy = Cat("Fraidy", 3, typeof(FraidyScript), mouse);
        GameObject kitty = Cat("Kitty", 2.5f, typeof(KittyScript), mouse);
        GameObject katty = Cat("Katty", 2, typeof(KattyScript), mouse);
        katty.AddComponent<Animator>();
        GameObject dizzy = Cat("Dizzy", 1.5f, typeof(DizzyScript), mouse);
        GameObject lazzy = Cat("Lazzy", 1, typeof(LazzyScriptteste), mouse);
        LazzyScriptteste lazzyScript = lazzy.GetComponent<LazzyScriptteste>();
        lazzyScript.anim = lazzy.AddComponent<Animator>();
        lazzyScript.audioSource = lazzy.AddComponent<AudioSource>();
        lazzyScript.meowaudio = new AudioClip("meow", 0.6f);
        lazzyScript.ronronarAudio = Source(lazzy, "ronronar", 2, loop: true);
        controls.fraidy = maze.fraidy = fraidy;
        controls.kitty = maze.kitty = kitty;
        controls.katty = maze.katty = katty;
        controls.dizzy = maze.dizzy = dizzy;
        maze.lazzy = lazzy;

        GameObject mouseSign = Make("MouseSign");
        Blank(mouseSign, 0.64f);
        GameObject mazeSign = Make("MazeSign");
        Blank(mazeSign, 0.64f);
        controls.mouseSign = mouseSign.transform;
        controls.mazeSign = mazeSign.transform;
        GameObject[] arrows = new GameObject[5];
        string[] arrowNames = { "ArrowUp", "ArrowDown", "ArrowLeft", "ArrowRight", "Stay" };
        for (int i = 0; i < 5; i++)
        {
            arrows[i] = Make(arrowNames[i], tag: "Arrow", x: 5, y: 0, z: -1);
            Blank(arrows[i], 0.64f);
            Box(arrows[i], 0.64f);
            ArrowScript arrow = arrows[i].AddComponent<ArrowScript>();
            arrow.up = i == 0;
            arrow.down = i == 1;
            arrow.left = i == 2;
            arrow.right = i == 3;
            arrow.stay = i == 4;
            arrow.mouse = mouse;
            arrow.mouseSign = mouseSign.transform;
        }
        arrows[4].GetComponent<ArrowScript>().audioSource = Source(arrows[4], "arrows", 0.3f);
        mouseScript.arrowUp = arrows[0];
        mouseScript.arrowDown = arrows[1];
        mouseScript.arrowLeft = arrows[2];
        mouseScript.arrowRight = arrows[3];
        mouseScript.stay = arrows[4];

        GameObject slot = Make("Slot");
        Blank(slot, 0.64f);
        controls.slot = maze.slot = slot.transform;
        GameObject iris = Make("Iris", z: -2);
        Blank(iris, 5.12f);
        iris.AddComponent<Iris>().blackTexture = new Texture2D(1, 1);
        controls.iris = iris;
        maze.iris = iris.transform;
        GameObject catSound = Make("CatSound");
        catSound.AddComponent<CatSound>().audioSource = Source(catSound, "catstep", 0.5f);
        controls.stayAudio = Source(Make("StayAudio"), "stay", 0.4f);
        controls.soundSwitch = Press<Toggle>(Make("SoundSwitch"), controls.SoundOnOff);
        Press<Button>(Make("Exit"), controls.Exit);

        foreach (string sides in tileSides)
        {
            GameObject tile = Make("Tile" + sides, tag: "Tile");
            tile.layer = 10;
            Blank(tile, 0.64f);
            Box(tile, 0.64f);
            tile.AddComponent<AudioSource>();
            TileValues values = tile.AddComponent<TileValues>();
            values.up = sides.Contains('U');
            values.down = sides.Contains('D');
            values.left = sides.Contains('L');
            values.right = sides.Contains('R');
            values.deadEnd = sides.Length == 1;
            tile.AddComponent<TileMovement>();
            Engine.MarkPrefab(tile);
            typeof(Maze).GetField("tile" + sides).SetValue(maze, tile.transform);
        }
        GameObject screws = Make("Screws", tag: "Screws");
        Blank(screws, 0.2f);
        Box(screws, 0.2f);
        screws.AddComponent<FollowTile>();
        screws.AddComponent<Position>();
        Engine.MarkPrefab(screws);
        maze.screws = screws.transform;
        GameObject piece = Make("CheesePiece", tag: "CheesePiece");
        Blank(piece, 0.2f);
        Box(piece, 0.2f);
        piece.AddComponent<FollowTile>();
        piece.AddComponent<PositionCheese>();
        Engine.MarkPrefab(piece);
        maze.cheesePiece = piece;
    }

    /// <summary>A cat parked at its own place off the board, right of it, with its script, its
    /// mouse and, but for Lazzy, its next-tile marker.</summary>
    static GameObject Cat(string name, float y, Type script, GameObject mouse)
    {
        GameObject cat = Make(name, tag: "Cat", x: 3.5f, y: y);
        Blank(cat, 0.64f);
        Box(cat, 0.2f);
        cat.AddComponent<FollowTile>();
        Component behaviour = cat.AddComponent(script);
        script.GetField("mouse").SetValue(behaviour, mouse);
        script.GetField("nextTile")?.SetValue(behaviour, Make(name + "Next"));
        return cat;
    }

    static void Result()
    {
        Presses.Clear();
        MainCamera(0, 0);
        GameObject canvas = Make("Canvas");
        Options options = canvas.AddComponent<Options>();
        options.audioSource = Source(canvas, "win", 2);
        options.oText = Label(Make("OText", canvas));
        options.playAgain = Label(Make("PlayAgain", canvas));
        options.winLoseText = Label(Make("WinLoseText", canvas));
        options.yes = Label(Make("YesText", Press<Button>(Make("Yes", canvas), options.Yes).gameObject));
        options.no = Label(Make("NoText", Press<Button>(Make("No", canvas), options.No).gameObject));
        options.youWinA = Banner("YouWinA", canvas);
        options.youWinB = Banner("YouWinB", canvas);
        options.youLose = Banner("YouLose", canvas);
        options.soundSwitch = Press<Toggle>(Make("SoundSwitch", canvas), options.SoundOnOff);
    }

    static Transform Banner(string name, GameObject canvas)
    {
        GameObject banner = Make(name, canvas);
        banner.AddComponent<Image>();
        return banner.transform;
    }
}

/// <summary>The finger's animation clip, the engine's part: dedo's events at 0.5, 1.5 and 2.5 s of a
/// 3 s loop, from the start each time the demo is shown.</summary>
public class DemoClip : MonoBehaviour
{
    float shownAt;
    int fired;

    void OnEnable()
    {
        shownAt = Time.time;
        fired = 0;
    }

    void Update()
    {
        dedo finger = GetComponent<dedo>();
        while (Time.time - shownAt >= 0.5f + fired)
        {
            if (fired % 3 == 0) finger.tileMovement();
            else if (fired % 3 == 1) finger.mouseMovement();
            else finger.resetMovement();
            fired++;
        }
    }
}
