// The engine's part of the game: it builds the scene, runs the frames and feeds the pointer and
// the back key from commands typed one per line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host {
    public static void Main(string[] args) {
        string data = "save";
        int width = 1080;
        int height = 1920;
        for (int i = 0; i + 1 < args.Length; i += 2) {
            if (args[i] == "--data") {
                data = args[i + 1];
            } else if (args[i] == "--screen") {
                string[] size = args[i + 1].Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
        }
        Host.Start(data, width, height);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Command(line)) {
        }
    }

    /// <summary>
    /// Builds the scene for an Android device of that screen, saving under data, and runs the
    /// first frame, in which the scene's scripts start.
    /// </summary>
    public static void Start(string data, int width, int height) {
        Directory.CreateDirectory(data);
        HostScene.Build();
        Application.platform = RuntimePlatform.Android;
        Application.persistentDataPath = data;
        Screen.width = width;
        Screen.height = height;
        SceneManager.RunFrame();
    }

    /// <summary>
    /// Runs one command; false when the run ends (quit, or the game quit).
    /// </summary>
    public static bool Command(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length == 0 ? "" : words[0];
        if (command == "tap" && words.Length == 2) {
            GameObject target = Host.Find(words[1], SceneManager.GetActiveScene().GetRootGameObjects());
            if (target == null) {
                Console.WriteLine("no active object " + words[1]);
            } else {
                Host.Frame(target.transform.position, true, false, false);
                Host.Frame(target.transform.position, false, true, false);
            }
        } else if ((command == "down" || command == "move" || command == "up") && words.Length == 3) {
            Vector3 point = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
            Host.Frame(point, command == "down", command == "up", false);
        } else if (line.Trim() == "key escape") {
            Host.Frame(null, false, false, true);
            Host.Frame(null, false, false, false);
        } else if (command == "wait" && words.Length == 2) {
            for (int i = int.Parse(words[1]); i > 0; i--) {
                Host.Frame(null, false, false, false);
            }
        } else if (line.Trim() == "show") {
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) {
                Host.Show(root);
            }
        } else if (line.Trim() == "quit") {
            return false;
        } else if (command != "") {
            Console.WriteLine("unknown command: " + line);
        }
        return !Application.quitRequested;
    }

    /// <summary>
    /// One frame with the pointer at a world point (null: where it was) and the given presses.
    /// </summary>
    private static void Frame(Vector3? point, bool down, bool up, bool escape) {
        if (point != null) {
            Input.mousePosition = Camera.main.WorldToScreenPoint(point.Value);
        }
        Input.SetFrame(down, up, escape);
        SceneManager.RunFrame();
        Input.SetFrame(false, false, false);
    }

    private static GameObject Find(string name, GameObject[] objects) {
        foreach (GameObject found in objects) {
            if (found.activeSelf) {
                if (found.name == name) {
                    return found;
                }
                GameObject child = Host.Find(name, Host.Children(found));
                if (child != null) {
                    return child;
                }
            }
        }
        return null;
    }

    private static GameObject[] Children(GameObject parent) {
        return Array.ConvertAll(parent.transform.Cast<Transform>().ToArray(), child => child.gameObject);
    }

    /// <summary>
    /// Prints each object active in the hierarchy that has a sprite or a text: its name, the
    /// sprite's name or the text, and its world position.
    /// </summary>
    private static void Show(GameObject shown) {
        if (!shown.activeSelf) {
            return;
        }
        SpriteRenderer renderer = shown.GetComponent<SpriteRenderer>();
        TextMesh text = shown.GetComponent<TextMesh>();
        string what = renderer != null && renderer.sprite != null ? renderer.sprite.name : text != null ? text.text : null;
        if (what != null) {
            Vector3 position = shown.transform.position;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1} at ({2:0.##}, {3:0.##})", shown.name, what, position.x, position.y));
        }
        foreach (GameObject child in Host.Children(shown)) {
            Host.Show(child);
        }
    }
}
