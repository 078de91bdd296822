// The start: loads the loading scene (whose SceneLoader loads "GameScene") and plays typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player
{
    const string Commands = "commands: click NAME | slide NAME VALUE | key KEYCODE | drag DX DY | axis NAME VALUE | wait SECONDS | state";

    public static void Start()
    {
        Scenes.Register();
        UnityHost.LoadScene("Loading");
        UnityHost.Run(0.1f);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one command and returns what it answers (the game's own log goes to the console).</summary>
    public static string Execute(string line)
    {
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click":
                bool clicked = Object.FindObjectsOfType<Button>().Where(b => b.name == words[1]).Any(b => b.Click());
                UnityHost.Frame();
                return clicked ? "clicked " + words[1] : "cannot click " + words[1];
            case "slide":
                var slider = Object.FindObjectsOfType<Slider>().First(s => s.name == words[1]);
                slider.value = Number(words[2]);
                UnityHost.Frame();
                return words[1] + " = " + slider.value;
            case "key":
                UnityHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                UnityHost.Frame();
                return "pressed " + words[1];
            case "drag":
                var from = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                var delta = new Vector3(Number(words[1]), Number(words[2]), 0f);
                int steps = Math.Max(2, (int)Math.Ceiling(delta.magnitude / 10f));
                for (int i = 0; i <= steps; i++)
                {
                    UnityHost.SetMouse(from + delta * ((float)i / steps), true);
                    UnityHost.Frame();
                }
                UnityHost.SetMouse(from + delta, false);
                UnityHost.Frame();
                return "dragged " + words[1] + " " + words[2];
            case "axis":
                UnityHost.SetAxis(words[1], Number(words[2]));
                return words[1] + " = " + words[2];
            case "wait":
                UnityHost.Run(Number(words[1]));
                return "waited " + words[1];
            case "state":
                return State();
            default:
                return Commands;
        }
    }

    static string Pose(Transform t) { return t.position + " rotation " + t.eulerAngles; }

    public static string State()
    {
        var s = new StringBuilder();
        s.AppendLine("screens: " + string.Join(", ", Object.FindObjectsOfType<CanvasAlpha>()
            .Where(c => c.GetComponent<CanvasGroup>().interactable).Select(c => c.name)));
        foreach (var text in Object.FindObjectsOfType<Text>()) s.AppendLine("text " + text.name + ": " + text.text);
        foreach (var b in Object.FindObjectsOfType<SelectionButton>()) s.AppendLine("control " + b.name + ": " + b.GetComponent<Image>().sprite.name);
        foreach (var b in Object.FindObjectsOfType<Button>().Where(b => b.Clickable))
            s.AppendLine("button " + b.name);
        s.AppendLine("car: " + Pose(GameObject.Find("Car").transform));
        var sniper = GameObject.Find("Sniper");
        if (sniper) s.AppendLine("sniper: " + Pose(sniper.transform) + " zoom " + sniper.GetComponent<GunHanddle>().Zoom);
        s.AppendLine("arrow: " + Pose(GameObject.Find("Arrow").transform));
        foreach (var animal in Object.FindObjectsOfType<AnimalAnimationController>())
            s.AppendLine("animal: " + Pose(animal.transform) + " " + animal.AnimationState);
        return s.ToString().TrimEnd();
    }

    public static int Main()
    {
        Start();
        string line;
        while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
            Console.WriteLine(Execute(line));
        return 0;
    }
}
