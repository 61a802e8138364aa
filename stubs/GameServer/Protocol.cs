// Stands in for the game's server side of the protocol: finds the client's request class for a
// message ID among the project's own PKit messages and reads it; fills the empty members of a reply
// so the PKit writer, which refuses nulls, can send it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using PKit;

namespace GameServer
{
    public sealed class MessageTable
    {
        private readonly Dictionary<ushort, Type> _requests = new Dictionary<ushort, Type>();

        /// <summary>
        /// Every Message subclass of the Game assembly by its __MSGID__. Classes in different
        /// namespaces can share an ID; the one sent by the client (a namespace part starting "C2",
        /// e.g. TELNERIO.Proto.C2WS_Login) is taken, else one not named as sent to it ("...2C...").
        /// </summary>
        public MessageTable()
        {
            Type[] types;
            try {
                types = typeof(TELNERIO.Proto.C2FEP_Login.RequestPing).Assembly.GetTypes();
            } catch (ReflectionTypeLoadException e) {
                types = e.Types.Where(t => t != null).ToArray();
            }
            var candidates = types
                .Where(t => !t.IsAbstract && t.IsSubclassOf(typeof(Message)) && t.GetField("__MSGID__") != null)
                .OrderBy(t => Rank(t)).ThenBy(t => t.FullName, StringComparer.Ordinal);
            foreach (Type t in candidates) {
                ushort id = Convert.ToUInt16(t.GetField("__MSGID__").GetValue(null));
                if (!_requests.ContainsKey(id)) {
                    _requests.Add(id, t);
                }
            }
        }

        /// <summary>
        /// 0: sent by the client; 1: direction not named; 2: sent to the client.
        /// </summary>
        private static int Rank(Type t)
        {
            string[] parts = (t.Namespace ?? "").Split('.');
            if (parts.Any(p => p.StartsWith("C2", StringComparison.Ordinal))) {
                return 0;
            }
            return parts.Any(p => p.Contains("2C")) ? 2 : 1;
        }

        /// <summary>
        /// Null when no request class has this ID; a body that doesn't match the class throws.
        /// </summary>
        public Message Read(MemoryStream frame, out ushort id)
        {
            var reader = new BinaryStreamReader(frame);
            id = (ushort)reader.InspectMessageID();
            Type type;
            if (!_requests.TryGetValue(id, out type)) {
                return null;
            }
            var msg = (Message)Activator.CreateInstance(type);
            reader.ReadMessage(msg);
            return msg;
        }
    }

    public static class Wire
    {
        /// <summary>
        /// Null strings become "", null blobs and lists empty, null structs new ones, through
        /// every struct reached, following the metaData the writer follows.
        /// </summary>
        public static void Fill(ObjectK obj)
        {
            object[] meta = obj.metaData();
            Type type = obj.GetType();
            int i = 0;
            while (i < meta.Length) {
                bool isArray = false;
                byte dType = (byte)meta[i];
                if (dType == (byte)DataType.ARRAY) {
                    isArray = true;
                    dType = (byte)meta[++i];
                }
                FieldInfo field = type.GetField((string)meta[i + 1]);
                Type structType = null;
                if (dType == (byte)DataType.STRUCT) {
                    structType = (Type)meta[i + 2];
                    i += 3;
                } else {
                    i += 2;
                }

                object value = field.GetValue(obj);
                if (isArray) {
                    if (value == null) {
                        value = Activator.CreateInstance(field.FieldType);
                        field.SetValue(obj, value);
                    }
                    if (structType != null) {
                        foreach (ObjectK item in (IList)value) {
                            Fill(item);
                        }
                    }
                } else if (structType != null) {
                    if (value == null) {
                        value = Activator.CreateInstance(structType);
                        field.SetValue(obj, value);
                    }
                    Fill((ObjectK)value);
                } else if (value == null && dType == (byte)DataType.STRING) {
                    field.SetValue(obj, "");
                } else if (value == null && dType == (byte)DataType.BLOB) {
                    field.SetValue(obj, new byte[0]);
                }
            }
        }

        /// <summary>
        /// "Name field=value ...": the message's plain fields, for the log; lists by count.
        /// </summary>
        public static string Describe(Message msg)
        {
            var text = new StringBuilder(msg.GetType().Name);
            foreach (FieldInfo field in msg.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                object value = field.GetValue(msg);
                if (value is IList list) {
                    text.Append(' ').Append(field.Name).Append("=[").Append(list.Count).Append(']');
                } else if (value == null || value is string || value.GetType().IsPrimitive) {
                    text.Append(' ').Append(field.Name).Append('=').Append(value);
                }
            }
            return text.ToString();
        }
    }
}
