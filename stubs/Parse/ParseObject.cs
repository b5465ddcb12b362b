// Stand-in for Parse.ParseObject (Parse SDK): a server object with named fields, subclass properties mapped to columns by [ParseFieldName], saved to the stand-in server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using StandIn;

namespace Parse
{
    public class ParseObject
    {
        private static readonly Dictionary<string, Type> subclasses = new Dictionary<string, Type>();
        private static readonly Dictionary<Type, Dictionary<string, string>> fieldNames = new Dictionary<Type, Dictionary<string, string>>();

        internal Dictionary<string, object> fields = new Dictionary<string, object>();

        /// <summary>For subclasses: the class name comes from their [ParseClassName] (else the type's name).</summary>
        protected ParseObject()
        {
            // This stub takes the name from [ParseClassName] or the type's name whether or not the
            // subclass was registered; the Parse SDK throws an ArgumentException when an
            // unregistered subclass is constructed.
            ClassName = ClassNameOf(GetType());
        }

        public ParseObject(string className)
        {
            // This stub takes any class name as given; the Parse SDK throws when a plain
            // ParseObject is made for a class name that has a registered subclass, a case that
            // Create handles by building the subclass.
            ClassName = className;
        }

        public string ClassName { get; private set; }

        public string ObjectId { get; set; }

        public DateTime? CreatedAt { get; private set; }

        public DateTime? UpdatedAt { get; private set; }

        public object this[string key]
        {
            get
            {
                object value;
                if (!fields.TryGetValue(key, out value))
                    throw new KeyNotFoundException("Key '" + key + "' not found in the " + ClassName + " object.");
                return value;
            }
            set { fields[key] = value; }
        }

        public bool TryGetValue<T>(string key, out T result)
        {
            object value;
            if (fields.TryGetValue(key, out value))
            {
                result = (T)ParseServer.ConvertTo(value, typeof(T));
                return true;
            }
            result = default(T);
            return false;
        }

        /// <summary>Reads the column behind a subclass property (default when the column is empty).</summary>
        protected T GetProperty<T>([CallerMemberName] string propertyName = null)
        {
            return GetProperty<T>(default(T), propertyName);
        }

        protected T GetProperty<T>(T defaultValue, [CallerMemberName] string propertyName = null)
        {
            T result;
            return TryGetValue(FieldFor(propertyName), out result) ? result : defaultValue;
        }

        protected void SetProperty<T>(T value, [CallerMemberName] string propertyName = null)
        {
            this[FieldFor(propertyName)] = value;
        }

        public static void RegisterSubclass<T>() where T : ParseObject, new()
        {
            lock (subclasses)
                subclasses[ClassNameOf(typeof(T))] = typeof(T);
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }

        public static ParseObject Create(string className)
        {
            Type type;
            lock (subclasses)
                subclasses.TryGetValue(className, out type);
            return type == null ? new ParseObject(className) : (ParseObject)Activator.CreateInstance(type, true);
        }

        public override string ToString()
        {
            return ClassName + " " + ObjectId;
        }

        // ---- stand-in plumbing ----

        internal static string ClassNameOf(Type type)
        {
            var attribute = type.GetCustomAttribute<ParseClassNameAttribute>(false);
            return attribute != null ? attribute.ClassName : type.Name;
        }

        /// <summary>An object of the asked type (or, for plain ParseObject, of the registered subclass) holding a row.</summary>
        internal static ParseObject FromRow(ParseServer.Row row, Type type)
        {
            ParseObject obj = type == typeof(ParseObject) ? Create(row.ClassName) : (ParseObject)Activator.CreateInstance(type, true);
            obj.Load(row);
            return obj;
        }

        internal static ParseObject FromFields(ParseObject source, Type type)
        {
            var obj = (ParseObject)Activator.CreateInstance(type, true);
            obj.ClassName = source.ClassName;
            obj.ObjectId = source.ObjectId;
            obj.CreatedAt = source.CreatedAt;
            obj.UpdatedAt = source.UpdatedAt;
            obj.fields = new Dictionary<string, object>(source.fields);
            return obj;
        }

        internal void Load(ParseServer.Row row)
        {
            ClassName = row.ClassName;
            ObjectId = row.ObjectId;
            CreatedAt = row.CreatedAt;
            UpdatedAt = row.UpdatedAt;
            fields = new Dictionary<string, object>(row.Fields);
        }

        private string FieldFor(string propertyName)
        {
            Type type = GetType();
            Dictionary<string, string> map;
            lock (fieldNames)
            {
                if (!fieldNames.TryGetValue(type, out map))
                {
                    map = new Dictionary<string, string>();
                    foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        var attribute = property.GetCustomAttribute<ParseFieldNameAttribute>(true);
                        if (attribute != null)
                            map[property.Name] = attribute.FieldName;
                    }
                    fieldNames[type] = map;
                }
            }
            string field;
            return map.TryGetValue(propertyName, out field) ? field : propertyName;
        }
    }
}
