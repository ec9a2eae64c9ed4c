// The host's part: starts at scene 0 and plays Unity's role from commands typed one a line.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set when Application.Quit raises quitting; the read loop and the frames loop both check it,
    /// so a run stops after the current frame.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        // Register fills SceneManager.buildSettings, so it must run before the first LoadScene.
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while (!quit && (line = System.Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            // Any failure, from a bad number to a game script throwing mid-frame, is printed and
            // reading goes on; a mid-frame throw also drops that command's remaining frames.
            try
            {
                if (words.Length > 0)
                {
                    Run(words);
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine($"'{line}' skipped: {e.Message}");
            }
        }
    }

    static void Run(string[] words)
    {
        // A missing word throws FormatException; "axis Horizontal" fails when Number(2) asks for
        // word 2.
        string Word(int i) => i < words.Length ? words[i] : throw new System.FormatException("a word or number is missing");
        float Number(int i) => float.Parse(Word(i), CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "frames":
                // The cast truncates: frames 2.9 runs two frames, and zero or less runs none.
                for (int n = (int)Number(1); n > 0 && !quit; n--)
                {
                    Engine.RunFrame();
                }
                break;
            case "axis":
                Input.SetAxis(Word(1), Number(2));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                break;
            case "click":
                // A press lasts one frame, since Input.EndFrame clears it; two clicks before a
                // frames command count once.
                Input.PressMouseButton(0);
                break;
            case "key":
                Input.PressKey(System.Enum.Parse<KeyCode>(Word(1)));
                break;
            case "button":
                // The menu's manager is tried first, then the gameplay canvas; the cast gives both
                // sides of ?? one type.
                MonoBehaviour manager = Object.FindObjectOfType<MenuManager>() ?? (MonoBehaviour)Object.FindObjectOfType<GameplayCanvasManager>();
                // DeclaredOnly allows only public methods written on the manager's own class, not
                // inherited ones such as GetComponent.
                var method = manager?.GetType().GetMethod(Word(1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method == null)
                {
                    throw new KeyNotFoundException("no such button here");
                }
                // The method must take no arguments; DoNotWrapExceptions lets the script's own
                // exception reach Main's catch unwrapped.
                method.Invoke(manager, BindingFlags.DoNotWrapExceptions, null, null, null);
                break;
            case "state":
                System.Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, timeScale {Time.timeScale}");
                foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    Show(root.transform, "");
                }
                break;
            default:
                throw new KeyNotFoundException("unknown command");
        }
    }

    static void Show(Transform transform, string indent)
    {
        var parts = new List<string> { transform.gameObject.name, transform.gameObject.activeSelf ? "active" : "inactive", transform.position.ToString() };
        if (transform.GetComponent<Image>() is Image image)
        {
            parts.Add($"fill {image.fillAmount:0.00}");
        }
        if (transform.GetComponent<Animator>() is Animator animator)
        {
            parts.Add($"animator [{animator}]");
        }
        if (transform.GetComponent<TrailRenderer>() is TrailRenderer trail)
        {
            parts.Add(trail.emitting ? "trail on" : "trail off");
        }
        if (transform.GetComponent<AudioSource>() is AudioSource sound && sound.isPlaying)
        {
            parts.Add($"playing {sound.clip?.name}");
        }
        System.Console.WriteLine(indent + string.Join(", ", parts));
        // Each level of children gets two more spaces of indent.
        foreach (Transform child in transform)
        {
            Show(child, indent + "  ");
        }
    }
}
