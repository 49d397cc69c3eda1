// Stand-in for the DDay.iCal library, holding only the members this program calls.
// Reading and writing iCalendar text (RFC 5545 section 3.1): content lines, folding, components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;

namespace DDay.iCal.Serialization
{
    public class iCalendarSerializer
    {
        private readonly global::DDay.iCal.iCalendar calendar;

        public iCalendarSerializer(global::DDay.iCal.iCalendar calendar)
        {
            this.calendar = calendar;
        }

        public void Serialize(string filePath)
        {
            File.WriteAllText(filePath, SerializeToString(), new UTF8Encoding(false));
        }

        public string SerializeToString()
        {
            return ContentWriter.Write(calendar);
        }
    }

    // One unfolded content line: NAME;PARAM=x;PARAM="y":value
    internal sealed class ContentLine
    {
        internal string Name;
        internal List<string> Params = new List<string>();
        internal string Value;

        // Null for a line that is not a content line.
        internal static ContentLine Parse(string line)
        {
            int i = 0;
            while (i < line.Length && IsNameChar(line[i]))
            {
                i++;
            }
            if (i == 0 || i >= line.Length || (line[i] != ':' && line[i] != ';'))
            {
                return null;
            }
            ContentLine result = new ContentLine { Name = line.Substring(0, i) };
            while (line[i] == ';')
            {
                int start = ++i;
                bool quoted = false;
                while (i < line.Length && (quoted || (line[i] != ';' && line[i] != ':')))
                {
                    if (line[i] == '"')
                    {
                        quoted = !quoted;
                    }
                    i++;
                }
                if (i >= line.Length)
                {
                    return null;
                }
                result.Params.Add(line.Substring(start, i - start));
            }
            result.Value = line.Substring(i + 1);
            return result;
        }

        private static bool IsNameChar(char c)
        {
            return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '_';
        }

        internal string Param(string name)
        {
            foreach (string p in Params)
            {
                int eq = p.IndexOf('=');
                if (eq > 0 && string.Equals(p.Substring(0, eq), name, StringComparison.OrdinalIgnoreCase))
                {
                    return p.Substring(eq + 1).Trim('"');
                }
            }
            return null;
        }

        // The parameters other than the given ones, as written: ";A=b;C=d".
        internal string ParamsExcept(params string[] names)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string p in Params)
            {
                int eq = p.IndexOf('=');
                string key = eq > 0 ? p.Substring(0, eq) : p;
                if (Array.FindIndex(names, n => string.Equals(n, key, StringComparison.OrdinalIgnoreCase)) < 0)
                {
                    sb.Append(';').Append(p);
                }
            }
            return sb.ToString();
        }

        // Physical lines joined where a line starts with a space or tab; empty lines dropped.
        internal static IEnumerable<string> Unfold(TextReader reader)
        {
            StringBuilder current = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length > 0 && (line[0] == ' ' || line[0] == '\t'))
                {
                    current?.Append(line, 1, line.Length - 1);
                    continue;
                }
                if (current != null)
                {
                    yield return current.ToString();
                }
                current = line.Length > 0 ? new StringBuilder(line.TrimStart('\uFEFF')) : null;
            }
            if (current != null)
            {
                yield return current.ToString();
            }
        }
    }

    internal sealed class ContentWriter
    {
        private readonly StringBuilder sb = new StringBuilder();

        internal static string Write(iCalObject component)
        {
            ContentWriter writer = new ContentWriter();
            component.Write(writer);
            return writer.sb.ToString();
        }

        internal void Text(string name, Text value)
        {
            if (value != null)
            {
                Line(name, value.Parameters, DataTypes.Text.Escape(value.Value));
            }
        }

        internal void Date(string name, iCalDateTime value)
        {
            if (value != null)
            {
                Line(name, value.ParamText(), value.Format());
            }
        }

        internal void Integer(string name, Integer value)
        {
            if (value != null)
            {
                Line(name, value.Parameters, value.ToString());
            }
        }

        // Writes NAME + parameters + ":" + value, folded at 75 octets, ending in CRLF.
        internal void Line(string name, string parameters, string value)
        {
            string line = name + parameters + ":" + value;
            int octets = 0;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                bool pair = char.IsHighSurrogate(c) && i + 1 < line.Length;
                int size = pair ? 4 : c < 0x80 ? 1 : c < 0x800 ? 2 : 3;
                if (octets + size > 75)
                {
                    sb.Append("\r\n ");
                    octets = 1;
                }
                sb.Append(c);
                if (pair)
                {
                    sb.Append(line[++i]);
                }
                octets += size;
            }
            sb.Append("\r\n");
        }
    }
}

namespace DDay.iCal.Serialization.iCalendar
{
    public static class iCalendarParser
    {
        // The first top-level component of the text (normally the VCALENDAR), or null if there is none.
        // Lines that are no content lines are skipped; a value that does not parse is kept as a plain property.
        internal static iCalObject ParseFirst(TextReader reader, global::DDay.iCal.iCalendar context)
        {
            Stack<iCalObject> stack = new Stack<iCalObject>();
            global::DDay.iCal.iCalendar calendar = context;
            foreach (string text in ContentLine.Unfold(reader))
            {
                ContentLine line = ContentLine.Parse(text);
                if (line == null)
                {
                    continue;
                }
                string name = line.Name.ToUpperInvariant();
                if (name == "BEGIN")
                {
                    iCalObject component = Create(line.Value.Trim().ToUpperInvariant());
                    if (stack.Count == 0 && component is global::DDay.iCal.iCalendar)
                    {
                        calendar = (global::DDay.iCal.iCalendar)component;
                    }
                    stack.Push(component);
                }
                else if (name == "END")
                {
                    string end = line.Value.Trim().ToUpperInvariant();
                    if (!Array.Exists(stack.ToArray(), c => c.Name == end))
                    {
                        continue;
                    }
                    while (true)
                    {
                        iCalObject done = stack.Pop();
                        if (stack.Count == 0)
                        {
                            return done;
                        }
                        stack.Peek().AddChild(done);
                        if (done.Name == end)
                        {
                            break;
                        }
                    }
                }
                else if (stack.Count > 0)
                {
                    stack.Peek().Read(line, calendar);
                }
            }
            iCalObject top = null;
            while (stack.Count > 0)
            {
                top = stack.Pop();
                if (stack.Count > 0)
                {
                    stack.Peek().AddChild(top);
                }
            }
            return top;
        }

        private static iCalObject Create(string name)
        {
            switch (name)
            {
                case "VCALENDAR":
                    return new global::DDay.iCal.iCalendar();
                case "VEVENT":
                    return new Event();
                case "VTODO":
                    return new Todo();
                case "VALARM":
                    return new Alarm();
                case "VTIMEZONE":
                    return new iCalTimeZone();
                default:
                    return new ComponentBase(name);
            }
        }
    }
}

namespace DDay.iCal.Serialization.iCalendar.Components
{
    public class ComponentBaseSerializer
    {
        private readonly ComponentBase component;

        public ComponentBaseSerializer(ComponentBase component)
        {
            this.component = component;
        }

        // The component alone: BEGIN:NAME ... END:NAME and CRLF.
        public string SerializeToString()
        {
            return ContentWriter.Write(component);
        }
    }

    public class UniqueComponentSerializer : ComponentBaseSerializer
    {
        public UniqueComponentSerializer(UniqueComponent component) : base(component)
        {
        }
    }
}
