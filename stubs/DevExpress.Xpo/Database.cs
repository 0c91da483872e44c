// Stand-in for Microsoft SQL Server behind DevExpress XPO: one in-memory database per Initial Catalog and
// AttachDbFilename of the connection string, read from that JSON file when first opened and written back at each commit.
using System.Collections.Concurrent;
using System.Data.Common;
using System.Text.Json;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    internal sealed class Table
    {
        public ClassInfo Info;
        public readonly Dictionary<object, Dictionary<string, object>> Rows = new();
        public long LastKey;
    }

    internal sealed class Database
    {
        static readonly ConcurrentDictionary<string, Database> databases = new(StringComparer.OrdinalIgnoreCase);
        internal static readonly JsonSerializerOptions Json = new() { IncludeFields = true, WriteIndented = true };

        static Database() => Handlers.Register();

        readonly string file;
        readonly Dictionary<string, List<JsonElement>> raw = new();
        readonly Dictionary<string, Table> tables = new();
        /// <summary>The time of the last write to each table, as the database's TableUpdates table keeps it.</summary>
        internal readonly Dictionary<string, DateTime> TableUpdates = new(StringComparer.OrdinalIgnoreCase);
        internal List<(Table table, object key, Dictionary<string, object> row)> undo;

        Database(string file)
        {
            this.file = file;
            if (file != null && File.Exists(file))
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(file));
                foreach (var t in doc.RootElement.EnumerateObject())
                    raw[t.Name] = t.Value.EnumerateArray().Select(e => e.Clone()).ToList();
                if (raw.Remove("TableUpdates", out var updates))
                    foreach (var u in updates) TableUpdates[u.GetProperty("TableName").GetString()] = u.GetProperty("LastUpdateTime").GetDateTime();
            }
        }

        /// <summary>The connection string less XpoProvider, as a SQL Server connection takes it.</summary>
        internal static string ForSqlServer(string connectionString)
        {
            var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
            b.Remove("XpoProvider");
            return b.ConnectionString;
        }

        internal static Database Open(string connectionString)
        {
            // As the SQL Server provider, which opens its connection when the data layer is made: no string, no database.
            if (string.IsNullOrEmpty(connectionString))
                throw new InvalidOperationException($"Unable to open database. Connection string: '{connectionString}'; Error: 'The ConnectionString property has not been initialized.'");
            var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string Get(params string[] names) => names.Where(b.ContainsKey).Select(n => b[n]?.ToString()).FirstOrDefault();
            string catalog = Get("Initial Catalog", "Database") ?? "";
            string file = Get("AttachDbFilename");
            if (!string.IsNullOrEmpty(file)) file = Path.GetFullPath(file);
            return databases.GetOrAdd(catalog + "|" + file, _ => new Database(string.IsNullOrEmpty(file) ? null : file));
        }

        internal Table Table(Type type)
        {
            var info = ClassInfo.Get(type);
            lock (this)
            {
                if (tables.TryGetValue(info.TableName, out var table)) return table;
                table = new Table { Info = info };
                if (info.Key == null) throw new InvalidOperationException($"{type.Name} has no key and is not stored");
                if (raw.Remove(info.TableName, out var rows))
                    foreach (var element in rows)
                    {
                        var row = new Dictionary<string, object>();
                        foreach (var m in info.Members)
                            if (element.TryGetProperty(m.Column, out var v)) row[m.Column] = v.ValueKind == JsonValueKind.Null ? null : v.Deserialize(ColumnType(m), Json);
                        var key = row.GetValueOrDefault(info.Key.Column);
                        table.Rows[key] = row;
                        if (key is int or long or short) table.LastKey = Math.Max(table.LastKey, Convert.ToInt64(key));
                    }
                tables[info.TableName] = table;
                return table;
            }
        }

        /// <summary>A table by name, for the handlers of statements and procedures.</summary>
        internal Table Table(string name) => Table(ClassInfo.FindByTable(name) ?? throw new InvalidOperationException($"No persistent class for table {name}"));

        internal static Type ColumnType(MemberInfoX m) => m.IsReference ? (ClassInfo.Get(m.Type).Key is { } key ? ColumnType(key) : typeof(object)) : m.Type;

        internal void Write(Table table, object key, Dictionary<string, object> row)
        {
            var old = table.Rows.GetValueOrDefault(key);
            undo?.Add((table, key, old));
            if (row == null) table.Rows.Remove(key); else table.Rows[key] = row;
            TableUpdates[table.Info.TableName] = DateTime.Now;
            foreach (var trigger in Triggers.Where(t => t.table == table.Info.TableName)) trigger.run(this, old, row);
        }

        /// <summary>Adds a row, numbering an auto-generated int key.</summary>
        internal void Insert(Table table, Dictionary<string, object> row)
        {
            var key = table.Info.Key;
            if (table.Info.AutoKey && key.Type == typeof(int)) row[key.Column] = (int)++table.LastKey;
            else if (table.Info.AutoKey && key.Type == typeof(Guid)) row[key.Column] = Guid.NewGuid();
            Write(table, row[key.Column], row);
        }

        /// <summary>A statement outside an explicit transaction takes effect at once.</summary>
        internal void AutoCommit()
        {
            if (undo == null) Save();
        }

        internal void Rollback()
        {
            lock (this)
            {
                for (int i = undo.Count - 1; i >= 0; i--)
                {
                    var (table, key, row) = undo[i];
                    if (row == null) table.Rows.Remove(key); else table.Rows[key] = row;
                }
                undo = null;
                Save();
            }
        }

        internal void Save()
        {
            if (file == null) return;
            lock (this)
            {
                var all = new SortedDictionary<string, object>(StringComparer.Ordinal);
                foreach (var r in raw) all[r.Key] = r.Value;
                foreach (var t in tables) all[t.Key] = t.Value.Rows.Values;
                all["TableUpdates"] = TableUpdates.Select(u => new { TableName = u.Key, LastUpdateTime = u.Value });
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file + ".tmp", JsonSerializer.Serialize(all, Json));
                File.Move(file + ".tmp", file, true);
            }
        }

        /// <summary>Computed columns: each value is worked out from the rest of the row at every insert or update.</summary>
        internal static readonly List<(string table, string column, Func<Dictionary<string, object>, object> value)> Computed = new();

        /// <summary>Triggers: each runs after every write of a row of its table, with the row before (null on insert) and after (null on delete).</summary>
        internal static readonly List<(string table, Action<Database, Dictionary<string, object>, Dictionary<string, object>> run)> Triggers = new();

        /// <summary>Stored procedures, by name: each answers from the stored rows.</summary>
        internal static readonly Dictionary<string, Func<Session, Database, OperandValue[], SelectedData>> Procedures = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>SQL statements, by a pattern of their text: each answers from the stored rows.</summary>
        internal static readonly List<(System.Text.RegularExpressions.Regex pattern, Func<Session, Database, System.Text.RegularExpressions.Match, object[], SelectedData> run)> Statements = new();

        internal SelectedData RunProcedure(Session session, string name, OperandValue[] parameters)
        {
            if (!Procedures.TryGetValue(name, out var handler)) throw new NotSupportedException($"Stored procedure {name} is not served by the database stand-in");
            lock (this) return handler(session, this, parameters);
        }

        internal SelectedData RunStatement(Session session, string sql, object[] parameters)
        {
            string text = System.Text.RegularExpressions.Regex.Replace(sql, @"\s+", " ").Trim();
            foreach (var (pattern, run) in Statements)
            {
                var m = pattern.Match(text);
                if (m.Success) lock (this) return run(session, this, m, parameters);
            }
            throw new NotSupportedException($"SQL statement not served by the database stand-in: {text}");
        }
    }
}
