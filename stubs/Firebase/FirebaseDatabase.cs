// Small replacement for the Firebase Realtime Database (the server can't be had here): one JSON
// tree kept in database.json in the host's data folder, made from the shipped seed
// (database-seed.json) when it does not exist yet. Whole numbers read back as long, as Firebase
// gives them. Reads run off the main thread, as with Firebase; a write is applied and saved before
// UpdateChildrenAsync returns, as Firebase applies it to its local copy at once. One lock guards both.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        static FirebaseDatabase instance;
        static readonly object gate = new object();
        readonly string file;
        readonly Dictionary<string, object> root;

        FirebaseDatabase()
        {
            file = Path.Combine(Host.dataFolder, "database.json");
            if (!File.Exists(file))
                File.Copy(Host.databaseSeed, file);
            using var document = JsonDocument.Parse(File.ReadAllText(file));
            root = (Dictionary<string, object>)fromJson(document.RootElement) ?? new Dictionary<string, object>();
        }

        public static FirebaseDatabase DefaultInstance
        {
            get
            {
                lock (gate)
                    return instance ??= new FirebaseDatabase();
            }
        }

        internal static void reset()
        {
            lock (gate)
                instance = null;
        }

        public DatabaseReference RootReference => new DatabaseReference(this, new string[0]);

        public DatabaseReference GetReference(string path) => RootReference.Child(path);

        static object fromJson(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var children = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject())
                        if (fromJson(property.Value) is object value)
                            children[property.Name] = value;
                    return children.Count > 0 ? children : null;
                case JsonValueKind.Number:
                    return element.TryGetInt64(out long whole) ? (object)whole : element.GetDouble();
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                // A JSON array in the file falls here and is dropped, whereas Firebase keeps an
                // imported array's elements as children keyed 0, 1, 2 and so on.
                default:
                    return null;
            }
        }

        // A value as the tree keeps it: dictionaries copied, whole numbers as long.
        static object normalize(object value)
        {
            switch (value)
            {
                case null:
                case string _:
                case bool _:
                    return value;
                case IDictionary dictionary:
                    var children = new Dictionary<string, object>();
                    foreach (DictionaryEntry entry in dictionary)
                        if (normalize(entry.Value) is object child)
                            children[entry.Key.ToString()] = child;
                    return children.Count > 0 ? children : null;
                default:
                    double number = Convert.ToDouble(value);
                    return number == Math.Floor(number) && Math.Abs(number) < 9e18 ? (object)(long)number : number;
            }
        }

        internal DataSnapshot read(Query query)
        {
            lock (gate)
            {
                object node = root;
                foreach (var key in query.path)
                    node = node is Dictionary<string, object> children && children.TryGetValue(key, out var child) ? child : null;
                string key0 = query.path.Length > 0 ? query.path[^1] : null;
                if (!(node is Dictionary<string, object> dictionary))
                    return new DataSnapshot(key0, node, new DataSnapshot[0]);
                // Keys sort in plain ordinal string order here, so "10" comes before "9"; Firebase
                // puts keys that read as 32-bit integers first, in numeric order, then the rest as
                // strings.
                IEnumerable<KeyValuePair<string, object>> entries = dictionary.OrderBy(e => e.Key, StringComparer.Ordinal);
                if (query.orderKey != null)
                    entries = entries.OrderBy(e => orderValue(e.Value, query.orderKey) == null ? 0 : 1)
                        .ThenBy(e => orderValue(e.Value, query.orderKey) is object v && !(v is string) ? Convert.ToDouble(v) : 0)
                        .ThenBy(e => orderValue(e.Value, query.orderKey) as string, StringComparer.Ordinal);
                var list = entries.ToList();
                if (query.limitLast > 0)
                    list = list.Skip(Math.Max(0, list.Count - query.limitLast)).ToList();
                var value = list.Count == 0 ? null
                    : (Dictionary<string, object>)normalize(list.ToDictionary(e => e.Key, e => e.Value));
                return new DataSnapshot(key0, value,
                    list.Select(e => new DataSnapshot(e.Key, normalize(e.Value), new DataSnapshot[0])).ToList());
            }
        }

        static object orderValue(object node, string key) =>
            node is Dictionary<string, object> children && children.TryGetValue(key, out var value) ? value : null;

        internal void update(string[] path, IDictionary<string, object> update)
        {
            lock (gate)
            {
                var node = root;
                foreach (var key in path)
                {
                    if (!(node.TryGetValue(key, out var child) && child is Dictionary<string, object> children))
                        node[key] = children = new Dictionary<string, object>();
                    node = children;
                }
                // Each key is stored as one literal key even if it holds slashes, whereas
                // Firebase's UpdateChildrenAsync treats a slash-separated key as a path to a
                // deeper child.
                foreach (var entry in update)
                    if (normalize(entry.Value) is object value)
                        node[entry.Key] = value;
                    else
                        node.Remove(entry.Key);
                File.WriteAllText(file + ".new", JsonSerializer.Serialize(root, new JsonSerializerOptions { WriteIndented = true }));
                File.Move(file + ".new", file, true);
            }
        }
    }

    public class Query
    {
        internal readonly FirebaseDatabase database;
        internal readonly string[] path;
        internal string orderKey;
        internal int limitLast;

        internal Query(FirebaseDatabase database, string[] path)
        {
            this.database = database;
            this.path = path;
        }

        public Query OrderByChild(string path) => new Query(database, this.path) { orderKey = path, limitLast = limitLast };

        public Query LimitToLast(int limit) => new Query(database, path) { orderKey = orderKey, limitLast = limit };

        public Task<DataSnapshot> GetValueAsync() => Task.Run(() => database.read(this));
    }

    public class DatabaseReference : Query
    {
        internal DatabaseReference(FirebaseDatabase database, string[] path) : base(database, path) { }

        /// <summary>
        /// No path characters are checked here; Firebase rejects segments holding ., #, $, [ or ].
        /// </summary>
        public DatabaseReference Child(string pathString) =>
            new DatabaseReference(database, path.Concat(pathString.Split('/', StringSplitOptions.RemoveEmptyEntries)).ToArray());

        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            database.update(path, update);
            return Task.CompletedTask;
        }
    }

    public class DataSnapshot
    {
        internal DataSnapshot(string key, object value, IEnumerable<DataSnapshot> children)
        {
            Key = key;
            Value = value;
            Children = children;
        }

        public string Key { get; }
        public object Value { get; }
        public IEnumerable<DataSnapshot> Children { get; }
    }
}
