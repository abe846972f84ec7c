// The host's commands (see README): scene, click, key, axis, enter/exit, wait and print. Each frame is 1/30 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Every command that advances time steps EngineLoop by this amount, and wait cuts its seconds
    /// into steps of this size. For example, wait 1 runs in steps of 1/30 s.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>A fresh world with every scene and prefab registered, started in Cover.</summary>
    public static void Setup()
    {
        // The loop is reset before seeding and registering, so a second Setup starts from an empty
        // world. Seed 1 fixes the random draws made while Cover is built.
        EngineLoop.Reset();
        UnityEngine.Random.InitState(1);
        Scenes.RegisterAll();
        // Loading Cover through Execute means a failure is printed as an Error line and is not
        // thrown to the caller.
        Execute("scene Cover");
    }

    /// <summary>Runs the command lines and returns what was printed meanwhile.</summary>
    public static string Run(string commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Both print output and the Error lines from Execute go to Console, so swapping
        // Console.Out captures both. The finally block puts the old writer back even when a line
        // throws outside Execute's own catch, for example on a null commands string.
        Console.SetOut(output);
        try { foreach (string line in commands.Split('\n')) Execute(line); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject Find(string name)
    {
        var all = EngineLoop.SceneObjects().ToList();
        // An exact name wins over one with Instantiate's "(Clone)" suffix, even when the clone
        // comes earlier in the list. For example, Find("ShopPanle") returns an object named
        // "ShopPanle(Clone)" only when no object is named exactly "ShopPanle".
        return all.FirstOrDefault(g => g.name == name) ?? all.FirstOrDefault(g => g.name == name + "(Clone)");
    }

    public static void Execute(string line)
    {
        int hash = line.IndexOf('#');
        // Everything from the first '#' is ignored. Splitting on a null separator array splits on
        // any whitespace and drops empty entries, so blank and comment-only lines do nothing.
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Any failure is printed as "Error: <line>: <type>: <message>" and the run goes on. This
        // includes a missing word, which surfaces as IndexOutOfRangeException.
        try
        {
            switch (words[0])
            {
                case "scene": EngineLoop.LoadScene(words[1]); EngineLoop.Frame(FrameTime); break;
                case "click": Click(words); break;
                // The key name is matched ignoring case. An unknown name makes Enum.Parse throw
                // ArgumentException before any frame runs.
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); EngineLoop.Frame(FrameTime); break;
                // Setting an axis does not advance time. It is seen by the next command that runs
                // frames.
                case "axis": Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "enter":
                // Enter and exit share one call, and the flag is true only for enter. Both objects
                // must exist in the scene, or Need throws.
                case "exit": EngineLoop.Trigger(Need(words[1]), Need(words[2]), words[0] == "enter"); break;
                case "wait": EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture), FrameTime); break;
                case "print": Console.WriteLine(Show(Resolve(words[1]))); break;
                default: throw new ArgumentException("unknown command '" + words[0] + "'");
            }
        }
        catch (Exception e)
        {
            // Reflection wraps what the called method threw, so the inner exception is reported
            // instead. This covers m.Invoke in Member and the invocation in CallReachable.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("Error: " + line.Trim() + ": " + e.GetType().Name + ": " + e.Message);
        }
    }

    static GameObject Need(string name)
    {
        GameObject go = Find(name);
        if (go == null) throw new ArgumentException("no object named '" + name + "' in the scene");
        return go;
    }

    static void Click(string[] words)
    {
        GameObject go = Need(words[1]);
        // Taps and method calls on inactive objects are refused, as they would be for a hidden UI
        // element.
        if (!go.activeInHierarchy) throw new InvalidOperationException(words[1] + " is not active");
        // A third word names a method to call, and an optional fourth word is its argument, parsed
        // by ParseArg.
        if (words.Length > 2)
        {
            CallReachable(go, words[2], words.Length > 3 ? ParseArg(words[3]) : null);
            return;
        }
        // One event object is shared by every handler. Handlers run in the order down, up, then
        // click, and an object with none of the three throws.
        PointerEventData pointer = new PointerEventData();
        IPointerDownHandler[] downs = go.GetComponents<IPointerDownHandler>();
        IPointerUpHandler[] ups = go.GetComponents<IPointerUpHandler>();
        IPointerClickHandler[] clicks = go.GetComponents<IPointerClickHandler>();
        if (downs.Length + ups.Length + clicks.Length == 0) throw new InvalidOperationException(words[1] + " takes no taps");
        foreach (IPointerDownHandler h in downs) h.OnPointerDown(pointer);
        foreach (IPointerUpHandler h in ups) h.OnPointerUp(pointer);
        foreach (IPointerClickHandler h in clicks) h.OnPointerClick(pointer);
    }

    /// <summary>
    /// DeclaredOnly, applied at each level of the BaseType recursion in Fields and Methods, reaches
    /// the private members of base classes. A single GetFields call with NonPublic would miss
    /// those.
    /// </summary>
    const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    /// <summary>Calls METHOD on GO only where a user or the editor could: a call that a UI event of the
    /// loaded scene is wired to make on GO (made as the event makes it when it stores its arguments, else
    /// sent with ARG as the event's value), a gesture that a stand-in takes from the user, or an editor
    /// helper marked [ContextMenu].</summary>
    static void CallReachable(GameObject go, string method, object arg)
    {
        // Takes the first persistent call, from any UnityEventBase field of any UIBehaviour in the
        // scene, whose target is a live component on go with this method name. The check `t &&`
        // skips destroyed targets.
        PersistentCall call = EngineLoop.SceneObjects().SelectMany(g => g.GetComponents<UIBehaviour>())
            .SelectMany(UiEvents).SelectMany(e => e.persistentCalls)
            .FirstOrDefault(c => c.target is Component t && t && t.gameObject == go && c.methodName == method);
        // A wired call that stores arguments is replayed through a one-off UnityEvent, so it runs
        // with its stored arguments and arg is ignored.
        if (call != null && call.args != null && call.args.Length > 0)
        {
            UnityEvent wired = new UnityEvent();
            wired.persistentCalls.Add(call);
            wired.Invoke();
            return;
        }
        // A wired call without stored arguments skips this check and is sent with arg. For
        // example, the Sound toggle's OnSound listener on the Cover object makes "click Cover
        // OnSound true" send true. Unwired methods must carry [ContextMenu] or be listed in
        // Gestures.
        if (call == null && !go.GetComponents<Component>().SelectMany(c => Methods(c.GetType())).Any(k => k.Name == method
                && (k.IsDefined(typeof(ContextMenu)) || Gestures.Contains(k.DeclaringType.Name + "." + method))))
            throw new InvalidOperationException("no UI event, gesture or editor menu of the scene calls " + method + " on " + go.name);
        go.SendMessage(method, arg);
    }

    // The stand-ins' methods that play a user's gesture.
    static readonly string[] Gestures = { "EnhancedScroller.DragTo" };

    static IEnumerable<UnityEventBase> UiEvents(UIBehaviour ui)
    {
        // Reads every field of the UI component, including private fields of its base classes, and
        // keeps the UnityEventBase values, such as a Button's onClick.
        return Fields(ui.GetType()).Select(f => f.GetValue(ui)).OfType<UnityEventBase>();
    }

    /// <summary>
    /// The empty array at a null BaseType ends the recursion. Fields of the most derived type come
    /// first.
    /// </summary>
    static IEnumerable<FieldInfo> Fields(Type t) { return t == null ? new FieldInfo[0] : t.GetFields(Declared).Concat(Fields(t.BaseType)); }

    static IEnumerable<MethodInfo> Methods(Type t) { return t == null ? new MethodInfo[0] : t.GetMethods(Declared).Concat(Methods(t.BaseType)); }

    static object ParseArg(string word)
    {
        // The order matters. "3" becomes an int, not a float, "0.5" and "1e3" become floats,
        // "true" becomes a bool, and anything else stays a string.
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(word, out bool b)) return b;
        return word;
    }

    /// <summary>PATH starts at a GameObject's name or a type's name and follows fields, properties,
    /// components by type name, list indices and parameterless methods that return a value.</summary>
    public static object Resolve(string path)
    {
        // Because the path is split on '.', a name containing a dot cannot be a step. For example,
        // "Coins.Coins.numberText.text" finds the object Coins, then its Coins component, then the
        // field, then the Text property.
        string[] parts = path.Split('.');
        object current = Find(parts[0]);
        // When no object has the name, the first part is taken as a type name and current stays
        // null, so only static members can be followed.
        Type type = current?.GetType() ?? FindType(parts[0]);
        if (type == null) throw new ArgumentException("no object or type named '" + parts[0] + "'");
        foreach (string part in parts.Skip(1))
        {
            // Unity objects compare false once destroyed, so following a member of a destroyed
            // object is refused with a clear message.
            if (current is Object o && !o) throw new NullReferenceException(part + ": the object was destroyed");
            current = Member(current, type, part);
            type = current?.GetType();
            // Null is allowed only as the final step. Show then prints it as "null".
            if (current == null && part != parts[parts.Length - 1]) throw new NullReferenceException(part + " is null");
        }
        return current;
    }

    static object Member(object target, Type type, string name)
    {
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        // A numeric part indexes any IList. An out-of-range index throws from the list itself.
        if (target is IList list && int.TryParse(name, out int index)) return list[index];
        if (target is GameObject go)
        {
            // Components are checked before members, so a component type name shadows a GameObject
            // member with the same name. A match on any base type name also counts, so
            // "UIBehaviour" finds a Button.
            Component c = go.GetComponents<Component>().FirstOrDefault(k => Names(k.GetType()).Contains(name));
            if (c != null) return c;
        }
        // Each class level, starting at the most derived, tries a field, then a property, then a
        // parameterless method, before moving on to its base type.
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, all);
            if (f != null) return f.GetValue(f.IsStatic ? null : target);
            PropertyInfo p = t.GetProperty(name, all);
            if (p != null) return p.GetValue(p.GetGetMethod(true).IsStatic ? null : target);
            MethodInfo m = t.GetMethods(all).FirstOrDefault(k => k.Name == name && k.GetParameters().Length == 0);
            // A parameterless void method throws here instead of running.
            if (m != null && m.ReturnType == typeof(void)) throw new InvalidOperationException(name + " returns no value: print calls no void method");
            if (m != null) return m.Invoke(m.IsStatic ? null : target, null);
        }
        throw new MissingMemberException(type.Name + " has no member or component '" + name + "'");
    }

    static string[] Names(Type t)
    {
        // Builds the list base-first, ending with the type's own name. For example, a Button gives
        // [..., "Selectable", "Button"].
        return t == null ? new string[0] : Names(t.BaseType).Append(t.Name).ToArray();
    }

    static Type FindType(string name)
    {
        // UnityEngine's assembly is searched before the host's. The first simple-name match wins
        // and namespaces are ignored.
        foreach (Assembly a in new[] { typeof(GameObject).Assembly, typeof(Host).Assembly })
        {
            Type t = a.GetTypes().FirstOrDefault(k => k.Name == name);
            if (t != null) return t;
        }
        return null;
    }

    static string Show(object value)
    {
        // Destroyed Unity objects print as "null", the same as a real null.
        if (value == null || (value is Object o && !o)) return "null";
        // Formatting with the invariant culture keeps numbers such as 0.5 printed with a dot in
        // every locale.
        if (value is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
        // Non-string enumerables print as bracketed lists, each element shown through Show again.
        // For example, a list of 1 and 2 prints as "[1, 2]".
        if (value is IEnumerable e && !(value is string)) return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
        return value.ToString();
    }
}
