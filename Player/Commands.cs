// The Player's typed commands: scene, frames, call, set, print, texts, key, quit. A PATH starts at
// a component type of the loaded scene (Type[i] picks the i-th one) or a static class, then goes
// on with .member, [index] and (arguments).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    public class Commands
    {
        /// <summary>
        /// FlattenHierarchy lets GetField, GetProperty and GetMethods reach public and protected
        /// statics declared on base types. Private members are found only when the looked-up type
        /// itself declares them.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        readonly TextWriter output;

        /// <summary>
        /// Only the quit verb sets this; Program's reading loop stops as soon as it is true.
        /// </summary>
        public bool Quit { get; private set; }

        public Commands(TextWriter output) { this.output = output; }

        /// <summary>Runs one command line; returns false when it failed.</summary>
        public bool Execute(string line)
        {
            line = line.Trim();
            // Blank lines and lines starting with # count as successes and are not echoed.
            if (line.Length == 0 || line.StartsWith("#")) return true;
            // The command is echoed before it runs, so any error line follows the command it
            // belongs to.
            output.WriteLine("> " + line);
            // The verb is the text up to the first space and rest is the trimmed remainder, e.g.
            // "frames  3" gives verb "frames" and rest "3".
            int sp = line.IndexOf(' ');
            string verb = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "scene":
                        // A scene button goes through the game's scene changer, which keeps the scenes left for the
                        // back key; a user taps a scene only once it has had its Awake and Start (its first frame).
                        SceneBuilder.FindType("SceneChanger").GetMethod("SceneChangeStart", new[] { typeof(string) }).Invoke(null, new object[] { rest });
                        Runtime.Frame();
                        break;
                    case "frames":
                        // A bare "frames" runs one frame. Text that is not a number throws
                        // FormatException, which the catch below reports.
                        int n = rest.Length == 0 ? 1 : int.Parse(rest);
                        for (int i = 0; i < n; i++) Runtime.Frame();
                        break;
                    case "call":
                        object r = Evaluate(rest, out Type rt);
                        // Only a void method prints nothing; a method that returns null still
                        // prints "null".
                        if (rt != typeof(void)) output.WriteLine(Format(r));
                        break;
                    case "set":
                        Set(rest);
                        break;
                    case "print":
                        // Print always writes a line, so a PATH ending in a void call prints
                        // "null".
                        output.WriteLine(Format(Evaluate(rest, out Type _)));
                        break;
                    case "texts":
                        foreach (string t in Texts()) output.WriteLine(t);
                        break;
                    case "key":
                        // The name must match a KeyCode member exactly, since Enum.Parse is called
                        // without ignoring case. One frame then runs so the game sees the press.
                        Runtime.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                        Runtime.Frame();
                        break;
                    case "quit":
                        Runtime.Quit();
                        Quit = true;
                        break;
                    default:
                        output.WriteLine("error: unknown command " + verb);
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Reflection wraps an exception thrown inside invoked game code in
                // TargetInvocationException. One level is unwrapped so the game's own exception
                // type and message are shown.
                if (ex is TargetInvocationException tie && tie.InnerException != null) ex = tie.InnerException;
                output.WriteLine("error: " + ex.GetType().Name + ": " + ex.Message);
                // Every failure returns false, and Program then ends with exit code 1.
                return false;
            }
        }

        /// <summary>The text of every active Text, with its object's path.</summary>
        public static IEnumerable<string> Texts()
        {
            // Called without an argument, FindObjectsOfType lists only active objects, so hidden
            // texts are left out.
            foreach (UnityEngine.UI.Text t in Object.FindObjectsOfType<UnityEngine.UI.Text>())
            {
                // Newlines are escaped so each Text stays on one output line, e.g. "Canvas/Title:
                // A\nB".
                yield return GameObjectPath(t.gameObject) + ": " + t.text.Replace("\n", "\\n");
            }
        }

        static string GameObjectPath(GameObject g)
        {
            // Recursion walks up the parents, so the path reads from the root down, names joined
            // by '/'.
            return g.transform.parent == null ? g.name : GameObjectPath(g.transform.parent.gameObject) + "/" + g.name;
        }

        void Set(string rest)
        {
            // The split is at the first space outside brackets and quotes, so the path may hold
            // spaces inside them, as in Board.Get("a b").x 3.
            int split = TopLevelSpace(rest);
            if (split < 0) throw new ArgumentException("set PATH VALUE");
            string path = rest.Substring(0, split);
            string valueText = rest.Substring(split + 1).Trim();
            // The last top-level dot and bracket decide the final step. In "Board.cells[2]" the
            // bracket comes later, so the step is an index; in "Board.cells[2].x" the dot comes
            // later, so it is a member.
            int dot = LastTopLevel(path, '.');
            int bracket = LastTopLevel(path, '[');
            if (bracket > dot && path.EndsWith("]"))
            {
                object list = Evaluate(path.Substring(0, bracket), out Type _);
                // The index is read without a target type, so "2" becomes a long, which
                // Convert.ToInt32 turns into a list index, and "\"a\"" stays a string key.
                object index = Argument(path.Substring(bracket + 1, path.Length - bracket - 2), typeof(object));
                if (list is IList l)
                {
                    // The element type is the array's element type or the first generic argument,
                    // e.g. int for a List<int>, so "5" is converted from long to int.
                    Type et = list.GetType().IsArray ? list.GetType().GetElementType() : list.GetType().GetGenericArguments()[0];
                    l[System.Convert.ToInt32(index)] = Argument(valueText, et);
                }
                else if (list is IDictionary d) d[index] = Argument(valueText, list.GetType().GetGenericArguments()[1]);
                return;
            }
            object target;
            Type type;
            if (dot < 0) throw new ArgumentException("set needs TYPE.member");
            string member = path.Substring(dot + 1);
            // A static member of a component type is set whether or not the scene holds one.
            type = SceneBuilder.FindType(path.Substring(0, dot));
            target = type != null && HasStatic(type, member) ? null : Evaluate(path.Substring(0, dot), out type);
            // The runtime type of the target is used, so members declared on a subclass are found.
            Type lookup = target != null ? target.GetType() : type;
            FieldInfo f = lookup.GetField(member, All);
            if (f != null)
            {
                f.SetValue(f.IsStatic ? null : target, Argument(valueText, f.FieldType));
                return;
            }
            PropertyInfo p = lookup.GetProperty(member, All);
            if (p == null) throw new MissingMemberException(lookup.Name, member);
            // A property counts as static when either of its accessors is static; true also lets
            // nonpublic accessors count.
            p.SetValue(p.GetGetMethod(true)?.IsStatic == true || p.GetSetMethod(true)?.IsStatic == true ? null : target, Argument(valueText, p.PropertyType));
        }

        /// <summary>Evaluates a PATH; type is the static type of the result (void for a void method).</summary>
        public object Evaluate(string path, out Type type)
        {
            int pos = 0;
            object current;
            // The head: the longest dotted prefix that names a type.
            string ident = ReadIdent(path, ref pos);
            Type head = SceneBuilder.FindType(ident);
            int headEnd = pos;
            string dotted = ident;
            int p2 = pos;
            while (p2 < path.Length && path[p2] == '.')
            {
                int q = p2 + 1;
                string next = ReadIdent(path, ref q);
                // A dot not followed by an identifier, as in ".(" , ends the scan.
                if (next.Length == 0) break;
                dotted += "." + next;
                Type t = SceneBuilder.FindType(dotted) ?? SceneBuilder.FindType(dotted.Replace('.', '+'));
                if (t != null) { head = t; headEnd = q; }
                p2 = q;
            }
            if (head == null) throw new ArgumentException("no type named " + ident);
            pos = headEnd;
            type = head;
            current = null;
            bool isStatic = true;
            // Only component types are looked up in the scene. Any other head starts as a static
            // access with current null.
            if (typeof(Component).IsAssignableFrom(head))
            {
                Component[] found = Instances(head);
                int index = 0;
                // Type[i] picks the i-th instance in Instances order, e.g. "Piece[2]" is the third
                // Piece found, active ones counted first.
                if (pos < path.Length && path[pos] == '[')
                {
                    int close = Matching(path, pos);
                    index = int.Parse(path.Substring(pos + 1, close - pos - 1).Trim());
                    pos = close + 1;
                }
                if (found.Length > index)
                {
                    current = found[index];
                    isStatic = false;
                }
                else if (!(pos < path.Length && path[pos] == '.' && HasStatic(head, PeekIdent(path, pos + 1))))
                {
                    throw new InvalidOperationException("no " + head.Name + " in the scene");
                }
            }
            while (pos < path.Length)
            {
                char c = path[pos];
                if (c == '.')
                {
                    pos++;
                    string name = ReadIdent(path, ref pos);
                    // A static step looks members up on the type. An instance step uses the
                    // value's runtime type, falling back to the declared type when the value is
                    // null.
                    Type lookup = isStatic ? type : current?.GetType() ?? type;
                    if (pos < path.Length && path[pos] == '(')
                    {
                        int close = Matching(path, pos);
                        List<string> args = SplitArgs(path.Substring(pos + 1, close - pos - 1));
                        pos = close + 1;
                        current = Invoke(lookup, isStatic ? null : current, name, args, out type);
                    }
                    else
                    {
                        // A field or property of a null instance fails here with the member's
                        // name.
                        if (!isStatic && current == null) throw new NullReferenceException(name + " of null");
                        FieldInfo f = lookup.GetField(name, All);
                        if (f != null)
                        {
                            current = f.GetValue(f.IsStatic ? null : current);
                            type = f.FieldType;
                        }
                        else
                        {
                            PropertyInfo p = lookup.GetProperty(name, All);
                            if (p == null) throw new MissingMemberException(lookup.Name, name);
                            current = p.GetValue(p.GetGetMethod(true).IsStatic ? null : current);
                            type = p.PropertyType;
                        }
                    }
                    // From the second step on, members are always looked up on the value, though a
                    // static field or property reached through it is still read without a target.
                    isStatic = false;
                }
                else if (c == '[')
                {
                    int close = Matching(path, pos);
                    // The index text goes through Argument, so it may be a literal or a PATH of
                    // its own, e.g. cells[Board.current].
                    object index = Argument(path.Substring(pos + 1, close - pos - 1), typeof(object));
                    pos = close + 1;
                    if (current is IList list)
                    {
                        current = list[System.Convert.ToInt32(index)];
                    }
                    else if (current is IDictionary dict)
                    {
                        current = dict[index];
                    }
                    else throw new InvalidOperationException("not a list: " + Format(current));
                    // After indexing, type is the element's runtime type, or object when the
                    // element is null.
                    type = current?.GetType() ?? typeof(object);
                }
                else throw new ArgumentException("unexpected '" + c + "' in " + path);
            }
            return current;
        }

        static bool HasStatic(Type t, string name)
        {
            // True when any field, property or method of that name is static.
            return t.GetMember(name, All).Any(m => (m is FieldInfo f && f.IsStatic) || (m is PropertyInfo p && p.GetGetMethod(true).IsStatic) || (m is MethodInfo mi && mi.IsStatic));
        }

        /// <summary>Components of the type in the scene, active ones first.</summary>
        public static Component[] Instances(Type t)
        {
            // The true argument includes inactive objects. Each root's whole hierarchy is
            // searched, and subclasses of t match too.
            var all = Runtime.RootObjects().SelectMany(g => g.GetComponentsInChildren<Component>(true)).Where(c => t.IsInstanceOfType(c)).ToList();
            // LINQ keeps the order within each group, so index 0 is the first active instance when
            // one exists.
            return all.Where(c => c.gameObject.activeInHierarchy).Concat(all.Where(c => !c.gameObject.activeInHierarchy)).ToArray();
        }

        object Invoke(Type lookup, object target, string name, List<string> args, out Type type)
        {
            // Generic method definitions are left out, since a PATH cannot give type arguments.
            var candidates = lookup.GetMethods(All).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToList();
            // When the current value is itself a Type object, only static methods are tried.
            if (target is Type) candidates = candidates.Where(m => m.IsStatic).ToList();
            // Overloads taking exactly as many parameters as there are arguments come first; the
            // stable sort keeps the reflection order otherwise.
            foreach (MethodInfo m in candidates.OrderBy(m => m.GetParameters().Length == args.Count ? 0 : 1))
            {
                ParameterInfo[] ps = m.GetParameters();
                // An overload is skipped if it has too many arguments or fewer than its required
                // parameters.
                if (args.Count > ps.Length || args.Count < ps.Count(p => !p.IsOptional)) continue;
                object[] values = new object[ps.Length];
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                {
                    // Missing trailing arguments take the parameter's declared default.
                    if (i >= args.Count) { values[i] = ps[i].DefaultValue; continue; }
                    // A failed conversion rejects only this overload. Example: "\"a\"" against
                    // Move(int) throws FormatException in ConvertTo, so a later Move(string) is
                    // tried.
                    try { values[i] = Argument(args[i], ps[i].ParameterType); }
                    catch (Exception) { ok = false; }
                }
                if (!ok) continue;
                // Once an overload matches, a null instance target is an error rather than a
                // reason to try the next overload.
                if (!m.IsStatic && target == null) throw new NullReferenceException(name + " on null");
                // The declared return type is reported, void for a void method, which Execute uses
                // to skip printing.
                type = m.ReturnType;
                object r = m.Invoke(m.IsStatic ? null : target, values);
                // A coroutine handler runs as Unity's button would start it.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
                return r;
            }
            // The message gives name/count, e.g. "Move/2" when no overload took two arguments.
            throw new MissingMethodException(lookup.Name, name + "/" + args.Count);
        }

        /// <summary>Turns an argument's text into a value of the wanted type.</summary>
        public object Argument(string text, Type want)
        {
            text = text.Trim();
            object raw;
            // Parse order: quoted string, null, true or false, integer as long, floating number as
            // double, Type.Member enum value, bare enum name of the wanted type, and otherwise a
            // PATH.
            if (text.StartsWith("\"") && text.EndsWith("\"") && text.Length >= 2)
                raw = text.Substring(1, text.Length - 2).Replace("\\n", "\n").Replace("\\\"", "\"");
            else if (text == "null") raw = null;
            else if (text == "true" || text == "false") raw = text == "true";
            else if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) raw = l;
            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) raw = d;
            else
            {
                int dot = text.LastIndexOf('.');
                // "Side.Black" finds the enum Side and parses Black. A nested enum such as
                // "Game.Side.Black" is also tried with '+'.
                Type enumType = dot > 0 ? SceneBuilder.FindType(text.Substring(0, dot)) ?? SceneBuilder.FindType(text.Substring(0, dot).Replace('.', '+')) : null;
                if (enumType != null && enumType.IsEnum) raw = Enum.Parse(enumType, text.Substring(dot + 1));
                else if (want.IsEnum && Enum.IsDefined(want, text)) raw = Enum.Parse(want, text);
                else raw = Evaluate(text, out Type _);
            }
            return ConvertTo(raw, want);
        }

        static object ConvertTo(object raw, Type want)
        {
            // A wanted type of object, or a null value, returns the value unchanged.
            if (want == typeof(object) || raw == null) return raw;
            if (want.IsInstanceOfType(raw)) return raw;
            // Nullable<T> is unwrapped, so "3" fits an int? parameter.
            Type under = Nullable.GetUnderlyingType(want) ?? want;
            if (under.IsEnum)
            {
                if (raw is string s) return Enum.Parse(under, s);
                // A number maps to the enum member with that underlying value, e.g. 2 gives the
                // member whose value is 2.
                return Enum.ToObject(under, System.Convert.ToInt64(raw));
            }
            if (under == typeof(string)) return raw.ToString();
            // Convert.ChangeType narrows numbers, e.g. long 3 becomes float 3, and double 1.5
            // becomes int 2 because it rounds to even.
            if (raw is IConvertible) return System.Convert.ChangeType(raw, under, CultureInfo.InvariantCulture);
            throw new InvalidCastException(raw.GetType().Name + " to " + want.Name);
        }

        public static string Format(object value)
        {
            // Case order matters. A string is enumerable and a dictionary is IEnumerable too, so
            // both come before the list case. A destroyed Unity object tests false and prints
            // "null".
            switch (value)
            {
                case null: return "null";
                case string s: return s;
                case UnityEngine.UI.Text t: return t.text;
                case UnityEngine.UI.InputField i: return i.text;
                case Object o when !o: return "null";
                // The invariant culture always writes '.' as the decimal point.
                case float f: return f.ToString(CultureInfo.InvariantCulture);
                case double d: return d.ToString(CultureInfo.InvariantCulture);
                case IDictionary dict:
                    var parts = new List<string>();
                    foreach (DictionaryEntry e in dict) parts.Add(Format(e.Key) + ": " + Format(e.Value));
                    return "{" + string.Join(", ", parts) + "}";
                case IEnumerable list:
                    var items = new List<string>();
                    foreach (object o in list) items.Add(Format(o));
                    return "[" + string.Join(", ", items) + "]";
                default: return value.ToString();
            }
        }

        /// <summary>
        /// Reads letters, digits and underscores. With none, it returns "" and leaves pos where it
        /// was.
        /// </summary>
        static string ReadIdent(string s, ref int pos)
        {
            int start = pos;
            while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_')) pos++;
            return s.Substring(start, pos - start);
        }

        /// <summary>
        /// pos is passed by value here, so the caller's position does not move.
        /// </summary>
        static string PeekIdent(string s, int pos) { return ReadIdent(s, ref pos); }

        /// <summary>
        /// open must point at '(' or '['. Round and square brackets share one depth, and quoted
        /// text, including an escaped \" inside it, is skipped. The result is the index of the
        /// matching close.
        /// </summary>
        static int Matching(string s, int open)
        {
            int depth = 0;
            bool quote = false;
            for (int i = open; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"' && (i == 0 || s[i - 1] != '\\')) quote = !quote;
                if (quote) continue;
                if (c == '(' || c == '[') depth++;
                else if (c == ')' || c == ']') { depth--; if (depth == 0) return i; }
            }
            throw new ArgumentException("unbalanced brackets in " + s);
        }

        /// <summary>
        /// Splits at commas outside brackets and quotes, e.g. 1, "a,b", F(2,3) gives three pieces.
        /// The pieces are not trimmed, since Argument trims them.
        /// </summary>
        static List<string> SplitArgs(string s)
        {
            var list = new List<string>();
            // Blank text gives no arguments, so f() picks an overload taking none or only optional
            // parameters.
            if (s.Trim().Length == 0) return list;
            int depth = 0, start = 0;
            bool quote = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"' && (i == 0 || s[i - 1] != '\\')) quote = !quote;
                if (quote) continue;
                if (c == '(' || c == '[') depth++;
                else if (c == ')' || c == ']') depth--;
                else if (c == ',' && depth == 0) { list.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            list.Add(s.Substring(start));
            return list;
        }

        static int TopLevelSpace(string s)
        {
            int depth = 0;
            bool quote = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"') quote = !quote;
                if (quote) continue;
                if (c == '(' || c == '[') depth++;
                else if (c == ')' || c == ']') depth--;
                else if (c == ' ' && depth == 0) return i;
            }
            return -1;
        }

        static int LastTopLevel(string s, char what)
        {
            int depth = 0, last = -1;
            bool quote = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"') quote = !quote;
                if (quote) continue;
                // The character is checked before the depth changes, so an opening '[' at depth 0
                // counts, e.g. '[' in "A.b[1]" gives 3.
                if (c == what && depth == 0) last = i;
                if (c == '(' || c == '[') depth++;
                else if (c == ')' || c == ']') depth--;
            }
            return last;
        }
    }
}
