// Stands in for the Unity engine: prefab blanks, Instantiate (copy of the hierarchy and of the
// serialized fields, references inside the copy remapped) and the filling of serialized fields
// that an empty prefab would give a new component.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Internal
{
    internal static class Prefabs
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly ConcurrentDictionary<Type, FieldInfo[]> s_Fields = new ConcurrentDictionary<Type, FieldInfo[]>();
        [ThreadStatic] static List<Type> s_Chain;
        /// <summary>The owner's field a component is being made for: its layout values ("frame_BoxUI
        /// titleStringID 970348") are set before the new component's Awake reads them, as a prefab's are;
        /// a line "unit_Record.records 1" gives the widget's own array in place of its class's, as for an entry.</summary>
        [ThreadStatic] static Tuple<Type, string> s_For;
        /// <summary>The owner's array entry a component is being made for ("mainMenues6"): a line
        /// "mainMenues6.buttonItems 3" of the owner's layout gives that entry's own array in place of its
        /// class's ("mainMenues6.buttonItems0 type Time" its entries' values), as a prefab overrides the
        /// nested prefab its entry is.</summary>
        [ThreadStatic] static Tuple<Type, string> s_Entry;
        const int MaxDepth = 10;   // as Unity's own limit on nested serialized data

        /// <summary>A blank object standing for a prefab asset (not in the scene).</summary>
        internal static GameObject Blank(string name)
        {
            return new GameObject(name, true) { m_AutoComponents = true };
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly,
        /// [NonSerialized]; declared on the type or its bases outside the engine.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            return s_Fields.GetOrAdd(type, t =>
            {
                List<FieldInfo> r = new List<FieldInfo>();
                for (Type b = t; b != null && b != typeof(object) && b.Assembly != typeof(Object).Assembly; b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(Flags))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        if (f.Name.Contains("<")) continue;
                        if (!Serializable(f.FieldType)) continue;
                        r.Add(f);
                    }
                return r.ToArray();
            });
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && ElementSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return ElementSerializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
            if (t.IsGenericType || t.IsInterface || t.IsPointer || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }
        static bool ElementSerializable(Type e) => !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(e);

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !t.IsGenericType &&
            t.IsDefined(typeof(SerializableAttribute), false);

        static bool IsSerializableStruct(Type t) =>
            t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Assembly != typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);

        /// <summary>Fills each null serialized field of a new component as an empty prefab would.</summary>
        internal static void Fill(Component c)
        {
            List<Type> chain = s_Chain ??= new List<Type>();
            // A component made for a field is already on the chain (MakeValue): counted once.
            bool own = chain.Count == 0 || chain[chain.Count - 1] != c.GetType();
            if (own) chain.Add(c.GetType());
            Tuple<Type, string> made = s_For, entry = s_Entry;
            s_For = s_Entry = null;
            try { FillFields(c, c.GetType(), c.m_GameObject, chain, entry ?? made); NamedChildren(c); SharedFields(c); Parents(c); Wire(c); Clips(c); if (made != null) SetMembers(made.Item1, made.Item2, c); }
            finally { if (own) chain.RemoveAt(chain.Count - 1); }
        }

        /// <summary>Runs the life-cycle calls of a component made while filling another's fields
        /// apart from that fill: a prefab its Awake loads is filled from its own top.</summary>
        internal static void Apart(Action a) { List<Type> outer = s_Chain; s_Chain = null; try { a(); } finally { s_Chain = outer; } }

        /// <summary>One widget that several scripts of a prefab point at (a panel its tabs share): a
        /// line "child.field same field" of the layout file makes the field of a filled child hold
        /// the object of the owner's field (a field of another component type: that component on the
        /// object, as a script beside an effect's Animation); the blank the child got instead is dropped.
        /// A field of an array ("tweenMenu.itemList same buttonItems.gameObject"): the widget of each entry
        /// of the owner's array, as a tween lists the buttons it slides.
        /// A widget the prefab's copy of a shared part does not have (a card with no price label on that
        /// screen): a line "child.field none" leaves the field empty, as the prefab did (a step named for a
        /// class takes that component of a GameObject field: "go_Card.PlayerBaseUI.cardData.label_AuctionPrice none").</summary>
        static void SharedFields(Component c)
        {
            Layout(c.GetType(), "\0");
            for (Type t = c.GetType(); t != null && s_Layout.TryGetValue(t, out Dictionary<string, string> d); t = t.BaseType)
                foreach (KeyValuePair<string, string> kv in d)
                {
                    bool none = kv.Value == "none" && kv.Key.Contains('.');
                    if (!none && !kv.Key.EndsWith(" same", StringComparison.Ordinal)) continue;
                    object shared = none ? null : FieldOf(c, kv.Value)?.GetValue(c) ?? Each(c, kv.Value), target = c;
                    string[] path = (none ? kv.Key : kv.Key.Substring(0, kv.Key.Length - 5)).Split('.');
                    for (int i = 0; i < path.Length - 1 && target != null; i++) target = FieldOf(target, path[i]) is FieldInfo pf ? pf.GetValue(target) : (target as GameObject)?.GetComponent(path[i]);
                    FieldInfo f = target == null ? null : FieldOf(target, path[path.Length - 1]);
                    if (f != null && shared is object[] each && f.FieldType.IsArray) { Array r = Array.CreateInstance(f.FieldType.GetElementType(), each.Length); Array.Copy(each, r, each.Length); shared = r; }
                    if (f != null && shared is Component sc && !f.FieldType.IsInstanceOfType(shared) && typeof(Component).IsAssignableFrom(f.FieldType))
                        shared = sc.m_GameObject.TryGetComponentOfType(f.FieldType) ?? Host.AddComponent(sc.m_GameObject, f.FieldType);
                    if (f == null || !none && (shared == null || !f.FieldType.IsInstanceOfType(shared))) continue;
                    if (f.GetValue(target) is Component blank && !ReferenceEquals(blank, shared)) Object.DestroyImmediate(blank.gameObject);
                    f.SetValue(target, shared);
                }
        }
        // "buttonItems.gameObject": the widget of each entry of an array field, in the entries' order
        static object[] Each(object o, string path)
        {
            int dot = path.IndexOf('.');
            if (dot < 0 || !(FieldOf(o, path.Substring(0, dot))?.GetValue(o) is Array a)) return null;
            object[] r = new object[a.Length];
            for (int i = 0; i < a.Length; i++) r[i] = ValueAt(a.GetValue(i), path.Substring(dot + 1));
            return r;
        }
        /// <summary>A widget the prefab holds under another one of the script's (a result's label in
        /// the group that shows it): a line "parent PATH PATH2" of the layout file moves the object
        /// at PATH (of each entry, an array's) under the object at PATH2, so hiding PATH2 hides it; a PATH
        /// is the fields down to the widget ("uiRosterActive.root"), an array's entry named by its
        /// index ("button0", "stringUIs.labels2") or by a number ("go_Tabs.0").</summary>
        static void Parents(Component c)
        {
            if (!HasMemberLines(c.GetType(), "parent", out List<string> keys)) return;
            foreach (string key in keys)
            {
                Transform to = TransformOf(ValueAt(c, Layout(c.GetType(), key) ?? ""));
                object v = ValueAt(c, key.Substring("parent ".Length));
                if (to == null || v == null) continue;
                foreach (object e in v is Array a ? a : new[] { v })
                {
                    Transform t = TransformOf(e);
                    if (t == null || t == to || t.m_Parent == null) continue;
                    t.m_Parent.m_Children.Remove(t);
                    t.m_Parent = to;
                    to.m_Children.Add(t);
                }
            }
        }
        static object ValueAt(object o, string path)
        {
            // a number takes that entry of an array ("unit_ScrollViews.0" under "go_TabGroups.0")
            foreach (string f in path.Split('.'))
                o = o == null ? null : o is Array a && int.TryParse(f, out int i) ? (i < a.Length ? a.GetValue(i) : null) : FieldOf(o, f) is FieldInfo fi ? fi.GetValue(o) : Entry(o, f);
            return o;
        }
        // "labels0": entry 0 of the array field labels (as "labels0 member value" names it)
        static object Entry(object o, string f)
        {
            int k = f.Length;
            while (k > 0 && char.IsDigit(f[k - 1])) k--;
            return k > 0 && k < f.Length && FieldOf(o, f.Substring(0, k))?.GetValue(o) is Array a && int.Parse(f.Substring(k)) < a.Length ? a.GetValue(int.Parse(f.Substring(k))) : null;
        }
        static Transform TransformOf(object o) => o is GameObject g ? g.m_Transform : o is Component k && Object.IsAlive(k) ? k.m_GameObject.m_Transform : null;

        /// <summary>A widget's event list that the prefab wired to a method of the script (an input's
        /// onChange calling OnInputName): a line "wire PATH.event Method" of the layout file, PATH the
        /// fields down to the widget (a number an array's entry: "Toggle_Graphic.0"); a parameter of the method
        /// gets the widget, as the prefab's EventDelegate parameter does.</summary>
        static void Wire(Component c)
        {
            if (!HasMemberLines(c.GetType(), "wire", out List<string> keys)) return;
            foreach (string key in keys)
            {
                string[] path = key.Substring("wire ".Length).Split('.');
                object widget = ValueAt(c, string.Join(".", path, 0, path.Length - 1));
                if (!(widget is Component w) || !(c is MonoBehaviour mb)) continue;
                if (!(FieldOf(w, path[path.Length - 1])?.GetValue(w) is IList list) || !list.GetType().IsGenericType) continue;
                Type del = list.GetType().GetGenericArguments()[0];   // EventDelegate
                object d = Activator.CreateInstance(del, mb, Layout(c.GetType(), key));
                if (del.GetProperty("parameters")?.GetValue(d) is Array ps)
                    foreach (object p in ps)
                        if (p != null && p.GetType().GetField("expectedType")?.GetValue(p) is Type et && et.IsInstanceOfType(w))
                            p.GetType().GetField("obj")?.SetValue(p, w);
                list.Add(d);
            }
        }
        /// <summary>A widget's animation whose clip calls a method of the widget's scripts at its end (an
        /// animation event, as a check mark's stamp ends): a line "clip FIELD Method" of the layout file
        /// gives the widget an Animation playing automatically a clip of a second with that event
        /// ("clip . Method": the script's own object, as a screen's opening animation calls it; FIELD a
        /// named child's name: that child, "child BoxArea Animation"; Method "-": a clip with no event).</summary>
        static void Clips(Component c)
        {
            if (!HasMemberLines(c.GetType(), "clip", out List<string> keys)) return;
            foreach (string key in keys)
            {
                string field = key.Substring("clip ".Length);
                GameObject g = (TransformOf(field == "." ? c : ValueAt(c, field)) ?? c.m_GameObject.m_Transform.Find(field))?.m_GameObject;
                if (g == null) continue;
                Animation an = (Animation)(g.TryGetComponentOfType(typeof(Animation)) ?? Host.AddComponent(g, typeof(Animation)));
                an.clip = new AnimationClip { length = 1f };
                if (Layout(c.GetType(), key) != "-") an.clip.AddEvent(new AnimationEvent { functionName = Layout(c.GetType(), key), time = an.clip.length });
                // a script added to an object already on the screen (GetComponent on a made object): its clip starts now
                if (!g.m_IsAsset && g.activeInHierarchy) an.OnLive(true);
            }
        }
        static FieldInfo FieldOf(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                if (t.GetField(name, Flags) is FieldInfo f) return f;
            return null;
        }

        /// <summary>Children that a script finds by name rather than through a field
        /// (Find("Message"), FindChildComponentByName): a line "child NAME Component" of the layout
        /// file gives the prefab's child of that name holding that component ("child PATH/NAME
        /// Component": a child of the child PATH, as of a GameObject field's item template); a line
        /// "PATH/NAME member value" a value the prefab set on that component.</summary>
        static void NamedChildren(Component c)
        {
            if (!HasMemberLines(c.GetType(), "child", out List<string> keys)) return;
            foreach (string key in keys)
            {
                string name = key.Substring("child ".Length);
                if (c.m_GameObject.m_Transform.Find(name) != null) continue;
                int cut = name.LastIndexOf('/');
                Transform parent = cut < 0 ? c.m_GameObject.m_Transform : c.m_GameObject.m_Transform.Find(name.Substring(0, cut));
                if (parent == null) continue;
                GameObject g = Child(parent.m_GameObject, name.Substring(cut + 1));
                Type t = Host.FindType(Layout(c.GetType(), key));
                if (t != null && typeof(Component).IsAssignableFrom(t) && t != typeof(Transform)) SetMembers(c.GetType(), name, Host.AddComponent(g, t));
            }
        }

        static void FillFields(object target, Type type, GameObject owner, List<Type> chain, Tuple<Type, string> over = null)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                object v;
                try { v = f.GetValue(target); } catch { continue; }
                if (v is Array given && (IsSerializableClass(given.GetType().GetElementType()) || typeof(Object).IsAssignableFrom(given.GetType().GetElementType())))
                {
                    // An array the script sized (new Slot[4], new GameObject[4]): the prefab's array
                    // replaces it, holding an entry in each place ("slots0 member value" as below).
                    for (int i = 0; i < given.Length; i++)
                        if (given.GetValue(i) == null && MakeValue(given.GetType().GetElementType(), f.Name + i, owner, chain) is object e) { given.SetValue(e, i); SetMembers(target.GetType(), f.Name + i, e); }
                    continue;
                }
                if (v != null && (IsSerializableStruct(f.FieldType) || IsSerializableClass(v.GetType()) && chain.Count <= MaxDepth && !chain.Contains(f.FieldType)))
                {
                    // A [Serializable] struct (ItemUnitUX), or a class the script made (new FrontPage()):
                    // the prefab filled its fields.
                    chain.Add(f.FieldType);
                    try { FillFields(v, f.FieldType, owner, chain); f.SetValue(target, v); } catch { }
                    finally { chain.RemoveAt(chain.Count - 1); }
                    continue;
                }
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && ArraySize(target.GetType(), f.Name) is int ln && ln > 0 && !(v is IList l && l.Count > 0))
                {
                    // A List the prefab filled (its layout file gives the count, as of an array).
                    IList list = (IList)(v ?? Activator.CreateInstance(f.FieldType));
                    foreach (object e in MakeArray(f.FieldType.GetGenericArguments()[0], f.Name, ln, owner, chain)) list.Add(e);
                    f.SetValue(target, list);
                    continue;
                }
                // The prefab's array (its layout file gives the length) replaces one the script made.
                if (v != null && !(v is Array && ArraySize(target.GetType(), f.Name) != null)) continue;
                object nv;
                if (f.FieldType.IsArray && ((over != null ? ArraySize(over.Item1, over.Item2 + "." + f.Name) : null) ?? ArraySize(target.GetType(), f.Name)) is int n && n > 0) nv = MakeArray(f.FieldType.GetElementType(), f.Name, n, owner, chain, target.GetType());
                else
                {
                    s_For = Tuple.Create(target.GetType(), f.Name);
                    try { nv = MakeValue(DerivedType(target.GetType(), f) ?? f.FieldType, f.Name, owner, chain); }
                    finally { s_For = null; }
                }
                // "unit_strings.labels 5": the length of an array of a [Serializable] class the prefab gave this field
                // ("weeks.days0 member value": a value the prefab set on an entry of that array)
                if (nv != null && IsSerializableClass(nv.GetType())) foreach (FieldInfo g in SerializedFields(nv.GetType())) if (g.FieldType.IsArray && ArraySize(target.GetType(), f.Name + "." + g.Name) is int m && m > 0)
                {
                    Array made = MakeArray(g.FieldType.GetElementType(), g.Name, m, owner, chain);
                    g.SetValue(nv, made);
                    for (int i = 0; i < made.Length; i++) if (made.GetValue(i) is object entry && !entry.GetType().IsValueType) SetMembers(target.GetType(), f.Name + "." + g.Name + i, entry);
                }
                // "uiGold type Gold": a value the prefab set on a widget, or on a [Serializable] class's field
                if (nv is Object || nv != null && IsSerializableClass(nv.GetType())) SetMembers(target.GetType(), f.Name, nv);
                // "items0 member value": a value the prefab set on an entry of the array
                if (nv is Array entries) for (int i = 0; i < entries.Length; i++) if (entries.GetValue(i) is object entry && !entry.GetType().IsValueType) { SetMembers(target.GetType(), f.Name + i, entry); if (over != null) SetMembers(over.Item1, over.Item2 + "." + f.Name + i, entry); }
                if (nv != null) { try { f.SetValue(target, nv); } catch { } }
            }
        }

        static object MakeValue(Type ft, string fieldName, GameObject owner, List<Type> chain)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            // A GameObject or Transform field is a plain child: nothing below it is filled.
            if (ft == typeof(GameObject)) return Child(owner, fieldName);
            if (ft == typeof(Transform)) return Child(owner, fieldName).m_Transform;
            if (chain.Count > MaxDepth || chain.Contains(ft)) return null;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (!Host.CanAutoAdd(ft)) return null;
                GameObject child = Child(owner, fieldName);
                chain.Add(ft);
                try { return Host.AddComponent(child, ft); }
                finally { chain.RemoveAt(chain.Count - 1); }
            }
            if (typeof(Object).IsAssignableFrom(ft))
            {
                if (ft.IsAbstract || ft == typeof(Object)) return null;
                ConstructorInfo ctor = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor == null) return null;
                try { Object o = (Object)ctor.Invoke(null); o.m_Name = fieldName; return o; } catch { return null; }
            }
            if (IsSerializableClass(ft))
            {
                object o;
                // Unity makes the entry without a constructor call when the class has no parameterless one.
                try { o = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(ft, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(ft); } catch { return null; }
                chain.Add(ft);
                try { FillFields(o, ft, owner, chain); }
                finally { chain.RemoveAt(chain.Count - 1); }
                return o;
            }
            return null;
        }

        // A prefab's arrays of widgets (toggles, slots, ...) have the length the prefab was made with,
        // which a blank cannot know: Resources/Prefabs/<Class>.txt gives it, one "field count" a line;
        // a line "field member value" gives a value the prefab set on that widget (a label's text).
        static readonly ConcurrentDictionary<Type, Dictionary<string, string>> s_Layout = new ConcurrentDictionary<Type, Dictionary<string, string>>();
        static string Layout(Type type, string key)
        {
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                Dictionary<string, string> d = s_Layout.GetOrAdd(t, k =>
                {
                    Dictionary<string, string> r = new Dictionary<string, string>();
                    string file = Resources.FindFile(System.IO.Path.Combine(Resources.Folder, "Prefabs"), k.Name);
                    if (file != null)
                        foreach (string line in System.IO.File.ReadAllLines(file))
                        {
                            string[] c = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
                            if (c.Length < 2 || c[0].StartsWith("#")) continue;
                            if (c.Length == 2) r[c[0]] = c[1];
                            else r[c[0] + " " + c[1]] = c[2];
                        }
                    return r;
                });
                if (d.TryGetValue(key, out string v)) return v;
            }
            return null;
        }
        // "prefab_object StaffSmallCardUI": the widget a prefab gave a Component field is a script of a class derived from the field's.
        static Type DerivedType(Type owner, FieldInfo f) => typeof(Component).IsAssignableFrom(f.FieldType) && Host.FindType(Layout(owner, f.Name)) is Type d && f.FieldType.IsAssignableFrom(d) ? d : null;
        static int? ArraySize(Type type, string field) => int.TryParse(Layout(type, field), out int n) ? n : null;

        static void SetMembers(Type owner, string field, object target)
        {
            if (!HasMemberLines(owner, field, out List<string> keys)) return;
            foreach (string key in keys)
            {
                // "label_Gold UILabel.text 0": a member of another component on the widget's object;
                // "item_Stats0 unit_Stat.statType P_Power": a field's member of a [Serializable] class entry;
                // "item_FrontCard go_Root.StaffFrontCardUI.enabled True": a component on a widget of that entry.
                string member = key.Substring(field.Length + 1);
                int dot = member.IndexOf('.');
                object on = target;
                // "playerBaseUI position.enum_PosType MainPos": a field's member of a [Serializable] class field of the widget
                while (dot > 0 && on != null && (!(on is Object) || FieldOf(on, member.Substring(0, dot)) != null))
                {
                    on = FieldOf(on, member.Substring(0, dot))?.GetValue(on);
                    member = member.Substring(dot + 1);
                    dot = on is Object || on != null && IsSerializableClass(on.GetType()) ? member.IndexOf('.') : -1;
                }
                if (dot > 0) SetMember((on as GameObject ?? (on as Component)?.gameObject)?.GetComponent(member.Substring(0, dot)), member.Substring(dot + 1), Layout(owner, key));
                else SetMember(on, member, Layout(owner, key));
            }
        }
        static void SetMember(object target, string name, string v)
        {
            if (target == null) return;
            foreach (MemberInfo m in target.GetType().GetMember(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (v == null) continue;
                try
                {
                    if (m is PropertyInfo p && p.CanWrite) p.SetValue(target, ValueOf(v, p.PropertyType));
                    else if (m is FieldInfo fi) fi.SetValue(target, ValueOf(v, fi.FieldType));
                }
                catch (Exception) { }
            }
        }
        static object ValueOf(string v, Type t) => t.IsEnum ? Enum.Parse(t, v) : Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
        static bool HasMemberLines(Type owner, string field, out List<string> keys)
        {
            keys = null;
            Layout(owner, "\0");   // reads the layout files of the chain
            for (Type t = owner; t != null && s_Layout.TryGetValue(t, out Dictionary<string, string> d); t = t.BaseType)
                foreach (string k in d.Keys)
                    if (k.StartsWith(field + " ", StringComparison.Ordinal)) (keys ??= new List<string>()).Add(k);
            return keys != null;
        }

        static Array MakeArray(Type et, string field, int n, GameObject owner, List<Type> chain, Type ownerType = null)
        {
            Array a = Array.CreateInstance(et, n);
            for (int i = 0; i < n; i++)
            {
                if (ownerType != null && typeof(Component).IsAssignableFrom(et)) s_Entry = Tuple.Create(ownerType, field + i);
                object v;
                try { v = et.IsValueType ? Activator.CreateInstance(et) : MakeValue(et, field + i, owner, chain); }
                finally { s_Entry = null; }
                if (IsSerializableStruct(et) && !chain.Contains(et))
                {
                    chain.Add(et);
                    try { FillFields(v, et, Child(owner, field + i), chain); }
                    finally { chain.RemoveAt(chain.Count - 1); }
                }
                a.SetValue(v, i);
            }
            return a;
        }

        static GameObject Child(GameObject owner, string name)
        {
            GameObject g = new GameObject(name, owner.m_IsAsset) { m_AutoComponents = true };
            g.m_Scene = owner.m_Scene;
            if (!owner.m_IsAsset) Host.RemoveRoot(g);
            g.m_Transform.m_Parent = owner.m_Transform;
            owner.m_Transform.m_Children.Add(g.m_Transform);
            return g;
        }

        // ---------------------------------------------------------------- Instantiate
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.m_GameObject;
            if (srcGo == null)
            {
                Object copy = original.ShallowClone();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(srcGo, map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
            clone.m_Name = srcGo.m_Name + "(Clone)";

            Transform t = clone.m_Transform;
            Transform st = srcGo.m_Transform;
            if (parent != null)
            {
                Host.RemoveRoot(clone);
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                Host.SetScene(clone, parent.m_GameObject.m_Scene);
                if (worldSpace && !position.HasValue) { t.position = st.position; t.rotation = st.rotation; }
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;

            // The clone was built with every object held inactive; now it takes the original's flags.
            RestoreActive(clone, srcGo);
            if (clone.LiveInScene) Host.PropagateActivation(clone, true);
            return original is Component oc ? map[oc] : clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.m_Name, false);
            g.m_ActiveSelf = false;
            g.m_AutoComponents = src.m_AutoComponents || src.m_IsAsset;
            g.tag = src.tag;
            g.layer = src.layer;
            map[src] = g;
            Transform st = src.m_Transform, t = g.m_Transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed || c is Transform) continue;
                Component nc = Host.Construct(c.GetType(), g);
                if (nc == null) continue;
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                if (c is Animation sa) { ((Animation)nc).clip = sa.clip; ((Animation)nc).playAutomatically = sa.playAutomatically; }
                g.m_Components.Add(nc);
                if (nc is MonoBehaviour mb) Host.RegisterBehaviour(mb);
                map[c] = nc;
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                GameObject cg = CloneTree(child.m_GameObject, map);
                Host.RemoveRoot(cg);
                cg.m_Transform.m_Parent = t;
                t.m_Children.Add(cg.m_Transform);
            }
            return g;
        }

        static void RestoreActive(GameObject clone, GameObject src)
        {
            clone.m_ActiveSelf = src.m_ActiveSelf;
            for (int i = 0; i < clone.m_Transform.m_Children.Count && i < src.m_Transform.m_Children.Count; i++)
                RestoreActive(clone.m_Transform.m_Children[i].m_GameObject, src.m_Transform.m_Children[i].m_GameObject);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                try { f.SetValue(dst, CopyValue(f.GetValue(src), map, 0)); } catch { }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (depth > 8) return v;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(CopyValue(e, map, depth + 1));
                return l;
            }
            if (IsSerializableClass(t))
            {
                object n;
                try { n = Activator.CreateInstance(t, true); } catch { return v; }
                foreach (FieldInfo f in SerializedFields(t))
                {
                    try { f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1)); } catch { }
                }
                return n;
            }
            return v;
        }
    }
}
