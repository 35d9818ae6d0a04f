using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: starts at scene 0 and runs one command a line, each with the frames it needs
/// and then one more; the start reads them from standard input and the tests call them.
/// </summary>
public class Game
{
    /// <summary>
    /// One frame at 60 per second, about 0.0167 s; wait divides by it, so wait 1 runs 60 frames.
    /// </summary>
    const float Frame = 1f / 60;
    /// <summary>
    /// Public and private, instance and static, so Click can reach private handlers and static
    /// event fields.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public Game()
    {
        // Reload comes first because it clears Engine.Scenes along with the statics of the
        // scripts' assembly.
        Engine.Reload(typeof(AdsManager).Assembly);
        Engine.Scenes.AddRange(Scenes.All);
        Engine.Load(0);
    }

    public bool Quit => Engine.Quit;

    /// <summary>The first object of that name in the open scene, active or not.</summary>
    public static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    public void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            // Words after the third are joined with single spaces into one argument, so text with
            // spaces arrives whole; with no fourth word the method must take no parameter.
            case "click": Click(Find(w[1]), w[2].Split('.'), w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
            case "set": Set(Find(w[1]), w[2].Split('.'), string.Join(" ", w.Skip(3))); break;
            case "key":
                // Always Escape, whatever follows; this frame lets an Update see the key before
                // Step clears Keys, and the closing Step adds a second frame.
                Engine.Keys.Add(KeyCode.Escape);
                Engine.Step(Frame);
                break;
            case "touch":
                // Eight numbers, position x y and delta x y for two touches; fewer throw, and more
                // are ignored.
                var f = w.Skip(1).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                for (int i = 0; i < 8; i += 4)
                    Engine.Touches.Add(new Touch { position = new Vector2(f[i], f[i + 1]), deltaPosition = new Vector2(f[i + 2], f[i + 3]) });
                Engine.Step(Frame);
                break;
            case "enter": Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>()); break;
            case "exit": Find(w[1]).SendMessage("OnTriggerExit", Find(w[2]).GetComponent<Collider>()); break;
            case "hit": Find(w[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Find(w[2]) }); break;
            case "wait":
                // Rounded to whole frames: wait 0.5 runs 30 frames plus the closing one, and wait
                // 0.001 runs none.
                for (int i = 0; i < Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Frame); i++) Engine.Step(Frame);
                break;
            case "show": Show(Find(w[1]).transform, ""); break;
            case "prefs":
                foreach (var p in Engine.Prefs) Console.WriteLine(p.Key + " = " + p.Value);
                break;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
        // This also completes a scene load asked for during the command, because Step loads a
        // pending scene at its end.
        Engine.Step(Frame);
    }

    /// <summary>
    /// GameObject arguments are looked up by name; any other type goes through Convert.ChangeType,
    /// so the decimal point is always '.', whatever the machine's culture.
    /// </summary>
    static object Value(Type type, string text) =>
        type == typeof(GameObject) ? Find(text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    /// <summary>A button's method, or the handlers of an event field such as EventManager's.</summary>
    static void Click(GameObject obj, string[] member, string arg)
    {
        var target = obj.GetComponent(member[0]);
        var method = target.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == member[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        // With no such method, member[1] must be a static delegate field; each subscriber is
        // called in turn with the same argument, and an instance field or a field with no
        // subscribers throws.
        var handlers = method != null ? new[] { (target: (object)target, method) }
            : ((Delegate)target.GetType().GetField(member[1], Members).GetValue(null)).GetInvocationList().Select(d => (d.Target, d.Method)).ToArray();
        foreach (var (t, m) in handlers)
            m.Invoke(t, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { Value(m.GetParameters()[0].ParameterType, arg) }, null);
    }

    static void Set(GameObject obj, string[] member, string text)
    {
        var target = obj.GetComponent(member[0]);
        var field = target.GetType().GetField(member[1], Members);
        if (field != null) field.SetValue(target, Value(field.FieldType, text));
        else
        {
            var property = target.GetType().GetProperty(member[1], Members);
            property.SetValue(target, Value(property.PropertyType, text));
        }
    }

    static void Show(Transform t, string indent)
    {
        var parts = t.gameObject.GetComponents<Component>().Select(Describe).Where(s => !string.IsNullOrEmpty(s));
        Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? " active" : " inactive") + string.Concat(parts.Select(s => ", " + s)));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }

    static string Describe(Component c) => c switch
    {
        Transform t => string.Join(", ", new[] { t.position.magnitude > 0 ? "at " + t.position : null,
            (t.localScale - Vector3.one).magnitude > 0 ? "scale " + t.localScale : null }.OfType<string>()),
        Animation a => a.isPlaying ? "animation playing" : null,
        Text t => "text \"" + t.text + "\"",
        Image i => "fill " + i.fillAmount.ToString("0.###", CultureInfo.InvariantCulture),
        Slider s => "slider " + s.value + " of " + s.maxValue,
        AudioSource a => "sound " + (a.isPlaying ? "playing " + a.clip?.name : "stopped") + (a.enabled ? "" : " disabled"),
        Animator a => "animator " + string.Join(" ", a.Bools.Where(b => b.Value).Select(b => b.Key)),
        Toggle t => "toggle " + (t.isOn ? "on" : "off"),
        Button b => b.interactable ? "interactable" : "not interactable",
        Camera cam => "field of view " + cam.fieldOfView + ", size " + cam.orthographicSize,
        _ => null,
    };
}
