// The host's part of the game, what the Unity engine does for these scripts: it builds each
// scene, runs frames of 0.02 s and turns typed commands into taps, drags and collisions.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Sets the data folder before anything loads, since scripts build their save paths from
    /// Application.persistentDataPath. Hands Scenes.Build to Engine as the scene builder, then runs
    /// one frame so the menu's Starts have run before the first command.
    /// </summary>
    public static void Start(string dataFolder)
    {
        Application.persistentDataPath = dataFolder;
        Engine.Quitting = false;
        Engine.Build = Scenes.Build;
        Engine.Load("Menu");
        Frame();
    }

    // A frame, with the host's event after its Starts; a frame that loads a scene is followed by
    // the new scene's first frame.
    static void Frame(Action hostEvent = null)
    {
        if (Engine.Frame(hostEvent))
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Splits on single spaces. The first word picks the command and rest is everything after it,
    /// so "click End the game" targets "End the game", while press, move, release, collide and send
    /// read fixed words from w.
    /// </summary>
    public static void Do(string line)
    {
        string[] w = line.Trim().Split(' ');
        string rest = line.Trim().Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "scene":
                Engine.Load(rest);
                Frame();
                break;
            case "frames":
                // A count of zero or less runs no frame; a count that isn't an integer makes
                // int.Parse throw.
                for (int i = int.Parse(rest); i > 0; i--)
                {
                    Frame();
                }
                break;
            case "click":
                GameObject target = Find(rest);
                // A Button that isn't interactable refuses the tap with a message, and no frame
                // runs. An object without a Button is tapped all the same, and a name with no
                // active object was already reported by Find.
                if (target != null && target.GetComponent<Button>() != null && !target.GetComponent<Button>().interactable)
                {
                    Console.WriteLine("not interactable: " + rest);
                }
                else if (target != null)
                {
                    // The tap arrives as OnMouseUpAsButton inside a frame, after that frame's
                    // Starts.
                    Frame(() => target.SendMessage("OnMouseUpAsButton"));
                }
                break;
            case "press":
            case "move":
            case "release":
                // The two flags tell a press from a release, and move sends both false.
                // Coordinates are the second and third words, e.g. "press 540 500".
                Input.Mouse(float.Parse(w[1]), float.Parse(w[2]), w[0] == "press", w[0] == "release");
                Frame();
                break;
            case "collide":
                // Each side gets OnCollisionEnter2D naming the other, within one frame. If either
                // name finds no active object, nothing is sent.
                GameObject a = Find(w[1]), b = Find(w[2]);
                if (a != null && b != null)
                {
                    Frame(() =>
                    {
                        a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
                        b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
                    });
                }
                break;
            case "send":
                int number;
                // Unlike the other commands, this runs no frame. The value is null with no fourth
                // word, an int when it parses ("send X Y 3" passes 3) and the string otherwise.
                Find(w[1])?.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out number) ? number : (object)w[3]);
                break;
            case "show":
                Console.WriteLine("scene: " + Engine.SceneName);
                foreach (GameObject go in Engine.Scene)
                {
                    // Only active objects with a Text are listed, each by its full parent path.
                    if (go.activeInHierarchy && go.GetComponent<Text>() != null)
                    {
                        Console.WriteLine(go.Path + ": " + go.GetComponent<Text>().text);
                    }
                }
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            Console.WriteLine("no active object: " + path);
        }
        return go;
    }

    /// <summary>
    /// Exits with 2 unless exactly one argument, the data folder, is given. Otherwise it feeds
    /// standard input line by line until input ends or a quit sets Engine.Quitting.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- DATA_FOLDER < commands.txt");
            return 2;
        }
        Start(args[0]);
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
        return 0;
    }
}
