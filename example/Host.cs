/*
 * Carries typed command lines into the engine loop. Start resets Engine, opens MainMenu and runs
 * one frame. Each Run call then parses one line and acts on the scene's objects. Most commands end
 * with one or more Engine.Frame calls, so the game's scripts see the change on their next Start,
 * FixedUpdate and Update; enter, exit, hit, explode and show run no frame. The static constructor
 * registers both scenes before Start's Load needs them, and the quit flag, raised by
 * Application.quitting and cleared by Start, ends both the wait loop and the caller's read loop.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game's scripts: registers the two scenes, opens MainMenu and carries
/// out the typed commands, one a line.
/// </summary>
public static class Host
{
    /// <summary>
    /// Set from the Application.quitting event; Program's read loop and the wait command stop on
    /// it.
    /// </summary>
    public static bool quit;

    /// <summary>
    /// Runs once, before Host is first used, so both scenes are registered by the time Start calls
    /// Engine.Load.
    /// </summary>
    static Host()
    {
        Application.quitting += () => quit = true;
        Engine.AddScene("MainMenu", Scenes.MainMenu);
        Engine.AddScene("GamePlay", Scenes.GamePlay);
    }

    // Starts the game anew at its menu and runs its first frame.
    public static void Start()
    {
        // Makes float.Parse and the numbers that show prints use a dot on any machine, so "slide
        // Canvas/SettingsPanel/Music 0.5" parses the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset destroys every object and clears pending calls, keys and loads. PlayerPrefs
        // survive it.
        Engine.Reset();
        quit = false;
        Engine.Load("MainMenu");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one, and a blank line gives no words, which falls to case "".
        string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words.Length > 0 ? words[0] : "")
            {
                case "":
                    break;
                case "click":
                    // The third word is the argument, e.g. "click LevelSelection.Func_LoadLevel 3"
                    // gives target "LevelSelection.Func_LoadLevel" and number "3".
                    Click(arg, words.Length > 2 ? words[2] : null);
                    break;
                case "slide":
                    // A missing third word throws IndexOutOfRangeException, which the catch below
                    // reports as "cannot ...".
                    Find(arg).GetComponent<Slider>().value = float.Parse(words[2]);
                    Engine.Frame();
                    break;
                case "key":
                    // The pressed key is cleared at the end of the next frame, so GetKeyDown sees
                    // it during exactly that frame.
                    Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                    Engine.Frame();
                    break;
                case "enter":
                    Touch(arg, "OnTriggerEnter");
                    break;
                case "exit":
                    Touch(arg, "OnTriggerExit");
                    break;
                case "hit":
                    Touch(arg, "OnCollisionEnter");
                    break;
                case "wait":
                    // Seconds become whole frames of 0.02 s each: "wait 1" runs 50 frames and
                    // "wait 0.5" runs 25.
                    for (int i = Mathf.RoundToInt(float.Parse(arg) / Engine.frameTime); i > 0 && !quit; i--)
                    {
                        Engine.Frame();
                    }
                    break;
                case "show":
                    Show();
                    break;
                case "explode":
                    Find(arg).AddComponent<ExplodeMesh>();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            // Any failure (no matching object, an unparsable number, a missing word) prints one
            // line and leaves the program running. A TargetInvocationException is excluded by the
            // filter and leaves Run.
            Console.WriteLine("cannot " + line + ": " + e.Message);
        }
    }

    // A button press: the public method of the first component of that type, active ones first,
    // then the frame that follows it. Where the scene wires buttons to that method, one of them
    // that is shown and on must be there to press.
    static void Click(string target, string number)
    {
        string call = number == null ? target : target + " " + number;
        Button[] wired = Engine.Objects.Select(o => o.GetComponent<Button>()).Where(b => b != null && b.onClick != null && b.onClick.Split(' ')[0] == target).ToArray();
        // When any button is wired to this method, the click goes through only if one wired to the
        // exact call is active in the hierarchy, interactable and has its Image enabled. Otherwise
        // it prints "off" and no frame runs. Unwired methods are called directly.
        if (wired.Length > 0 && !wired.Any(b => b.onClick == call && b.gameObject.activeInHierarchy && b.interactable && b.GetComponent<Image>().enabled))
        {
            Console.WriteLine("the button for " + call + " is off");
            return;
        }
        // The target must hold "Script.Method"; without a dot, names[1] throws and Run reports it.
        string[] names = target.Split('.');
        // OrderByDescending is stable, so active objects come first in creation order, then
        // inactive ones. First throws when no component has that type name.
        Component component = Engine.Objects.OrderByDescending(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>()).First(c => c.GetType().Name == names[0]);
        // GetMethod finds only public methods; for anything else it gives null, and the next line
        // then throws.
        MethodInfo method = component.GetType().GetMethod(names[1]);
        ParameterInfo[] parameters = method.GetParameters();
        // Only the first parameter is filled: "3" becomes int 3. A missing number for a value-type
        // parameter makes ChangeType throw.
        object[] args = parameters.Length == 0 ? null : new object[] { Convert.ChangeType(number, parameters[0].ParameterType) };
        try
        {
            method.Invoke(component, args);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown by the game's method is printed in full, and the frame below
            // still runs.
            Console.WriteLine(e.InnerException);
        }
        Engine.Frame();
    }

    // The bike that the level's camera follows enters, leaves or hits an active object tagged so.
    static void Touch(string tag, string message)
    {
        // Takes the player field of the first CameraController. In MainMenu there is none, so
        // First throws and Run reports it.
        GameObject bike = Engine.Objects.Select(o => o.GetComponent<CameraController>()).First(c => c != null).player;
        GameObject other = Engine.Objects.First(o => o.tag == tag && o.activeInHierarchy);
        // Collision messages get a Collision that wraps the other object; trigger messages get its
        // Collider component.
        bike.SendMessage(message, message == "OnCollisionEnter" ? new Collision(other) : (object)other.GetComponent<Collider>());
    }

    static void Show()
    {
        Console.WriteLine("time scale " + Time.timeScale + ", listener volume " + AudioListener.volume + ", fog " + (RenderSettings.fog ? "on" : "off") + ", skybox " + (RenderSettings.skybox ? RenderSettings.skybox.name : "none"));
        // Active objects are printed in creation order, one line each, e.g.
        // "Canvas/SettingsPanel/Music slider 0.5".
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string line = Path(go);
            Text text = go.GetComponent<Text>();
            Slider slider = go.GetComponent<Slider>();
            Button button = go.GetComponent<Button>();
            Image image = go.GetComponent<Image>();
            AudioSource audio = go.GetComponent<AudioSource>();
            WheelCollider wheel = go.GetComponent<WheelCollider>();
            Rigidbody body = go.GetComponent<Rigidbody>();
            line += text ? " \"" + text.text + "\"" : "";
            line += slider ? " slider " + slider.value : "";
            line += button ? (button.interactable ? " button on" : " button off") : "";
            line += image && !image.enabled ? " hidden" : "";
            line += audio ? " volume " + audio.volume : "";
            line += wheel ? " torque " + wheel.motorTorque : "";
            line += body ? string.Format(" rotation ({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", body.rotation.x, body.rotation.y, body.rotation.z, body.rotation.w) : "";
            // A position of exactly (0, 0, 0) is left out.
            line += go.transform.position.Equals(new Vector3()) ? "" : " at " + go.transform.position;
            Console.WriteLine(line);
        }
    }

    public static string Path(GameObject go)
    {
        // Joins names from the root down with "/", e.g. "Canvas/LevelSelectionPanel/Level3/Lock".
        // Names repeat across the scene, so only the full path tells such objects apart.
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    // The object with that path or name, active ones first.
    public static GameObject Find(string path)
    {
        // A bare name matches the first object with that name, active ones preferred. "Lock" gives
        // the first Lock under any level button.
        return Engine.Objects.OrderByDescending(o => o.activeInHierarchy).First(o => Path(o) == path || o.name == path);
    }
}
