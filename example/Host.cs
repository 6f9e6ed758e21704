// The start: does the host's part. It hands the game the user's token and app name (its two
// arguments) and the app's agent, points the server URLs at GAME_SERVER_URL (else at a server
// stand-in it starts), loads Home, and turns typed commands into frames and input.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using EasyAR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Seconds per simulated frame, at 30 frames a second. The wait command advances the game in
    /// steps of this size.
    /// </summary>
    const float FrameTime = 1f / 30;

    public static void Main(string[] args)
    {
        SceneLoad.Tokenname = args.Length > 0 ? args[0] : string.Empty;
        SceneLoad.AppName = args.Length > 1 ? args[1] : string.Empty;
        string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        // A missing or empty GAME_SERVER_URL starts the local server instead. A trailing slash is
        // trimmed because Scenes appends paths such as /question.
        Scenes.Register(string.IsNullOrEmpty(server) ? GameServer.Start() : server.TrimEnd('/'), new HostAgent());
        SceneManager.LoadScene("Home");
        PlayerLoop.Frame(FrameTime);
        string line;
        // Reads commands until end of input, or until Run returns false after quit.
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    /// <summary>Runs one command; false when the app quits.</summary>
    public static bool Run(string line)
    {
        // Splits into at most four words and drops empty ones, so the fourth word keeps any
        // further spaces. rest is the trimmed text after the first word, or null when there is
        // only one word.
        string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : null;
        switch (words.FirstOrDefault())
        {
            // An empty or all-space line gives no words and does nothing.
            case null:
                break;
            case "wait":
                // A bad number prints a prompt and leaves seconds at 0, so the loop below runs no
                // frames.
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Console.WriteLine("wait how many seconds?");
                }
                // Steps whole frames until the time is used up, sleeping one frame's time after
                // each. For example, wait 0.05 runs 2 frames, as 0.05 and then about 0.017 are
                // left before each.
                for (float left = seconds; left > 0; left -= FrameTime)
                {
                    PlayerLoop.Frame(FrameTime);
                    Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
                }
                break;
            case "scan":
                // With no text, the camera sees an empty QR code. Camera prints its own message
                // when the scene has no AR camera.
                Camera()?.SeeQRCode(rest ?? "");
                break;
            case "see":
                // Comparing with false keeps a missing camera (null) from printing a second
                // message. see with no name clears the view.
                if (Camera()?.SeeTarget(rest) == false)
                {
                    Console.WriteLine("no image target " + rest);
                }
                break;
            case "hit":
                // The ball is the first active object tagged Player. hit then sends the named
                // object a collision with it, as if the ball had struck that object.
                GameObject ball = GameObject.FindWithTag("Player");
                if (ball == null)
                {
                    Console.WriteLine("no ball in play");
                    break;
                }
                Find(rest)?.SendMessage("OnCollisionEnter", new Collision(ball), SendMessageOptions.DontRequireReceiver);
                break;
            case "tick":
                // Toggles are numbered from 1 in hierarchy order, the same order in which show
                // prints them. A non-number parses to 0 and is rejected.
                Toggle[] toggles = UnityEngine.Object.FindObjectsOfType<Toggle>();
                int.TryParse(rest, out int n);
                if (n < 1 || n > toggles.Length)
                {
                    Console.WriteLine("no toggle " + rest);
                    break;
                }
                toggles[n - 1].isOn = !toggles[n - 1].isOn;
                break;
            // Needs an object and a method name; otherwise send falls to unknown command. A fourth
            // word is passed as an int when it parses and as a string otherwise, so send Obj
            // Method 3 passes the int 3.
            case "send" when words.Length >= 3:
                object arg = words.Length < 4 ? null : int.TryParse(words[3], out int value) ? value : words[3];
                Find(words[1])?.SendMessage(words[2], arg);
                break;
            case "pause":
            case "resume":
                // Both go to every active object: pause sends true and resume sends false.
                Broadcast("OnApplicationPause", words[0] == "pause");
                break;
            case "quit":
                // Every active object hears of the quit before Run returns false and Main stops
                // reading.
                Broadcast("OnApplicationQuit", null);
                return false;
            case "show":
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    Show(root.transform, 1);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
        return true;
    }

    /// <summary>
    /// Camera and Find print why they return null, so callers only need ?. and print nothing more.
    /// </summary>
    static CameraDeviceBaseBehaviour Camera()
    {
        CameraDeviceBaseBehaviour camera = UnityEngine.Object.FindObjectOfType<CameraDeviceBaseBehaviour>();
        if (camera == null)
        {
            Console.WriteLine("no AR camera in this scene");
        }
        return camera;
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            Console.WriteLine("no active object " + name);
        }
        return found;
    }

    static void Broadcast(string method, object value)
    {
        // Reaches every active object; objects without the method are skipped without an error.
        foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Prints one line per active object, indented two spaces per depth, adding a Text as ": text"
    /// and a Toggle as [x] or [ ]. An inactive object hides its whole subtree.
    /// </summary>
    static void Show(Transform transform, int depth)
    {
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        Text text = transform.GetComponent<Text>();
        Toggle toggle = transform.GetComponent<Toggle>();
        Console.WriteLine(new string(' ', 2 * depth) + transform.name + (text != null ? ": " + text.text : "") + (toggle != null ? (toggle.isOn ? " [x]" : " [ ]") : ""));
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), depth + 1);
        }
    }
}
