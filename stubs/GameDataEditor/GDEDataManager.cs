// Stand-in for Game Data Editor's runtime (GDEDataManager, its data dictionary and TryGetCustom):
// reads Resources/<name>.json ({ schema: { key: { field: value } } }) and hands out one data object per key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        public static GDEDataDictionary DataDictionary;
        static JsonElement root;

        // A fresh world gets the data as the file has it.
        static GDEDataManager()
        {
            UnityEngine.EngineLoop.OnReset += () => { if (DataDictionary != null) DataDictionary = new GDEDataDictionary(root); };
        }

        public static bool Init(string dataFileName)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", dataFileName + ".json");
            root = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
            DataDictionary = new GDEDataDictionary(root);
            return true;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            return DataDictionary.schemas.TryGetValue(schema, out keys);
        }
    }

    public class GDEDataDictionary
    {
        internal Dictionary<string, List<string>> schemas = new Dictionary<string, List<string>>();
        Dictionary<string, JsonElement> entries = new Dictionary<string, JsonElement>();
        // Objects handed out so far: a value set on one is seen by the next lookup of its key.
        Dictionary<string, object> made = new Dictionary<string, object>();

        public GDEDataDictionary(JsonElement root)
        {
            foreach (JsonProperty schema in root.EnumerateObject())
            {
                List<string> keys = new List<string>();
                foreach (JsonProperty entry in schema.Value.EnumerateObject())
                {
                    keys.Add(entry.Name);
                    entries[entry.Name] = entry.Value;
                }
                schemas[schema.Name] = keys;
            }
        }

        public bool TryGetCustom<T>(string key, out T data) where T : class
        {
            data = Get(key, typeof(T)) as T;
            return data != null;
        }

        object Get(string key, Type type)
        {
            object obj = null;
            if (key == null || made.TryGetValue(key, out obj))
                return obj;
            JsonElement entry;
            if (!entries.TryGetValue(key, out entry))
                return null;
            obj = Activator.CreateInstance(type);
            made[key] = obj;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                JsonElement v;
                if (f.Name == "Key")
                    f.SetValue(obj, key);
                else if (entry.TryGetProperty(f.Name, out v))
                    f.SetValue(obj, Read(v, f.FieldType));
            }
            return obj;
        }

        // Numbers, bools and strings as they are; a data class or a list of them by key.
        object Read(JsonElement v, Type type)
        {
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type == typeof(int)) return v.GetInt32();
            if (type == typeof(float)) return v.GetSingle();
            if (type.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in v.EnumerateArray())
                    list.Add(Read(e, type.GetGenericArguments()[0]));
                return list;
            }
            return Get(v.GetString(), type);
        }
    }
}
