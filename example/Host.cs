// The example host: the engine's part and no more (shared/HOST.md). It builds the named scene with
// its script and every object that the script's serialized fields reference, reads the player's
// taps and presses, runs the engine's frames and follows each scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Every array or List field that Fill creates gets this many elements, each made by New and
	/// named like "doors[3]"; a "set doors.Length N" line resizes it later.
	/// </summary>
	const int ArrayLength = 24;
	/// <summary>
	/// DeclaredOnly makes each type give only its own fields, so Fill and Member walk the base
	/// types themselves and read every level once.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	/// <summary>
	/// Static, so every Host in the process shares one server: the first constructor makes it and
	/// only StopServer disposes it.
	/// </summary>
	static GameServer server;
	/// <summary>
	/// Objects this host made; Supply and MissingChild act only on these, and Load clears the set
	/// for each new scene.
	/// </summary>
	readonly HashSet<GameObject> made = new HashSet<GameObject>();
	readonly List<string> output = new List<string>();
	/// <summary>
	/// Set by the first action of each loaded scene, so Engine.Begin runs once per scene and only
	/// after all set-up lines.
	/// </summary>
	bool begun;

	/// <summary>The scene's script.</summary>
	public MonoBehaviour script { get; private set; }

	/// <summary>Everything printed so far.</summary>
	public IReadOnlyList<string> Output => output;

	public static GameServer Server => server;

	public Host(string scene)
	{
		server ??= new GameServer(ServerExamination.BaseURL);
		// The lock keeps lines added from more than one thread, such as the server's listening
		// task, from corrupting the list.
		Engine.Output = line => { lock (output) output.Add(line); Console.WriteLine(line); };
		Engine.Supply = Supply;
		// A child asked of a made parent is made on the spot under that parent; any other parent
		// gets null.
		Engine.MissingChild = (parent, child) => made.Contains(parent.gameObject) ? Make(child, parent).transform : null;
		// Load runs after the three hooks are set, so code run while the scene is built can
		// already get supplied components and children.
		Load(scene);
	}

	/// <summary>
	/// After this the next Host starts a new server.
	/// </summary>
	public static void StopServer() { server?.Dispose(); server = null; }

	/// <summary>Plays the lines of an input: set-up lines, then actions.</summary>
	public Host Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			// A line splits on spaces into words; "child Panel a b" makes a and b under whatever
			// Find("Panel") gives.
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			switch (w[0])
			{
				case "closeup": foreach (string n in w.Skip(1)) Make(n, GameObject.Find("UpScreen").transform); break;
				case "child": foreach (string n in w.Skip(2)) Make(n, Find(w[1]).transform); break;
				case "set": Set(w[1], w.Skip(2).ToArray()); break;
				// Makes an object named after the type and adds that component, then fills its
				// fields; an unknown type throws.
				case "add": Fill(Make(w[1]).AddComponent(FindType(w[1]) ?? throw new ArgumentException("no type " + w[1])), 0); break;
				case "pref": Pref(w[1], w[2]); break;
				// The key "stage/key" matches what GameServer looks up, and a written \n becomes a
				// real line break.
				case "hint": lock (server.hints) server.hints[w[1] + "/" + w[2]] = string.Join(' ', w.Skip(3)).Replace("\\n", "\n"); break;
				// Any other first word is an action and goes to Act, which starts the scene on
				// first use.
				default: Act(w); break;
			}
		}
		return this;
	}

	void Load(string scene)
	{
		// The old scene's made objects are forgotten and the next action starts the engine afresh.
		Engine.NewScene(scene);
		made.Clear();
		begun = false;
		Engine.Print("== scene " + scene);
		// These objects are made by fixed names before the script, so they already exist when its
		// fields are filled and Find can reach them.
		Make("UpScreen");
		Make("Main Camera").AddComponent(typeof(Camera));
		foreach (string n in new[] { "BottomToolbar", "BottomCursorbar", "TopToolbar", "FooterBannerBase", "BottomToolbarAnchor", "BottomCursorbarAnchor" }) Make(n);
		Make("AdManager").AddComponent(typeof(AdManager));
		// "Stage07" gives "ManagerSt07"; StageSelect, Title and Result map to their managers, and
		// any other scene name is used as the type name itself.
		string type = scene.StartsWith("Stage") && scene != "StageSelect" ? "ManagerSt" + scene.Substring(5)
			: new Dictionary<string, string> { ["Title"] = "TitleManager", ["StageSelect"] = "SelectManager", ["Result"] = "ResultManager" }.GetValueOrDefault(scene, scene);
		// A name with no type leaves script null, which is printed and nothing is filled.
		Type t = typeof(GameManager).Assembly.GetType(type);
		script = t == null ? null : (MonoBehaviour)Make(type).AddComponent(t);
		if (script == null) Engine.Print("no script for scene " + scene);
		else Fill(script, 0);
	}

	/// <summary>A type of the scripts or stand-ins, the engine's by its short name; null if none.</summary>
	static Type FindType(string name) => typeof(GameManager).Assembly.GetType(name) ?? typeof(GameManager).Assembly.GetType("UnityEngine." + name);

	/// <summary>The scene's component of that type, or null.</summary>
	static MonoBehaviour Behaviour(string type) => FindType(type) is Type t ? Engine.Behaviours().FirstOrDefault(t.IsInstanceOfType) : null;

	/// <summary>A saved preference: a whole number with SetInt, another number as a float, else a string.</summary>
	static void Pref(string key, string value)
	{
		// The int test comes first, so "3" is saved with SetInt, "0.5" with SetFloat and "abc" as
		// a string.
		if (int.TryParse(value, out int i)) PlayerPrefs.SetInt(key, i);
		else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) PlayerPrefs.SetFloat(key, f);
		else PlayerPrefs.SetString(key, value);
	}

	GameObject Make(string name, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.SetParent(parent);
		// Every made object gets a Drug, so a "drag" action can move it.
		o.AddComponent(typeof(Drug));
		made.Add(o);
		return o;
	}

	/// <summary>A made object carries each component that the code asks of it.</summary>
	Component Supply(GameObject o, Type type)
	{
		// Objects not made here, and abstract types that cannot be created, get null.
		if (!made.Contains(o) || type.IsAbstract) return null;
		Component c = o.AddComponent(type);
		// The sprite carries the object's name, so Show can print which art it holds.
		if (c is SpriteRenderer r) r.sprite = new Sprite { name = o.name };
		Fill(c, 0);
		return c;
	}

	/// <summary>Makes and wires what the serialized fields of target reference.</summary>
	void Fill(object target, int depth)
	{
		// The depth limit stops recursion through nested serialized types; it rises only on
		// components and serializable classes, while array elements keep their depth.
		if (depth > 6) return;
		// Walks the class and its bases while they are in the scripts' assembly, so engine base
		// classes are not filled.
		for (Type t = target.GetType(); t != null && t.Assembly == typeof(GameManager).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(Members))
			{
				// Only serialized fields: non-static and public or marked SerializeField.
				if (f.IsStatic || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
				// Set fields are kept, except serializable structs, which are never null and would
				// otherwise never be filled.
				if (f.GetValue(target) != null && !(f.FieldType.IsValueType && IsSerializable(f.FieldType))) continue;
				// New gives null for types it cannot make (numbers, enums and such), so those
				// fields keep their default.
				object v = New(f.FieldType, f.Name, depth);
				if (v != null) f.SetValue(target, v);
			}
	}

	static bool IsSerializable(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && t.Assembly == typeof(GameManager).Assembly;

	object New(Type type, string name, int depth)
	{
		// A string field gets its own name as value, e.g. field title holds "title".
		if (type == typeof(string)) return name;
		if (type == typeof(GameObject)) return Make(name);
		if (typeof(Component).IsAssignableFrom(type))
		{
			Component c = Make(name).AddComponent(type);
			Fill(c, depth + 1);
			return c;
		}
		// Other engine objects such as a Sprite come from their parameterless constructor and are
		// named after the field.
		if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return Named(Activator.CreateInstance(type), name);
		if (type.IsArray)
		{
			Array a = Array.CreateInstance(type.GetElementType(), ArrayLength);
			// Elements are named by index, e.g. field items gives "items[0]" to "items[23]".
			for (int i = 0; i < a.Length; i++) a.SetValue(New(type.GetElementType(), $"{name}[{i}]", depth), i);
			return a;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			IList l = (IList)Activator.CreateInstance(type);
			for (int i = 0; i < ArrayLength; i++) l.Add(New(type.GetGenericArguments()[0], $"{name}[{i}]", depth));
			return l;
		}
		// A serializable class or struct is created and filled one level deeper.
		if (IsSerializable(type))
		{
			object o = Activator.CreateInstance(type);
			Fill(o, depth + 1);
			return o;
		}
		return null;
	}

	static object Named(object o, string name) { ((UnityEngine.Object)o).name = name; return o; }

	/// <summary>An inspector value by field path: a.b[2].c, x.Length, obj.localPosition, obj.active,
	/// obj.Collider.enabled; a member of an array's elements is set on each. TYPE:path is of another component.</summary>
	void Set(string path, string[] value)
	{
		int colon = path.IndexOf(':');
		// "TYPE:a.b" starts at the scene's first component of that type; a path without a colon
		// starts at the script.
		Assign(colon < 0 ? script : Behaviour(path[..colon]), path[(colon + 1)..].Split('.'), value);
	}

	void Assign(object owner, string[] parts, string[] value)
	{
		string part = parts[0];
		// Index strips a trailing "[n]": "items[2]" becomes part "items" with index 2, or -1
		// without brackets.
		int index = Index(ref part);
		if (owner is GameObject g && part == "active")
		{
			g.SetActive(bool.Parse(value[0]));
			return;
		}
		if (owner is IList elements)
		{
			// The rest of the path goes to every element, so "doors.active false" hides each
			// object in the array doors.
			foreach (object e in elements) Assign(e, parts, value);
			return;
		}
		MemberInfo m = Member(owner.GetType(), part);
		// A name that is not a GameObject member is tried as a component type (existing or
		// supplied) and else on the transform, so "obj.localPosition 1 2" sets the transform and
		// "obj.Collider.enabled false" the collider.
		if (m == null && owner is GameObject o)
		{
			Type component = FindType(part);
			if (component == null) Assign(o.transform, parts, value);
			else Assign(o.Components.FirstOrDefault(component.IsInstanceOfType) ?? Supply(o, component), parts[1..], value);
			return;
		}
		Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
		// Resizing keeps existing elements and makes new ones for the extra slots: a 24-element
		// array set to 30 makes x[24] to x[29], while set to 2 keeps the first two.
		if (parts.Length == 2 && parts[1] == "Length")
		{
			Array old = (Array)GetValue(m, owner);
			Array resized = Array.CreateInstance(type.GetElementType(), int.Parse(value[0]));
			for (int i = 0; i < resized.Length; i++) resized.SetValue(i < old.Length ? old.GetValue(i) : New(type.GetElementType(), $"{part}[{i}]", 0), i);
			SetValue(m, owner, resized);
		}
		else if (parts.Length > 1)
		{
			object v = GetValue(m, owner);
			if (index >= 0) v = ((IList)v)[index];
			Assign(v, parts[1..], value);
			// GetValue gives a boxed copy of a struct; Assign changes the box, and this write-back
			// stores it, as in "pos.x 3".
			if (type.IsValueType) SetValue(m, owner, v);
		}
		else if (index >= 0) ((IList)GetValue(m, owner))[index] = Parse(type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0], value);
		else SetValue(m, owner, Parse(type, value));
	}

	static int Index(ref string part)
	{
		int b = part.IndexOf('[');
		if (b < 0) return -1;
		// Takes the text between the bracket and the last character, so the part must end in "]".
		int index = int.Parse(part[(b + 1)..^1]);
		part = part[..b];
		return index;
	}

	static MemberInfo Member(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			// At each level a field wins over a property of the same name, and the nearest class
			// wins over its bases.
			MemberInfo m = (MemberInfo)t.GetField(name, Members) ?? t.GetProperty(name, Members);
			if (m != null) return m;
		}
		return null;
	}

	static object GetValue(MemberInfo m, object o) => m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o);

	static void SetValue(MemberInfo m, object o, object v)
	{
		if (m is FieldInfo f) f.SetValue(o, v);
		else ((PropertyInfo)m).SetValue(o, v);
	}

	object Parse(Type type, string[] v)
	{
		float F(int i) => float.Parse(v[i], CultureInfo.InvariantCulture);
		// A Vector3 takes two or three words with z 0 if missing; a Color takes three or four with
		// alpha 1.
		if (type == typeof(Vector3)) return new Vector3(F(0), F(1), v.Length > 2 ? F(2) : 0);
		if (type == typeof(Vector2)) return new Vector2(F(0), F(1));
		if (type == typeof(Color)) return new Color(F(0), F(1), F(2), v.Length > 3 ? F(3) : 1);
		if (type.IsArray)
		{
			Array a = Array.CreateInstance(type.GetElementType(), v.Length);
			// Each word becomes one element, so "set nums 1 2 3" on an int array gives three
			// elements.
			for (int i = 0; i < v.Length; i++) a.SetValue(Parse(type.GetElementType(), new[] { v[i] }), i);
			return a;
		}
		if (type == typeof(string)) return string.Join(' ', v);
		// A GameObject value goes through Find, so a missing name makes a new object.
		if (type == typeof(GameObject)) return Find(v[0]);
		if (type.IsEnum) return Enum.Parse(type, v[0]);
		// Anything else is converted from the first word with the invariant culture, so "0.5"
		// reads the same on every machine.
		return Convert.ChangeType(v[0], type, CultureInfo.InvariantCulture);
	}

	/// <summary>The scene object of that name, made if the scene lacks it. The host names made
	/// objects after their fields, so a match in another case is that object under its scene name.</summary>
	public GameObject Find(string name)
	{
		// An exact name in the scene wins; otherwise a made object matching in any case is taken
		// and renamed to the asked name.
		GameObject o = Existing(name) ?? Engine.objects.FirstOrDefault(x => made.Contains(x) && string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase));
		if (o == null) return Make(name);
		o.name = name;
		return o;
	}

	/// <summary>The scene object of that name, a shown one first, or null.</summary>
	static GameObject Existing(string name) => Engine.objects.FirstOrDefault(x => x.name == name && x.activeInHierarchy) ?? Engine.objects.FirstOrDefault(x => x.name == name);

	void Act(string[] w)
	{
		if (!begun)
		{
			begun = true;
			Engine.Begin();
		}
		switch (w[0])
		{
			case "click": Engine.Tap(Find(w[1])); break;
			case "press": Press(w[1], w.Skip(2).ToArray()); break;
			case "drag":
				GameObject d = Find(w[1]);
				Collider c = d.GetComponent<Collider>();
				// A hidden object or one with a disabled collider takes no drag.
				if (!d.activeInHierarchy || !c.enabled) break;
				Input.mousePosition = new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
				// The three messages go in order to every behaviour on the object; Drug's
				// OnMouseDrag moves it to the mouse position just set.
				foreach (string message in new[] { "OnMouseDown", "OnMouseDrag", "OnMouseUp" })
					foreach (MonoBehaviour b in d.Components.OfType<MonoBehaviour>()) Engine.Send(b, message);
				break;
			case "turn": Find(w[1]).transform.localEulerAngles = new Vector3(0, 0, float.Parse(w[2], CultureInfo.InvariantCulture)); break;
			case "tilt": Input.acceleration = new Vector3(0, float.Parse(w[1], CultureInfo.InvariantCulture), 0); break;
			case "video": UnityAdsUtility.VideoEnded(w[1] == "finished"); break;
			case "pause":
			case "resume":
				// Every behaviour gets OnApplicationPause, true for pause and false for resume.
				foreach (MonoBehaviour b in Engine.Behaviours()) Engine.Send(b, "OnApplicationPause", w[0] == "pause");
				break;
			// A wait runs its own frames and returns at once; the status line is printed only when
			// no scene was loaded.
			case "wait": if (!Wait(float.Parse(w[1], CultureInfo.InvariantCulture))) Status(); return;
			// Show prints without running a frame.
			case "show": foreach (string n in w.Skip(1)) Show(n); return;
			default: throw new ArgumentException("unknown input: " + string.Join(' ', w));
		}
		// Every other action is followed by one frame of 1/30 s, then a status line unless a scene
		// load took over.
		if (!Wait(1f / 30f)) Status();
	}

	/// <summary>A UI button wired to a public method of the script or of another component.</summary>
	void Press(string target, string[] args)
	{
		// "ItemManager.Use" splits at the last dot into component type and method; no dot means
		// the script.
		int dot = target.LastIndexOf('.');
		MonoBehaviour owner = dot < 0 ? script : Behaviour(target[..dot]);
		// Overloads with that name are tried in order, and the first whose arguments fit is
		// called.
		foreach (MethodInfo m in owner?.GetType().GetMethods().Where(x => x.Name == target[(dot + 1)..]) ?? Enumerable.Empty<MethodInfo>())
		{
			object[] values = Arguments(m.GetParameters(), args);
			if (values == null) continue;
			try
			{
				// A method that gives an IEnumerator is started as a coroutine on its owner.
				if (m.Invoke(owner, values) is IEnumerator e) owner.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Engine.Error(e.InnerException); }
			return;
		}
		// Reached when no owner exists or no overload fits the words.
		Engine.Print("no button for: " + string.Join(' ', args.Prepend(target)));
	}

	/// <summary>The words as the method's arguments: a Vector3 takes three, a Color four, an array the
	/// rest; null where they do not fit.</summary>
	object[] Arguments(ParameterInfo[] ps, string[] args)
	{
		object[] values = new object[ps.Length];
		int next = 0;
		for (int i = 0; i < ps.Length; i++)
		{
			Type t = ps[i].ParameterType;
			// An array takes every word left, a Vector3 three, a Color four, anything else one.
			int n = t.IsArray ? args.Length - next : t == typeof(Vector3) ? 3 : t == typeof(Color) ? 4 : 1;
			// Missing words are allowed only for an optional parameter, which then gets its
			// default.
			if (next + n > args.Length && !ps[i].IsOptional) return null;
			try { values[i] = next + n > args.Length ? ps[i].DefaultValue : Parse(t, args[next..(next + n)]); }
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException) { return null; }
			next += n;
		}
		// Leftover words also reject the overload: for (Vector3 p, int n), "1 2 3 4" fits, "1 2 3
		// 4 5" does not.
		return next >= args.Length ? values : null;
	}

	/// <summary>One line of what the player sees of a scene object: shown or hidden, its place and its parts.</summary>
	static void Show(string name)
	{
		// Uses Existing rather than Find, so showing a missing name never makes it.
		GameObject o = Existing(name);
		if (o == null)
		{
			Engine.Print($"show {name}: none");
			return;
		}
		static string On(bool on) => on ? "on" : "off";
		static string Widget(UIWidget w) => $"{w.GetType().Name} {On(w.enabled)} {w.color} height {w.height} anchors {w.leftAnchor.absolute} {w.rightAnchor.absolute} {w.topAnchor.absolute} {w.bottomAnchor.absolute}";
		// The order of cases matters: a UILabel or UISprite matches before the plain UIWidget, a
		// SpriteRenderer before Renderer; unlisted components print nothing.
		IEnumerable<string> parts = o.Components.Select(c => c switch
		{
			UILabel l => $"{Widget(l)} text \"{l.text}\"",
			UISprite s => $"{Widget(s)} sprite {s.spriteName}",
			UIWidget w => Widget(w),
			SpriteRenderer r => $"SpriteRenderer {On(r.enabled)} sprite {r.sprite?.name} {r.color} queue {r.material.renderQueue}",
			Renderer r => $"Renderer {On(r.enabled)} queue {r.material.renderQueue}",
			UIAnchor a => $"UIAnchor offset {a.pixelOffset}",
			UIScrollView v => $"UIScrollView pivot {v.contentPivot}",
			Collider or Collider2D or UITweener or UICenterOnChild => $"{c.GetType().Name} {On(((Behaviour)c).enabled)}",
			_ => null
		}).Where(p => p != null);
		Engine.Print(string.Join(" | ", parts.Prepend($"pos {o.transform.position}").Prepend($"show {name}: {(o.activeInHierarchy ? "shown" : "hidden")}")));
	}

	/// <summary>Frames of 1/30 s (a millisecond each, so that the server's answers keep up) until
	/// that much time has passed, or a scene load builds the next scene: its set-up lines may follow.</summary>
	public bool Wait(float seconds)
	{
		double end = Engine.time + seconds;
		// Frames are at most 1/30 s with the last one shortened to hit the end, so "wait 0.1" runs
		// three frames; the small tolerance keeps rounding from adding a tiny extra frame.
		while (Engine.time < end - 0.0001f && Engine.nextScene == null)
		{
			Engine.Frame((float)Math.Min(1.0 / 30, end - Engine.time));
			System.Threading.Thread.Sleep(1);
		}
		// A pending scene is built here, and true tells the caller that a new scene is in place.
		if (Engine.nextScene == null) return false;
		Load(Engine.nextScene);
		return true;
	}

	/// <summary>One line of what the player sees in a stage or the stage select.</summary>
	void Status()
	{
		// Only stage managers and the stage select print a status line; other scenes print
		// nothing.
		if (script is GameManager gm && script.GetType().Name.StartsWith("ManagerSt"))
		{
			UILabel label = gm.serifu.text_label.GetComponent<UILabel>();
			// Read through reflection with Members, so the field works even if it is not public;
			// only the first four slots are shown.
			GameObject[] slots = (GameObject[])typeof(ItemManager).GetField("use_item", Members).GetValue(gm.item);
			UI_Toolbar.Toolbar_Bottom b = gm.ui.tool.bottom;
			var buttons = new[] { ("left", b.btn_left), ("right", b.btn_right), ("in", b.btn_in), ("tap", b.btn_tap), ("close", b.btn_close) }.Where(x => x.Item2.activeSelf).Select(x => x.Item1);
			Engine.Print($"[{Engine.scene}] text: {(gm.serifu.text_frame.activeSelf && label.enabled ? label.text : "-")} | up: {string.Join(" > ", gm.up_screen.multi_up)}"
				+ $" | items: {string.Join(", ", slots.Take(4).Select(s => s.GetComponent<UISprite>()).Select(s => s.enabled ? s.spriteName : "-"))} ({gm.item.state})"
				+ $" | screen {gm.screen.now_staget} {gm.ui.tool.top.location.GetComponent<UILabel>().text} | buttons: {string.Join(" ", buttons)}"
				+ (gm.ui.clear.obj.activeSelf ? " | clear" : "") + (gm.ui.joint.obj.activeSelf ? " | joint: " + gm.ui.joint.st_num.text : ""));
		}
		else if (script is SelectManager)
		{
			// Lists the 1-based positions of the active objects in the named array, e.g. boxes 0
			// and 2 active give "1 3".
			string Shown(string field) => string.Join(" ", ((GameObject[])typeof(SelectManager).GetField(field, Members).GetValue(script)).Select((o, i) => o.activeSelf ? (i + 1).ToString() : null).Where(x => x != null));
			Engine.Print($"[StageSelect] boxes: {Shown("stage_box")} | clear marks: {Shown("stage_clear")}");
		}
	}
}
