// Stand-in for the game's Parse server (Parse SDK back end): an in-memory store of rows per class, seeded from Parse/data/<Class>.json next to the build, and the cloud functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Parse;

namespace StandIn
{
    public static class ParseServer
    {
        /// <summary>One stored object: its class, id, dates and columns.</summary>
        public class Row
        {
            public string ClassName;
            public string ObjectId;
            public DateTime CreatedAt;
            public DateTime UpdatedAt;
            public Dictionary<string, object> Fields = new Dictionary<string, object>();
        }

        /// <summary>A reference to another stored object, as the data files write it.</summary>
        public class Pointer
        {
            public string ClassName;
            public string ObjectId;
        }

        /// <summary>The class no stand-in ever holds rows of: unlock codes are a purchase check.</summary>
        public const string VipCodeClass = "VIPCode";

        /// <summary>Cloud functions by name. Each gets the call's parameters and returns the reply; throwing a ParseException refuses the call.</summary>
        public static readonly Dictionary<string, Func<IDictionary<string, object>, object>> Functions =
            new Dictionary<string, Func<IDictionary<string, object>, object>>();

        /// <summary>The server's clock (local time, as the game's DateTime.Now). Tests may replace it.</summary>
        public static Func<DateTime> Clock = () => DateTime.Now;

        /// <summary>Folder of the seed files.</summary>
        public static string DataFolder = Path.Combine(AppContext.BaseDirectory, "Parse", "data");

        private static readonly object gate = new object();
        private static Dictionary<string, List<Row>> classes;
        private static int savedCount;
        private static bool offline;

        static ParseServer()
        {
            GameCloudFunctions.Register(Functions);
        }

        /// <summary>True when the server is unreachable: set here or by the environment variable CALLARIX_OFFLINE=1.</summary>
        public static bool Offline
        {
            get { return offline || Environment.GetEnvironmentVariable("CALLARIX_OFFLINE") == "1"; }
            set { offline = value; }
        }

        /// <summary>Forgets every row; the seed files are read again on next use.</summary>
        public static void Reset()
        {
            lock (gate)
            {
                classes = null;
                savedCount = 0;
            }
        }

        /// <summary>Adds a row to a class (for tests and later seeding code). Returns it.</summary>
        public static Row Insert(string className, IDictionary<string, object> fields)
        {
            if (className == VipCodeClass)
                throw new InvalidOperationException("The stand-in server never holds VIP codes.");
            lock (gate)
            {
                var row = new Row { ClassName = className };
                foreach (var pair in fields)
                    row.Fields[pair.Key] = pair.Value;
                // Each new id is the class name, "_new" and one counter shared by all classes:
                // inserting into Foo, then into Bar, gives Foo_new1, then Bar_new2, and Reset
                // restarts the count. Parse Server instead assigns a random 10-character
                // alphanumeric objectId.
                row.ObjectId = NewObjectId(className);
                row.CreatedAt = row.UpdatedAt = DateTime.UtcNow;
                RowsOf(className).Add(row);
                return row;
            }
        }

        /// <summary>A copy of the rows of one class, in stored order.</summary>
        public static List<Row> Rows(string className)
        {
            lock (gate)
            {
                return RowsOf(className).ToList();
            }
        }

        internal static Row Find(string className, string objectId)
        {
            lock (gate)
            {
                return RowsOf(className).FirstOrDefault(r => r.ObjectId == objectId);
            }
        }

        internal static ParseException Unreachable()
        {
            return new ParseException(ParseException.ErrorCode.ConnectionFailed, "The Parse server cannot be reached (offline).");
        }

        private static string NewObjectId(string className)
        {
            savedCount++;
            return className + "_new" + savedCount.ToString(CultureInfo.InvariantCulture);
        }

        private static List<Row> RowsOf(string className)
        {
            if (classes == null)
                classes = LoadSeed();
            List<Row> rows;
            if (!classes.TryGetValue(className, out rows))
            {
                rows = new List<Row>();
                classes[className] = rows;
            }
            return rows;
        }

