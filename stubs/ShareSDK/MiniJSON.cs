// Stand-in for the MiniJSON encoder shipped with the ShareSDK plugin: objects, lists, strings, numbers, bools, null.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace cn.sharesdk.unity3d
{
    public static class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            var sb = new StringBuilder();
            Write(sb, json);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object v)
        {
            switch (v)
            {
                case null: sb.Append("null"); break;
                case bool b: sb.Append(b ? "true" : "false"); break;
                case string s: Str(sb, s); break;
                case char c: Str(sb, c.ToString()); break;
                case IDictionary d:
                    sb.Append('{');
                    bool first = true;
                    foreach (DictionaryEntry e in d)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        Str(sb, e.Key.ToString()); sb.Append(':'); Write(sb, e.Value);
                    }
                    sb.Append('}'); break;
                case IEnumerable list:
                    sb.Append('[');
                    bool f = true;
                    foreach (var e in list) { if (!f) sb.Append(','); f = false; Write(sb, e); }
                    sb.Append(']'); break;
                case Enum en: Str(sb, en.ToString()); break;
                case IConvertible n when n.GetTypeCode() >= TypeCode.SByte && n.GetTypeCode() <= TypeCode.Decimal:
                    sb.Append(Convert.ToString(n, CultureInfo.InvariantCulture)); break;
                default: Str(sb, v.ToString()); break;
            }
        }

        static void Str(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
                        break;
                }
            sb.Append('"');
        }
    }
}
