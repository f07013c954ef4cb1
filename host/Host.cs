/*
 * Reads player commands from standard input and turns each into one simulated action on the
 * running game, followed by at least one frame of 1/60 s. The constructor resets Engine, registers
 * every scene builder from Scenes and then loads the menu, so scenes must be registered before the
 * first load. Run takes the first word as the command and the trimmed remainder as its argument. A
 * failed command prints an error and steps no frame. Show writes each object's state and the saved
 * values as text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game as Unity would: loads MenuScene, steps frames of 1/60 s and passes on the player's
/// commands, one a line. Each action is followed by one frame.
/// </summary>
public class Host
{
    public const float Frame = 1f / 60;

    public Host()
    {
        Engine.Reset();
        Scenes.Register();
        Run("load MenuScene");
    }

    public static void Main()
    {
        var host = new Host();
        string line;
        // The loop ends when Application.Quit has set Engine.Quit, when input runs out, or on a
        // line that reads "quit" once spaces are trimmed.
        while (!Engine.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                host.Run(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // Parse failures on a number and too few words (words[1] or words[2] past the end)
                // are reported here; any other exception still ends the program.
                Console.WriteLine("error: " + line.Trim() + ": a word is missing or is not a number");
            }
        }
    }

    public void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Gives the argument with its inner spaces kept. For example, "load  Level1 " trims to
        // "load  Level1", Substring(4) leaves "  Level1", and the trim gives "Level1".
        string rest = line.Trim().Substring(words[0].Length).Trim();
        string error;
        switch (words[0])
        {
            case "load":
                // A name that Engine does not know is reported rather than loaded, so no frame is
                // stepped for it.
                error = Engine.HasScene(rest) ? null : "unknown scene " + rest;
                if (error == null)
                {
                    SceneManager.LoadScene(rest);
                }
                break;
            case "click":
                error = Click(rest);
                break;
            case "press":
                // The optional number is a 1-based index among the buttons with that name, so
                // "press Play 2" picks the second one, and "press Play" the first.
                error = Press(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                break;
            case "gui":
                // The click is only seen while the GUI is drawn during a step, so this command
                // steps its own frame and reads GuiClicked afterwards.
                Engine.ClickGui(rest);
                Engine.Step(Frame);
                error = Engine.GuiClicked ? null : "no button " + rest;
                break;
            case "tap":
                Engine.Tap();
                error = null;
                break;
            case "touch":
            case "hit":
                error = Contact(words[1], words[2], words[0] == "touch");
                break;
            case "add":
                error = Add(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "pref":
                // The value is everything after the key, so it may hold spaces.
                Pref(words[1], rest.Substring(words[1].Length).Trim());
                return;
            case "wait":
                // Invariant culture makes "0.5" parse the same on any locale; waiting adds no
                // extra frame.
                Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                return;
            case "show":
                Console.Write(Show());
                return;
            default:
                error = "unknown command " + words[0];
                break;
        }
        // On success one frame follows the action, but gui is left out because it has already
        // stepped its frame above.
        if (error != null)
        {
            Console.WriteLine("error: " + error);
        }
        else if (words[0] != "gui" && Engine.Step(Frame))
        {
            // A new scene starts on the frame after its load.
            Engine.Step(Frame);
        }
    }

    public void Wait(float seconds)
    {
        // The frame count is rounded: 0.5 s gives 30 frames and 0.01 s gives round(0.6) = 1. The
        // wait stops early once the game quits.
        for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.Quit; i++)
        {
            Engine.Step(Frame);
        }
    }

    // The first live object with that tag, else with that name.
    public static GameObject Find(string key) =>
        Engine.Objects.FirstOrDefault(g => g.tag == key && g.activeInHierarchy) ??
        Engine.Objects.FirstOrDefault(g => (g.name == key || g.name == key + "(Clone)") && g.activeInHierarchy);

    // A scene button: it calls that public method of a script in the scene.
    static string Click(string method)
    {
        // Scripts are searched in object order, and the first one with a public parameterless
        // instance method of that name is used, even when several scripts have one.
        MonoBehaviour script = Engine.Objects.SelectMany(g => g.components.OfType<MonoBehaviour>())
            .FirstOrDefault(b => b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes) != null);
        if (script == null)
        {
            return "no script here has a method " + method;
        }
        Engine.Send(script, method);
        Engine.Flush();
        return null;
    }

    static string Press(string name, int n)
    {
        // This matches both the name and its "(Clone)" copies, and it includes inactive objects
        // because it does no activeInHierarchy check.
        Button[] buttons = Engine.Objects.Where(g => g.name == name || g.name == name + "(Clone)")
            .Select(g => g.GetComponent<Button>()).Where(b => b != null).ToArray();
        // This also rejects 0 and negative numbers.
        if (n < 1 || n > buttons.Length)
        {
            return "no button " + name + " " + n;
        }
        buttons[n - 1].OnPointerClick(new PointerEventData());
        Engine.Flush();
        return null;
    }

    static string Contact(string a, string b, bool trigger)
    {
        GameObject first = Find(a), second = Find(b);
        if (first == null || second == null)
        {
            // When both lookups fail, the first key is the one named.
            return "nothing here is tagged or named " + (first == null ? a : b);
        }
        Engine.Contact(first, second, trigger);
        return null;
    }

    // A new object with that script and a body without gravity, its fields filled as a scene's are.
    static string Add(string script, string tag)
    {
        // This searches the assembly that holds player for a MonoBehaviour subclass with exactly
        // this simple name; the first match wins.
        Type type = typeof(player).Assembly.GetTypes().FirstOrDefault(t => t.Name == script && typeof(MonoBehaviour).IsAssignableFrom(t));
        if (type == null)
        {
            return "no script " + script;
        }
        Engine.Build(() =>
        {
            GameObject g = Scenes.Make(script, tag, typeof(Rigidbody), type);
            g.GetComponent<Rigidbody>().useGravity = false;
            // A projectile flies at the speed of the level's shot.
            type.GetField("speed")?.SetValue(g.GetComponent<MonoBehaviour>(), Scenes.ShotSpeed);
            // This fills the new script's empty public Unity-object fields the same way a scene
            // build does.
            Scenes.Fill();
        });
        return null;
    }

    static void Pref(string key, string value)
    {
        // "5" is stored as an int, while "5.5" or "abc" is stored as a string.
        if (int.TryParse(value, out int number))
        {
            PlayerPrefs.SetInt(key, number);
        }
        else
        {
            PlayerPrefs.SetString(key, value);
        }
    }

    public static string Show()
    {
        var text = new StringBuilder("scene " + Engine.Scene + "\n");
        foreach (GameObject g in Engine.Objects)
        {
            text.Append(g.name + (g.activeInHierarchy ? " active" : " inactive") + " #" + g.tag + " " + g.transform.position);
            Quaternion r = g.transform.rotation;
            // Flipping the sign when w is negative gives the same rotation with w ≥ 0, so the
            // angle falls in 0..180°. Math.Min keeps acos from getting a w just above 1 through
            // rounding.
            float sign = r.w < 0 ? -1 : 1;
            // For example, 90° about z has w = cos 45° ≈ 0.7071, and 2·acos(0.7071) = 1.5708 rad =
            // 90°.
            double angle = 2 * Math.Acos(Math.Min(1, sign * r.w)) * 180 / Math.PI;
            // Anything under 0.005° would print as 0.00, so it counts as no rotation.
            if (angle >= 0.005)
            {
                text.Append(" rotation " + angle.ToString("F2", CultureInfo.InvariantCulture) + " about " + new Vector3(r.x, r.y, r.z).normalized * sign);
            }
            // The comparison uses the printed form, so a scale that rounds to 1.00 on every axis
            // counts as unit scale.
            if (g.transform.localScale.ToString() != "(1.00, 1.00, 1.00)")
            {
                text.Append(" scale " + g.transform.localScale);
            }
            Text label = g.GetComponent<Text>();
            Button button = g.GetComponent<Button>();
            Image image = g.GetComponent<Image>();
            AudioSource audio = g.GetComponent<AudioSource>();
            if (label != null)
            {
                // Newlines are escaped so that each object stays on a single output line.
                text.Append(" text \"" + label.text.Replace("\n", "\\n") + "\"" + (label.enabled ? "" : " hidden"));
            }
            if (button != null)
            {
                text.Append(button.interactable ? " interactable" : " not interactable");
            }
            if (image != null)
            {
                text.Append(" sprite " + (image.sprite == null ? "none" : image.sprite.name) + (image.enabled ? "" : " hidden"));
            }
            if (audio != null)
            {
                text.Append((audio.mute ? " muted" : "") + (audio.lastPlayed == null ? "" : " played " + audio.lastPlayed.name));
            }
            text.Append('\n');
        }
        foreach (var pref in Engine.Prefs)
        {
            // Invariant culture writes float values with a dot on any locale.
            text.Append("pref " + pref.Key + " " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture) + "\n");
        }
        return text.ToString();
    }
}
