// Stand-in for UnityEngine.JsonUtility (Unity engine): Unity's JSON rules and pretty layout, own small reader/writer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Writes and reads the public and [SerializeField] instance fields of an object, and of the
    /// [Serializable] classes and structs inside it, as Unity does: numbers, bools, strings, enums
    /// (as numbers), arrays and List&lt;T&gt; of these, nested objects. Other fields are skipped.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// ToJson walks the serializable fields that Fields picks, writing nested objects, arrays
        /// and lists recursively; past MaxDepth levels it writes {} instead of the fields. FromJson
        /// parses the text with Reader into dictionaries, lists, strings, bools and JsonNumber
        /// text, then Fill sets each field that has a matching key through TryConvert. A field
        /// whose JSON value is of another kind is left unchanged.
        /// </summary>
        private const int MaxDepth = 10;

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint, 0, 0);
            return sb.ToString();
        }

        /// <summary>A new T filled from the JSON object; keys without a field are ignored, fields without a key keep their defaults.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            Dictionary<string, object> map = new Reader(json).ParseDocument() as Dictionary<string, object>;
            if (map == null)
            {
                throw new ArgumentException("JSON must represent an object type.");
            }
            // Unity throws here for a T derived from MonoBehaviour or ScriptableObject, which need
            // FromJsonOverwrite, but this stub creates the instance without any such check.
            object obj = Create(typeof(T));
            Fill(obj, map, 0);
            return (T)obj;
        }

        // ---- which fields ----

        private static List<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (t.IsClass && t.Namespace == "UnityEngine")
                {
                    break; // engine base classes (MonoBehaviour...) add nothing
                }
                chain.Insert(0, t);
            }
            List<FieldInfo> result = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !IsSupported(f.FieldType, true))
                    {
                        continue;
                    }
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        result.Add(f);
                    }
                }
            }
            return result;
        }

        private static bool IsSupported(Type t, bool collectionAllowed)
        {
            if (t.IsPrimitive)
            {
                return t != typeof(char) && t != typeof(IntPtr) && t != typeof(UIntPtr);
            }
            if (t == typeof(string) || t.IsEnum)
            {
                return true;
            }
            Type element = ElementType(t);
            if (element != null)
            {
                return collectionAllowed && IsSupported(element, false);
            }
            return !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
                && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static Type ElementType(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return t.GetGenericArguments()[0];
            }
            return null;
        }

        private static object Create(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        // ---- writing ----

        private static void WriteObject(StringBuilder sb, object obj, bool pretty, int indent, int depth)
        {
            List<FieldInfo> fields = depth > MaxDepth ? new List<FieldInfo>() : Fields(obj.GetType());
            if (fields.Count == 0)
            {
                sb.Append("{}");
                return;
            }
            sb.Append('{');
            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                NewLine(sb, pretty, indent + 1);
                WriteString(sb, fields[i].Name);
                sb.Append(pretty ? ": " : ":");
                WriteValue(sb, fields[i].FieldType, fields[i].GetValue(obj), pretty, indent + 1, depth + 1);
            }
            NewLine(sb, pretty, indent);
            sb.Append('}');
        }

        private static void WriteValue(StringBuilder sb, Type type, object value, bool pretty, int indent, int depth)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            Type element = ElementType(type);
            if (type == typeof(string))
            {
                WriteString(sb, (string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (type.IsEnum)
            {
                sb.Append(Convert.ToInt64(value, inv).ToString(inv));
            }
            else if (type == typeof(float))
            {
                sb.Append(WithPoint(((float)value).ToString("R", inv)));
            }
            else if (type == typeof(double))
            {
                sb.Append(WithPoint(((double)value).ToString("R", inv)));
            }
            else if (type.IsPrimitive)
            {
                sb.Append(Convert.ToString(value, inv));
            }
            else if (element != null)
            {
                IList list = value as IList;
                if (list == null || list.Count == 0)
                {
                    sb.Append("[]");
                    return;
                }
                sb.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    NewLine(sb, pretty, indent + 1);
                    WriteValue(sb, element, list[i], pretty, indent + 1, depth);
                }
                NewLine(sb, pretty, indent);
                sb.Append(']');
            }
            else
            {
                WriteObject(sb, value ?? Create(type), pretty, indent, depth);
            }
        }

        private static void NewLine(StringBuilder sb, bool pretty, int indent)
        {
            if (pretty)
            {
                sb.Append('\n').Append(' ', indent * 4);
            }
        }

        /// <summary>Integer-valued numbers get ".0", as Unity writes 1f as 1.0.</summary>
        private static string WithPoint(string number)
        {
            foreach (char c in number)
            {
                if (c != '-' && (c < '0' || c > '9'))
                {
                    return number;
                }
            }
            return number + ".0";
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }

        // ---- reading ----

        private static void Fill(object obj, Dictionary<string, object> map, int depth)
        {
            if (depth > MaxDepth)
            {
                return;
            }
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object node, value;
                if (map.TryGetValue(f.Name, out node) && TryConvert(node, f.FieldType, f.GetValue(obj), depth, out value))
                {
                    f.SetValue(obj, value);
                }
            }
        }

        /// <summary>Converts a parsed node to the field type; false (field left as it is) when the kinds differ.</summary>
        private static bool TryConvert(object node, Type type, object current, int depth, out object result)
        {
            result = null;
            Type element = ElementType(type);
            JsonNumber number = node as JsonNumber;
            if (type == typeof(string) || type == typeof(bool))
            {
                result = node;
                return node != null && node.GetType() == type;
            }
            if (type.IsPrimitive || type.IsEnum)
            {
                if (number == null)
                {
                    return false;
                }
                CultureInfo inv = CultureInfo.InvariantCulture;
                double d = double.Parse(number.Text, NumberStyles.Float, inv);
                if (type == typeof(float))
                {
                    result = (float)d;
                    return true;
                }
                if (type == typeof(double))
                {
                    result = d;
                    return true;
                }
                long l;
                if (!long.TryParse(number.Text, NumberStyles.Integer, inv, out l))
                {
                    l = (long)d;
                }
                try
                {
                    result = type.IsEnum ? Enum.ToObject(type, l) : Convert.ChangeType(l, type, inv);
                    return true;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
            if (element != null)
            {
                List<object> items = node as List<object>;
                if (items == null)
                {
                    return false;
                }
                IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object item;
                    if (!TryConvert(items[i], element, null, depth, out item))
                    {
                        item = element.IsValueType ? Activator.CreateInstance(element) : (element == typeof(string) ? "" : Create(element));
                    }
                    if (type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                result = list;
                return true;
            }
            Dictionary<string, object> map = node as Dictionary<string, object>;
            if (map == null)
            {
                return false;
            }
            result = current ?? Create(type);
            Fill(result, map, depth + 1);
            return true;
        }

        private sealed class JsonNumber
        {
            public string Text;
        }

        /// <summary>Strict JSON reader: objects become dictionaries, arrays lists, numbers JsonNumber.</summary>
        private sealed class Reader
        {
            private readonly string s;
            private int i;

            public Reader(string text)
            {
                s = text;
            }

            public object ParseDocument()
            {
                object value = ParseValue();
                SkipSpace();
                if (i < s.Length)
                {
                    throw Error("text after the root value");
                }
                return value;
            }

            private ArgumentException Error(string what)
            {
                return new ArgumentException("JSON parse error at " + i + ": " + what + ".");
            }

            private void SkipSpace()
            {
                while (i < s.Length && (s[i] == ' ' || s[i] == '\t' || s[i] == '\r' || s[i] == '\n'))
                {
                    i++;
                }
            }

            private void Expect(char c)
            {
                SkipSpace();
                if (i >= s.Length || s[i] != c)
                {
                    throw Error("'" + c + "' expected");
                }
                i++;
            }

            private bool Peek(char c)
            {
                SkipSpace();
                return i < s.Length && s[i] == c;
            }

            private object ParseValue()
            {
                SkipSpace();
                if (i >= s.Length)
                {
                    throw Error("value expected");
                }
                char c = s[i];
                if (c == '{')
                {
                    return ParseObject();
                }
                if (c == '[')
                {
                    return ParseArray();
                }
                if (c == '"')
                {
                    return ParseString();
                }
                if (Word("true"))
                {
                    return true;
                }
                if (Word("false"))
                {
                    return false;
                }
                if (Word("null"))
                {
                    return null;
                }
                return ParseNumber();
            }

            private bool Word(string w)
            {
                if (string.CompareOrdinal(s, i, w, 0, w.Length) != 0)
                {
                    return false;
                }
                i += w.Length;
                return true;
            }

            private Dictionary<string, object> ParseObject()
            {
                Dictionary<string, object> map = new Dictionary<string, object>();
                Expect('{');
                if (Peek('}'))
                {
                    i++;
                    return map;
                }
                while (true)
                {
                    if (!Peek('"'))
                    {
                        throw Error("key expected");
                    }
                    string key = ParseString();
                    Expect(':');
                    map[key] = ParseValue();
                    if (Peek(','))
                    {
                        i++;
                        continue;
                    }
                    Expect('}');
                    return map;
                }
            }

            private List<object> ParseArray()
            {
                List<object> list = new List<object>();
                Expect('[');
                if (Peek(']'))
                {
                    i++;
                    return list;
                }
                while (true)
                {
                    list.Add(ParseValue());
                    if (Peek(','))
                    {
                        i++;
                        continue;
                    }
                    Expect(']');
                    return list;
                }
            }

            private string ParseString()
            {
                StringBuilder sb = new StringBuilder();
                i++; // opening quote
                while (true)
                {
                    if (i >= s.Length || s[i] < ' ')
                    {
                        throw Error("unterminated string");
                    }
                    char c = s[i++];
                    if (c == '"')
                    {
                        return sb.ToString();
                    }
                    if (c != '\\')
                    {
                        sb.Append(c);
                        continue;
                    }
                    if (i >= s.Length)
                    {
                        throw Error("unterminated string");
                    }
                    char e = s[i++];
                    switch (e)
                    {
                        case '"': sb.Append('"'); break;
                        case '\\': sb.Append('\\'); break;
                        case '/': sb.Append('/'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            int code;
                            if (i + 4 > s.Length || !int.TryParse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                            {
                                throw Error("bad \\u escape");
                            }
                            sb.Append((char)code);
                            i += 4;
                            break;
                        default:
                            throw Error("bad escape");
                    }
                }
            }

            private JsonNumber ParseNumber()
            {
                int start = i;
                if (i < s.Length && s[i] == '-')
                {
                    i++;
                }
                if (Digits() == 0)
                {
                    throw Error("value expected");
                }
                if (i < s.Length && s[i] == '.')
                {
                    i++;
                    if (Digits() == 0)
                    {
                        throw Error("digit expected");
                    }
                }
                if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
                {
                    i++;
                    if (i < s.Length && (s[i] == '+' || s[i] == '-'))
                    {
                        i++;
                    }
                    if (Digits() == 0)
                    {
                        throw Error("digit expected");
                    }
                }
                JsonNumber n = new JsonNumber();
                n.Text = s.Substring(start, i - start);
                return n;
            }

            private int Digits()
            {
                int start = i;
                while (i < s.Length && s[i] >= '0' && s[i] <= '9')
                {
                    i++;
                }
                return i - start;
            }
        }
    }
}