        private static Dictionary<string, List<Row>> LoadSeed()
        {
            var result = new Dictionary<string, List<Row>>();
            if (!Directory.Exists(DataFolder))
                return result;
            foreach (string file in Directory.GetFiles(DataFolder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
            {
                string className = Path.GetFileNameWithoutExtension(file);
                if (className == VipCodeClass)
                {
                    ServiceLog.Log("[Parse] " + file + " ignored: the stand-in holds no VIP codes.");
                    continue;
                }
                var rows = new List<Row>();
                JArray array;
                using (var reader = new JsonTextReader(new StreamReader(file)) { DateParseHandling = DateParseHandling.None })
                    array = JArray.Load(reader);
                int index = 0;
                foreach (JObject item in array.OfType<JObject>())
                {
                    index++;
                    var row = new Row { ClassName = className };
                    foreach (var property in item.Properties())
                    {
                        object value = FromJson(property.Value);
                        switch (property.Name)
                        {
                            case "objectId": row.ObjectId = (string)value; break;
                            case "createdAt": row.CreatedAt = ToDate(value); break;
                            case "updatedAt": row.UpdatedAt = ToDate(value); break;
                            default: row.Fields[property.Name] = value; break;
                        }
                    }
                    if (row.ObjectId == null)
                        row.ObjectId = className + "_" + index.ToString("D3", CultureInfo.InvariantCulture);
                    if (row.CreatedAt == default(DateTime))
                        row.CreatedAt = new DateTime(2017, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    if (row.UpdatedAt == default(DateTime))
                        row.UpdatedAt = row.CreatedAt;
                    rows.Add(row);
                }
                result[className] = rows;
            }
            return result;
        }

        private static object FromJson(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var obj = (JObject)token;
                    string type = (string)obj["__type"];
                    if (type == "Date")
                        return ToDate((string)obj["iso"]);
                    if (type == "File")
                        return new ParseFile((string)obj["name"], new Uri((string)obj["url"]));
                    if (type == "Pointer")
                        return new Pointer { ClassName = (string)obj["className"], ObjectId = (string)obj["objectId"] };
                    // Any other __type form in a seed file becomes a plain dictionary of its
                    // properties. A GeoPoint, for example, is not decoded into a ParseGeoPoint as
                    // the Parse SDK would decode it.
                    return obj.Properties().ToDictionary(p => p.Name, p => FromJson(p.Value));
                case JTokenType.Array:
                    return token.Select(FromJson).ToList();
                case JTokenType.Integer:
                    return (long)token;
                case JTokenType.Float:
                    return (double)token;
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return (string)token;
            }
        }

        // ---- value helpers shared by objects, queries and cloud functions ----

        internal static DateTime ToDate(object value)
        {
            if (value is DateTime)
                return (DateTime)value;
            return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>Converts a stored value to the type a caller asks for.</summary>
        internal static object ConvertTo(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            Type plain = Nullable.GetUnderlyingType(type) ?? type;
            if (plain == typeof(DateTime))
                return ToDate(value);
            if (typeof(ParseObject).IsAssignableFrom(plain))
            {
                var pointer = value as Pointer;
                if (pointer != null)
                {
                    Row row = Find(pointer.ClassName, pointer.ObjectId);
                    return row == null ? null : ParseObject.FromRow(row, plain);
                }
                var other = value as ParseObject;
                if (other != null)
                    return ParseObject.FromFields(other, plain);
            }
            if (plain == typeof(List<object>) && value is System.Collections.IEnumerable && !(value is string))
                return ((System.Collections.IEnumerable)value).Cast<object>().ToList();
            if (plain.IsEnum)
                return value is string ? Enum.Parse(plain, (string)value) : Enum.ToObject(plain, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(plain))
                return Convert.ChangeType(value, plain, CultureInfo.InvariantCulture);
            throw new InvalidCastException("Cannot turn a " + value.GetType().Name + " into a " + type.Name + ".");
        }

        /// <summary>A value in a form that compares across storage types (numbers as double, dates as UTC, objects by id).</summary>
        internal static object Comparable(object value, object other)
        {
            if (value == null)
                return null;
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal)
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (value is DateTime)
                return Universal((DateTime)value);
            if (value is string && other is DateTime)
            {
                DateTime parsed;
                if (DateTime.TryParse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out parsed))
                    return Universal(parsed);
            }
            if (value is ParseObject)
                return ((ParseObject)value).ObjectId;
            if (value is Pointer)
                return ((Pointer)value).ObjectId;
            return value;
        }

        internal static DateTime Universal(DateTime date)
        {
            return date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : DateTime.SpecifyKind(date, DateTimeKind.Utc);
        }

        /// <summary>Orders two stored values; null when they do not compare.</summary>
        internal static int? Compare(object a, object b)
        {
            object x = Comparable(a, b);
            object y = Comparable(b, a);
            if (x == null || y == null || x.GetType() != y.GetType())
                return null;
            if (x is string)
                return string.CompareOrdinal((string)x, (string)y);
            var comparable = x as IComparable;
            return comparable == null ? (int?)null : comparable.CompareTo(y);
        }

        internal static bool SameValue(object a, object b)
        {
            return Equals(Comparable(a, b), Comparable(b, a));
        }
    }
}
