// Stand-in for DevExpress XPO (not served by any registry): sessions and units of work over the in-memory
// SQL Server stand-in, each with its own identity map; changes reach the database at commit.
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public class Session : IDisposable
    {
        readonly SimpleDataLayer layer;
        readonly Dictionary<(string, object), XPLiteObject> map = new();
        readonly List<XPLiteObject> created = new();
        internal bool materializing;
        IDbConnection connection;

        public Session() : this(XpoDefault.DataLayer ?? throw new InvalidOperationException("XpoDefault.DataLayer is not set")) { }

        public Session(IDataLayer layer) { this.layer = (SimpleDataLayer)layer; }

        public IDataLayer DataLayer => layer;
        internal Database Db => layer.Database;

        /// <summary>An unopened SQL Server connection on the connection string less XpoProvider.</summary>
        public IDbConnection Connection => connection ??= new SqlConnection(Database.ForSqlServer(layer.ConnectionString));

        internal void RegisterNew(XPLiteObject obj)
        {
            obj.isNew = true;
            created.Add(obj);
        }

        internal IEnumerable<XPLiteObject> NewObjects(Type type) => created.Where(o => type.IsInstanceOfType(o) && !o.isDeleted).ToList();

        /// <summary>The stored objects of a class, through this session's identity map.</summary>
        internal List<XPLiteObject> Stored(Type type)
        {
            lock (Db)
            {
                var table = Db.Table(type);
                return table.Rows.ToList().Select(r => Materialize(table, r.Key, r.Value)).Where(o => !o.isDeleted).ToList();
            }
        }

        XPLiteObject Materialize(Table table, object key, Dictionary<string, object> row)
        {
            if (map.TryGetValue((table.Info.TableName, key), out var obj))
            {
                // A row changed in the database since it was read is read again, unless the object has unsaved changes.
                if (!obj.isNew && !ReferenceEquals(obj.snapshot, row) && Same(Row(obj), obj.loaded)) Fill(obj, row);
                return obj;
            }
            materializing = true;
            try { obj = (XPLiteObject)Activator.CreateInstance(table.Info.Type, this); }
            finally { materializing = false; }
            map[(table.Info.TableName, key)] = obj;
            Fill(obj, row);
            return obj;
        }

        void Fill(XPLiteObject obj, Dictionary<string, object> row)
        {
            obj.IsLoading = true;
            try
            {
                foreach (var m in obj.ClassInfo.Members)
                {
                    var value = row.GetValueOrDefault(m.Column);
                    if (m.IsReference) value = GetObjectByKey(m.Type, value);
                    if (value != null || !m.Type.IsValueType || Nullable.GetUnderlyingType(m.Type) != null) m.SetValue(obj, value);
                }
            }
            finally { obj.IsLoading = false; }
            obj.snapshot = row;
            obj.loaded = Row(obj);
            obj.storedKey = obj.KeyValue;
        }

        internal object GetObjectByKey(Type type, object key)
        {
            if (key == null) return null;
            var info = ClassInfo.Get(type);
            var keyType = Database.ColumnType(info.Key);
            keyType = Nullable.GetUnderlyingType(keyType) ?? keyType;
            if (key is XPLiteObject o) key = o.KeyValue;
            else if (keyType == typeof(Guid) && key is string s) key = Guid.Parse(s);
            else if (key.GetType() != keyType && key is IConvertible) key = Convert.ChangeType(key, keyType);
            if (map.TryGetValue((info.TableName, key), out var found)) return found.isDeleted ? null : found;
            lock (Db)
            {
                var table = Db.Table(type);
                return table.Rows.TryGetValue(key, out var row) ? Materialize(table, key, row) : null;
            }
        }

        public T GetObjectByKey<T>(object id) => (T)GetObjectByKey(typeof(T), id);
        /// <summary>
        /// This and the other Async methods in this stub run synchronously and ignore the
        /// cancellation token. XPO's versions honor cancellation.
        /// </summary>
        public Task<T> GetObjectByKeyAsync<T>(object id, CancellationToken cancellationToken = default) => Task.FromResult(GetObjectByKey<T>(id));

        public object FindObject(Type type, CriteriaOperator criteria) => Stored(type).FirstOrDefault(o => criteria == null || criteria.Fit(o));
        public T FindObject<T>(CriteriaOperator criteria) => (T)FindObject(typeof(T), criteria);
        public Task<T> FindObjectAsync<T>(CriteriaOperator criteria, CancellationToken cancellationToken = default) => Task.FromResult(FindObject<T>(criteria));

        /// <summary>
        /// The argument is ignored here. A plain session commits all of its pending changes, and a
        /// UnitOfWork does nothing until commit. XPO's Session.Save writes the given object.
        /// </summary>
        public void Save(object obj)
        {
            if (this is not UnitOfWork) CommitTransaction();
        }

        public void Delete(object obj)
        {
            if (obj is ICollection list)
            {
                foreach (var o in list.Cast<object>().ToList()) Delete(o);
                return;
            }
            var x = obj as XPLiteObject ?? throw new ArgumentException($"{obj?.GetType().Name} is not a persistent object");
            if (x.isDeleted) return;
            x.isDeleted = true;
            foreach (var c in x.ClassInfo.Collections.Where(c => c.Aggregated))
                Delete((ICollection)c.Property.GetValue(x));
            foreach (var m in x.ClassInfo.Members.Where(m => m.IsReference && m.Association != null))
                (m.GetValue(x) as XPLiteObject)?.Paired(m, x.GetType(), c => c.RemoveInternal(x));
            if (this is not UnitOfWork) CommitTransaction();
        }

        public void Delete(ICollection objects) => Delete((object)objects);
        public Task DeleteAsync(object obj, CancellationToken cancellationToken = default) { Delete(obj); return Task.CompletedTask; }
        public Task DeleteAsync(ICollection objects, CancellationToken cancellationToken = default) { Delete(objects); return Task.CompletedTask; }

        /// <summary>Writes every new, changed and deleted object of this session to the database.</summary>
        public void CommitTransaction()
        {
            lock (Db)
            {
                foreach (var obj in created.Where(o => !o.isDeleted))
                {
                    var info = obj.ClassInfo;
                    var table = Db.Table(obj.GetType());
                    var key = info.Key.GetValue(obj);
                    if (info.AutoKey && key is int i && i == 0) info.Key.SetValue(obj, (int)++table.LastKey);
                    else if (info.AutoKey && key is Guid g && g == Guid.Empty) info.Key.SetValue(obj, Guid.NewGuid());
                    else if (key is int n) table.LastKey = Math.Max(table.LastKey, n);
                }
                foreach (var obj in created.Concat(map.Values).Distinct().ToList())
                {
                    var table = Db.Table(obj.GetType());
                    if (obj.isDeleted)
                    {
                        if (!obj.isNew) Db.Write(table, obj.storedKey, null);
                        map.Remove((table.Info.TableName, obj.storedKey));
                        continue;
                    }
                    var row = Row(obj);
                    var key = obj.KeyValue;
                    if (!obj.isNew && Equals(key, obj.storedKey) && Same(row, obj.loaded)) continue;
                    Stamp(obj, row);
                    if (!obj.isNew && !Equals(key, obj.storedKey))
                    {
                        Db.Write(table, obj.storedKey, null);
                        map.Remove((table.Info.TableName, obj.storedKey));
                    }
                    Db.Write(table, key, row);
                    map[(table.Info.TableName, key)] = obj;
                    obj.snapshot = obj.loaded = row;
                    obj.storedKey = key;
                    obj.isNew = false;
                }
                created.Clear();
                if (Db.undo == null) Db.Save();
            }
        }

        public Task CommitTransactionAsync(CancellationToken cancellationToken = default) { CommitTransaction(); return Task.CompletedTask; }

        /// <summary>
        /// The database stamps a row's ModifyTime (a contact's LastUpdateTime) with the time of each insert or update, unless the statement sets it.
        /// </summary>
        static void Stamp(XPLiteObject obj, Dictionary<string, object> row)
        {
            var column = obj.ClassInfo.TableName == "Contacts" ? "LastUpdateTime" : "ModifyTime";
            var member = obj.ClassInfo.Members.FirstOrDefault(m => m.Column == column && (m.Type == typeof(DateTime) || m.Type == typeof(DateTime?)) && !m.FetchOnly);
            if (member == null || row[column] is DateTime set && set != DateTime.MinValue && (obj.isNew || !Equals(set, obj.snapshot?.GetValueOrDefault(column)))) return;
            row[column] = DateTime.Now;
            obj.IsLoading = true;
            try { member.SetValue(obj, row[column]); }
            finally { obj.IsLoading = false; }
        }

        static Dictionary<string, object> Row(XPLiteObject obj)
        {
            var row = new Dictionary<string, object>();
            obj.IsSaving = true;
            try
            {
                foreach (var m in obj.ClassInfo.Members)
                {
                    if (m.FetchOnly) { row[m.Column] = obj.snapshot?.GetValueOrDefault(m.Column); continue; }
                    var value = m.GetValue(obj);
                    row[m.Column] = value is XPLiteObject o ? o.KeyValue : value;
                }
                foreach (var c in Database.Computed.Where(c => c.table == obj.ClassInfo.TableName)) row[c.column] = c.value(row);
            }
            finally { obj.IsSaving = false; }
            return row;
        }

        static bool Same(Dictionary<string, object> a, Dictionary<string, object> b) =>
            b != null && a.All(kv => b.TryGetValue(kv.Key, out var v) && (Equals(kv.Value, v) || kv.Value is byte[] x && v is byte[] y && x.SequenceEqual(y)));

        /// <summary>Reads an object's stored row again, dropping its unsaved changes.</summary>
        void Reload(XPLiteObject obj)
        {
            lock (Db)
            {
                var table = Db.Table(obj.GetType());
                if (table.Rows.TryGetValue(obj.storedKey, out var row)) Fill(obj, row);
                foreach (var c in obj.collections.Values) ((IAssociationCollection)c).Reset();
            }
        }

        public void ReloadChangedObjects()
        {
            foreach (var obj in map.Values.ToList()) Reload(obj);
        }

        public Task ReloadAsync(object obj, CancellationToken cancellationToken = default)
        {
            Reload(obj);
            return Task.CompletedTask;
        }

        public void Reload(object obj)
        {
            if (obj is IAssociationCollection c) c.Reset();
            else if (obj is XPLiteObject x && !x.isNew) Reload(x);
        }

        public object GetKeyValue(object obj) => ((XPLiteObject)obj).KeyValue;

        public void ExplicitBeginTransaction()
        {
            lock (Db) Db.undo ??= new();
        }

        public void ExplicitCommitTransaction()
        {
            CommitTransaction();
            lock (Db)
            {
                Db.undo = null;
                Db.Save();
            }
        }

        public void ExplicitRollbackTransaction()
        {
            created.Clear();
            map.Clear();
            if (Db.undo != null) Db.Rollback();
        }

        public Task ExplicitBeginTransactionAsync(CancellationToken cancellationToken = default) { ExplicitBeginTransaction(); return Task.CompletedTask; }
        public Task ExplicitCommitTransactionAsync(CancellationToken cancellationToken = default) { ExplicitCommitTransaction(); return Task.CompletedTask; }
        public Task ExplicitRollbackTransactionAsync(CancellationToken cancellationToken = default) { ExplicitRollbackTransaction(); return Task.CompletedTask; }

        public SelectedData ExecuteSproc(string sprocName, params OperandValue[] parameters) => Db.RunProcedure(this, sprocName, parameters);
        public SelectedData ExecuteSprocParametrized(string sprocName, params SprocParameter[] parameters) => Db.RunProcedure(this, sprocName, parameters);
        /// <summary>
        /// The parameter names are ignored here, and values are matched by position only. SQL
        /// Server binds query parameters by name.
        /// </summary>
        public SelectedData ExecuteQuery(string sql, string[] parameterNames, object[] parameterValues) => Db.RunStatement(this, sql, parameterValues);
        public SelectedData ExecuteQuery(string sql, QueryParameterCollection parameters, string[] parameterNames) => Db.RunStatement(this, sql, parameters.Select(p => p.Value).ToArray());
        public Task<SelectedData> ExecuteQueryAsync(string sql, CancellationToken cancellationToken = default) => Task.FromResult(Db.RunStatement(this, sql, Array.Empty<object>()));

        /// <summary>
        /// This stub always returns 0. XPO returns the number of rows the statement affected.
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            Db.RunStatement(this, sql, Array.Empty<object>());
            return 0;
        }

        /// <summary>Rows of a statement, mapped by position onto the public fields of <typeparamref name="T"/>.</summary>
        public ICollection<T> GetObjectsFromQuery<T>(string sql, params object[] parameters)
        {
            var fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
            var result = new List<T>();
            foreach (var row in Db.RunStatement(this, sql, parameters).ResultSet[0].Rows)
            {
                materializing = true;
                T obj;
                try { obj = (T)Activator.CreateInstance(typeof(T), this); }
                finally { materializing = false; }
                for (int i = 0; i < fields.Length && i < row.Values.Length; i++)
                {
                    var type = Nullable.GetUnderlyingType(fields[i].FieldType) ?? fields[i].FieldType;
                    var v = row.Values[i];
                    fields[i].SetValue(obj, v == null || type.IsInstanceOfType(v) ? v : Convert.ChangeType(v, type));
                }
                result.Add(obj);
            }
            return result;
        }

        public Task<ICollection<T>> GetObjectsFromQueryAsync<T>(string sql, params object[] parameters) => Task.FromResult(GetObjectsFromQuery<T>(sql, parameters));

        public void Dispose()
        {
            map.Clear();
            created.Clear();
        }
    }

    public class UnitOfWork : Session
    {
        public UnitOfWork() { }
        public UnitOfWork(IDataLayer layer) : base(layer) { }
        public void CommitChanges() => CommitTransaction();
        public Task CommitChangesAsync(CancellationToken cancellationToken = default) => CommitTransactionAsync(cancellationToken);
    }
}
