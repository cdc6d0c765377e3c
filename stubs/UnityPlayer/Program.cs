// Stand-in for the Unity player (the part of Unity that runs a built game): loads a scene built in code,
// runs frames, turns the commands typed on standard input into input, prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class UnityPlayer
{
    public static int Main(string[] args)
    {
        string scene = "Game";
        try
        {
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // The Unity player takes the screen size as separate -screen-width and
                    // -screen-height arguments and fullscreen from -screen-fullscreen, while this
                    // stub reads one WxH value and always asks for fullscreen.
                    case "--screen":
                        string[] size = Arg(args, ++i).Split('x');
                        Screen.SetResolution(int.Parse(size[0]), int.Parse(Arg(size, 1)), true);
                        break;
                    case "--data":
                        // In Unity, Application.persistentDataPath is read-only and the platform
                        // picks it, while this stub lets a command-line argument set it.
                        Application.persistentDataPath = System.IO.Path.GetFullPath(Arg(args, ++i));
                        break;
                    case "--language":
                        // In Unity, Application.systemLanguage is read-only and comes from the
                        // operating system, while this stub lets a command-line argument set it.
                        Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), Arg(args, ++i), true);
                        break;
                    default:
                        // The Unity player starts with the first scene in its build settings and
                        // takes no scene name, while this stub treats any unrecognised argument as
                        // the name of a scene built in code.
                        scene = args[i];
                        break;
                }
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            System.Console.Error.WriteLine("usage: UnityPlayer [SCENE] [--screen WxH] [--data DIR] [--language L] (" + e.Message + ")");
            return 2;
        }

        Action build = SceneByName(scene);
        if (build == null)
        {
            System.Console.Error.WriteLine("unknown scene " + scene + " (Game, LightCycle, StoreCharacters, GooglePlay)");
            return 2;
        }
        EngineHost.Echo = true;
        EngineHost.RealTime = true;
        EngineHost.LoadScene(build);
        EngineHost.Frame();

        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            System.Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (UsageException e)
            {
                System.Console.WriteLine(e.Message);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error: " + e);
            }
        }
        return 0;
    }

    public static Action SceneByName(string name)
    {
        switch (name)
        {
            case "Game": return GameScene.Build;
            case "LightCycle": return LightCycleTestScene.Build;
            case "StoreCharacters": return StoreCharactersTestScene.Build;
            case "GooglePlay": return GooglePlayTestScene.Build;
        }
        return null;
    }

    class UsageException : Exception
    {
        public UsageException(string message) : base(message) { }
    }

    static string Arg(string[] words, int index)
    {
        if (index >= words.Length) throw new ArgumentException("a value is missing");
        return words[index];
    }

    public static void Run(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (command)
        {
            case "wait":
                EngineHost.RunSeconds(Number(words, 0));
                break;
            case "key":
                if (words.Length != 1 || !Enum.TryParse(words[0], true, out KeyCode key))
                {
                    throw new UsageException("usage: key K (a KeyCode such as A, D, I, O, Space, UpArrow, Alpha1)");
                }
                EngineHost.PressKey(key);
                Frames(2);
                break;
            case "tap":
                if (words.Length == 2 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
                {
                    EngineHost.Tap(new Vector2(x, Number(words, 1)));
                    Frames(3);
                }
                else
                {
                    TapByName(rest);
                }
                break;
            case "swipe":
                EngineHost.Swipe(new Vector2(Number(words, 0), Number(words, 1)), new Vector2(Number(words, 2), Number(words, 3)), 6);
                Frames(10);
                break;
            case "type":
                UnityEngine.UI.InputField field = EngineHost.FindAll<UnityEngine.UI.InputField>().FirstOrDefault(f => f.isActiveAndEnabled);
                if (field == null)
                {
                    System.Console.WriteLine("no active input field");
                    break;
                }
                field.text = rest;
                field.onEndEdit.Invoke(rest);
                Frames(1);
                break;
            case "show":
                Show(rest);
                break;
            case "gizmos":
                EngineHost.DrawGizmos();
                Frames(1);
                break;
            default:
                System.Console.WriteLine("unknown command: " + command + " (wait, key, tap, swipe, type, show, gizmos)");
                break;
        }
    }

    static float Number(string[] words, int index)
    {
        if (index >= words.Length || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
        {
            throw new UsageException("usage: wait S | tap NAME | tap X Y | swipe X1 Y1 X2 Y2 (numbers)");
        }
        return number;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Frame();
        }
    }

    public static bool TapByName(string name)
    {
        GameObject target = EngineHost.AllObjects().FirstOrDefault(go => go != null && go.activeInHierarchy && go.name == name);
        if (target == null)
        {
            System.Console.WriteLine("no active object named " + name);
            Frames(1);
            return false;
        }
        UnityEngine.UI.Button uiButton = target.GetComponent<UnityEngine.UI.Button>();
        if (uiButton != null)
        {
            uiButton.onClick.Invoke();
            Frames(1);
            return true;
        }
        Vector3 world = target.transform.position;
        Button3D button3D = target.GetComponent<Button3D>();
        if (button3D != null)
        {
            world += new Vector3(button3D.position.x, button3D.position.y, 0f);
        }
        Camera camera = EngineHost.ActiveCameraOfHighestDepth();
        Vector3 point = camera.WorldToScreenPoint(world);
        EngineHost.Tap(new Vector2(point.x, point.y));
        Frames(3);
        return true;
    }

    static void Show(string name)
    {
        foreach (GameObject go in EngineHost.AllObjects())
        {
            if (go == null || !go.name.Contains(name))
            {
                continue;
            }
            StringBuilder text = new StringBuilder();
            Vector3 p = go.transform.position;
            text.AppendFormat(CultureInfo.InvariantCulture, "{0} [{1}] at ({2:0.##}, {3:0.##}, {4:0.##})", go.name, go.activeInHierarchy ? "active" : "inactive", p.x, p.y, p.z);
            TextMesh mesh = go.GetComponent<TextMesh>();
            if (mesh != null) text.Append(" text \"" + mesh.text + "\"");
            UnityEngine.UI.Text uiText = go.GetComponent<UnityEngine.UI.Text>();
            if (uiText != null) text.Append(" text \"" + uiText.text + "\"");
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.sprite != null) text.Append(" sprite " + sprite.sprite.name + (sprite.enabled ? "" : " (hidden)"));
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying) text.Append(" playing " + audio.clip.name + (audio.mute ? " (muted)" : ""));
            Animation animation = go.GetComponent<Animation>();
            if (animation != null && animation.isPlaying)
            {
                foreach (AnimationState state in animation)
                {
                    if (animation.IsPlaying(state.name)) text.Append(" playing " + state.name);
                }
            }
            System.Console.WriteLine(text.ToString());
        }
        Frames(1);
    }
}
