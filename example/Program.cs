// The host's part that Unity's scene and player would do: creates the scene's objects in code and fills
// the scripts' public fields, runs the frames, answers the web page's API call, and takes typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    static Main main;
    static otherCamMoves menu;
    static readonly List<TextMesh> texts = new List<TextMesh>();
    static readonly List<buttonColChange> setButtons = new List<buttonColChange>();

    public static void Main() {
        Console.WriteLine(Start());
        string line;
        while ((line = Console.ReadLine()) != null) {
            Console.WriteLine(Command(line));
        }
    }

    /// <summary>
    /// Loads the scene, runs the first frame, then answers KongScript's initAPI as the portal page does
    /// once its API has loaded. Returns the screen.
    /// </summary>
    public static string Start() {
        LoadScene();
        Engine.Frame();
        GameObject.Find("kongObj").SendMessage("onKongregateAPILoaded");
        return Show();
    }

    /// <summary>The scene: every object the scripts read, under the names by which they find them.</summary>
    public static Main LoadScene() {
        Engine.Reset();
        texts.Clear();
        setButtons.Clear();

        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Animation>();
        cam.AddComponent<AudioSource>();
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.SetActive(false);

        GameObject cube = new GameObject("Colorama");
        cube.AddComponent<Animation>();
        cube.AddComponent<AudioSource>();
        main = cube.AddComponent<Main>();
        main.cam = cam;
        main.mainSource2 = music;
        main.MainMat1 = new Material();
        main.MainMat2 = new Material();
        main.AboveMat1 = new Material();
        main.AboveMat2 = new Material();
        main.BottomMat1 = new Material();
        main.BottomMat2 = new Material();
        main.RightMat1 = new Material();
        main.RightMat2 = new Material();
        main.LeftMat1 = new Material();
        main.LeftMat2 = new Material();
        main.startColArray = Palette(1);
        main.pastelColArray = Palette(2);
        main.earthColArray = Palette(3);
        main.vibrantColArray = Palette(4);
        main.neonColArray = Palette(5);
        main.compColArray = Palette(6);
        main.tetradicColArray = Palette(7);
        main.jewelColArray = Palette(8);
        main.black = new Color(0, 0, 0);
        main.timeToFade = 1;
        main.timeToFade2 = 1;
        main.seconds = 1;
        main.secs2 = 1;
        main.partEmit1 = Particles("Particles1");
        main.partEmit2 = Particles("Particles2");
        main.partEmit3 = Particles("Particles3");
        main.partEmit4 = Particles("Particles4");

        main.textTimer = Text("Timer");
        main.textTimer.AddComponent<timer>().thingWithMain = cube;
        Text("Score").AddComponent<displayScore>().textTimer = main.textTimer;
        main.readyGoText = Text("ReadyGo");
        main.hiScoreAtGameOver = Text("HiScoreAtGameOver");
        main.CurColSetHiScore = Text("CurColSetHiScore");
        colorSwap title = Text("Title").AddComponent<colorSwap>();
        title.thingWithPs = main.partEmit1;
        title.hiScore = Text("HiScoreTitle");
        title.gameOver = Text("GameOver");

        menu = new GameObject("Menu").AddComponent<otherCamMoves>();
        menu.hiSco1 = Text("HiSco1");
        menu.hiSco2 = Text("HiSco2");
        menu.hiSco3 = Text("HiSco3");
        menu.hiSco4 = Text("HiSco4");
        menu.hiSco5 = Text("HiSco5");
        menu.CurColSetHiScore = main.CurColSetHiScore;

        GameObject kong = new GameObject("kongObj");
        kong.AddComponent<KongScript>().kongObj = kong;
        for (int arr = 1; arr <= 8; arr++) {
            GameObject button = new GameObject("Set" + arr);
            button.AddComponent<Button>();
            buttonColChange change = button.AddComponent<buttonColChange>();
            change.arr = arr;
            setButtons.Add(change);
        }
        return main;
    }

    /// <summary>
    /// Scene data: two colour sets of four distinct colours. Red tells the palette, green the set and
    /// blue the colour's place in the set, so no two are alike and none is black.
    /// </summary>
    static Main.MultiDimensionalColor[] Palette(int palette) {
        return Enumerable.Range(0, 2).Select(set => new Main.MultiDimensionalColor {
            colArray = Enumerable.Range(0, 4).Select(i => new Color(palette / 8f, set, i / 3f)).ToArray()
        }).ToArray();
    }

    static GameObject Particles(string name) {
        GameObject particles = new GameObject(name);
        particles.AddComponent<ParticleSystem>();
        particles.SetActive(false);
        return particles;
    }

    static GameObject Text(string name) {
        GameObject text = new GameObject(name);
        texts.Add(text.AddComponent<TextMesh>());
        return text;
    }

    /// <summary>
    /// One typed command: "wait S" runs S seconds of frames; a key's name goes down for one frame;
    /// "touch X Y" begins a touch for one frame; any other word clicks the button of that name, with an
    /// optional whole number. Returns the screen.
    /// </summary>
    public static string Command(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) {
            return Show();
        }
        if (words[0] == "wait") {
            for (int frame = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); frame > 0; frame--) {
                Engine.Frame();
            }
            return Show();
        }
        if (words[0] == "touch") {
            Input.Begin(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
        } else if (Enum.GetNames(typeof(KeyCode)).Contains(words[0])) {
            Input.Press(Enum.Parse<KeyCode>(words[0]));
        } else {
            // The scene's buttons call a public method of Main or otherCamMoves by name.
            object script = new object[] { main, menu }.FirstOrDefault(s => Click(s, words[0]) != null);
            if (script == null) {
                return "no button is called " + words[0];
            }
            Click(script, words[0]).Invoke(script, words.Skip(1).Take(1).Select(n => (object)int.Parse(n)).ToArray());
        }
        Engine.Frame();
        return Show();
    }

    static MethodInfo Click(object script, string name) {
        return script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
    }

    /// <summary>The screen in a few lines: camera clip, texts, the cube's side and faces, set and music.</summary>
    public static string Show() {
        string side = main.isFlipped
            ? $"side 1: centre {main.MainMat1.color}, up {main.AboveMat1.color}, right {main.RightMat1.color}, down {main.BottomMat1.color}, left {main.LeftMat1.color}"
            : $"side 2: centre {main.MainMat2.color}, up {main.AboveMat2.color}, right {main.RightMat2.color}, down {main.BottomMat2.color}, left {main.LeftMat2.color}";
        buttonColChange highlighted = setButtons.FirstOrDefault(b => b.GetComponent<Button>().colors.normalColor.Equals(Color.red));
        return "camera: " + main.cam.GetComponent<Animation>().lastPlayed + "\n"
            + "texts: " + string.Join(" | ", texts.Where(t => t.text != "").Select(t => t.gameObject.name + " \"" + t.text + "\"")) + "\n"
            + "cube " + side + "\n"
            + "colour set: " + (highlighted == null ? "none" : highlighted.arr.ToString())
            + ", music " + (main.cam.GetComponent<AudioSource>().mute ? "muted" : "on");
    }
}
