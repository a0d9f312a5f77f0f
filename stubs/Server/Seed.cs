// Stand-in server data: reads seed.json and fills protocol objects from it by reflection over their private fields.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using SpringCat.NET.Wave;

namespace Server
{
    /// <summary>
    /// seed.json: "ServerInfo" is the ServerInfo JSON; any other key is a protocol class name whose object gives
    /// values for that class's private fields (the field name without its trailing "_"). A field not given inline
    /// takes the entry of its own class's seed; a nested info field with no value at all is filled from its
    /// class's seed. The strings "$host" and "$port" stand for the server's own address.
    /// </summary>
    public class Seed
    {
        JObject root;

        public Seed(string path, string host, int port)
        {
            root = JObject.Parse(File.ReadAllText(path));
            Resolve(root, host, port);
        }

        public JObject ServerInfo
        {
            get { return (JObject)root["ServerInfo"]; }
        }

        static void Resolve(JToken token, string host, int port)
        {
            if (token.Type == JTokenType.String)
            {
                string text = (string)token;
                if (text == "$port")
                    token.Replace(new JValue(port));
                else if (text.Contains("$"))
                    token.Replace(new JValue(text.Replace("$host", host).Replace("$port", port.ToString())));
                return;
            }
            foreach (JToken child in new System.Collections.Generic.List<JToken>(token.Children()))
                Resolve(child, host, port);
        }

        /// <summary>Sets every private field of target from inline, else from the seed of target's class.</summary>
        public void Fill(object target, JObject inline)
        {
            JObject typeSeed = root[target.GetType().Name] as JObject;
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                string key = field.Name.TrimEnd('_');
                JToken token = (inline == null ? null : inline[key]) ?? (typeSeed == null ? null : typeSeed[key]);
                if (token != null && token.Type != JTokenType.Null)
                    field.SetValue(target, Convert(field.FieldType, token));
                else if (typeof(IObjectBase).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                {
                    object value = Activator.CreateInstance(field.FieldType);
                    Fill(value, null);
                    field.SetValue(target, value);
                }
            }
        }

        object Convert(Type type, JToken token)
        {
            if (typeof(IObjectBase).IsAssignableFrom(type))
            {
                object value = Activator.CreateInstance(type);
                Fill(value, token as JObject);
                return value;
            }
            if (type == typeof(byte[]) && token.Type == JTokenType.String)
                return System.Convert.FromBase64String((string)token);
            if (type.IsArray)
            {
                JArray items = (JArray)token;
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                    array.SetValue(Convert(type.GetElementType(), items[i]), i);
                return array;
            }
            if (type.IsGenericType && typeof(IDictionary).IsAssignableFrom(type))
            {
                Type[] args = type.GetGenericArguments();
                IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
                foreach (JProperty entry in ((JObject)token).Properties())
                    dictionary[ConvertKey(args[0], entry.Name)] = Convert(args[1], entry.Value);
                return dictionary;
            }
            if (type.IsGenericType && typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JToken item in (JArray)token)
                    list.Add(Convert(type.GetGenericArguments()[0], item));
                return list;
            }
            if (type.IsEnum)
                return token.Type == JTokenType.String ? Enum.Parse(type, (string)token) : Enum.ToObject(type, (long)token);
            return token.ToObject(type);
        }

        static object ConvertKey(Type type, string key)
        {
            if (type == typeof(string))
                return key;
            if (type.IsEnum)
                return Enum.Parse(type, key);
            return System.Convert.ChangeType(key, type, CultureInfo.InvariantCulture);
        }

        public static object ConvertNumber(long value, Type type)
        {
            return type.IsEnum ? Enum.ToObject(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
