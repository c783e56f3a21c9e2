using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads a scene, runs a frame for each line of standard input and prints
/// what the screen shows.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
        Load(args.Length > 0 ? args[0] : "start");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
            Do(line);
    }

    static bool loaded;

    /// <summary>
    /// Loads the scene at the end of a frame, as Application.LoadLevel does.
    /// </summary>
    public static void Load(string scene)
    {
        SceneManager.build = name =>
        {
            Scenes.Build(name);
            loaded = true;
        };
        SceneManager.LoadScene(scene);
        Frame();
    }

    // A new scene runs its first frame before the player can act, as in the engine.
    static void Frame()
    {
        PlayerLoop.Frame();
        if (loaded)
        {
            loaded = false;
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// Takes one line of input and runs its frame; wait runs N frames, show none.
    /// </summary>
    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (w.FirstOrDefault())
        {
            case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2])); break;
            case "press": Input.Press(int.Parse(w[1])); break;
            case "release": Input.Release(int.Parse(w[1])); break;
            case "hold": Input.Hold(Enum.Parse<KeyCode>(w[1])); break;
            case "free": Input.Free(Enum.Parse<KeyCode>(w[1])); break;
            case "scroll": Input.Scroll(float.Parse(w[1])); break;
            case "click": Click(w[1], w[2], w.Length > 3 ? w[3] : null); break;
            case "set": Set(GameObject.Find(w[1]), w[2]); break;
            case "wait": frames = int.Parse(w[1]); break;
            case "show": Show(Console.Out); return;
            default: Console.WriteLine("unknown input: " + line); return;
        }
        for (int i = 0; i < frames; i++)
            Frame();
    }

    /// <summary>
    /// What a UI button wired in the scene does: calls the public method on the object's component
    /// that has it, with a number or an object as its argument.
    /// </summary>
    static void Click(string name, string method, string arg)
    {
        foreach (MonoBehaviour c in GameObject.Find(name)?.GetComponents<MonoBehaviour>() ?? new MonoBehaviour[0])
        {
            MethodInfo m = c.GetType().GetMethod(method);
            if (m == null)
                continue;
            Type type = m.GetParameters().FirstOrDefault()?.ParameterType;
            m.Invoke(c, type == null ? null : new[] { type == typeof(GameObject) ? GameObject.Find(arg) : Convert.ChangeType(arg, type) });
            return;
        }
        Console.WriteLine($"no {method} on {name}");
    }

    static void Set(GameObject o, string value)
    {
        if (o?.GetComponent<InputField>() is InputField field)
            field.text = value;
        else if (o?.GetComponent<Slider>() is Slider slider)
            slider.value = float.Parse(value);
        else if (o?.GetComponent<Toggle>() is Toggle toggle)
            toggle.isOn = bool.Parse(value);
    }

    public static void Show(TextWriter output)
    {
        output.WriteLine($"screen {Screen.width}x{Screen.height}{(Screen.fullScreen ? " full screen" : "")}");
        foreach (GameObject o in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            string line = o.transform is RectTransform r ? $"{o.name} at {r.anchoredPosition} size {r.sizeDelta}" : $"{o.name} at {o.transform.position}";
            foreach (Component c in o.GetComponents<Component>())
                line += c switch
                {
                    Text t => $" text \"{t.text}\"",
                    InputField f => $" field \"{f.text}\"",
                    Slider s => $" slider {s.value}",
                    Toggle t => $" toggle {(t.isOn ? "on" : "off")}",
                    Camera e => $" size {e.orthographicSize}",
                    MeshRenderer m => $" colour {m.material.color}",
                    NavMeshObstacle n => $" obstacle {(n.enabled ? "on" : "off")}",
                    RawImage i when i.texture?.name != null => $" image {i.texture.name}",
                    MiniMap_controler m => "\n" + Minimap(m.mapImage.texture),
                    _ => ""
                };
            output.WriteLine(line);
        }
    }

    /// <summary>
    /// The minimap, top row first, a character for each 4x8 pixels: o a unit's marker, # the
    /// outline of the camera's view, . nothing.
    /// </summary>
    static string Minimap(Texture2D map)
    {
        StringBuilder rows = new StringBuilder();
        for (int y = map.height - 1; y >= 0; y -= 8)
        {
            for (int x = 0; x < map.width; x += 4)
            {
                char mark = '.';
                for (int i = 0; i < 32; i++)
                {
                    Color c = map.GetPixel(x + i % 4, y - i / 4);
                    if (c.a > 0 && mark != 'o')
                        mark = c.r < 1 ? 'o' : '#';
                }
                rows.Append(mark);
            }
            rows.AppendLine();
        }
        return rows.ToString().TrimEnd();
    }
}
