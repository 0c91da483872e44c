// Stand-in for DevExpress XPO (not served by any registry): the base of the persistent classes.
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public class XPLiteObject : IComparable
    {
        internal bool isNew, isDeleted;
        internal object storedKey;
        internal Dictionary<string, object> snapshot;
        /// <summary>The full row as loaded: a column that the stored row lacks reads as the value the object was loaded with.</summary>
        internal Dictionary<string, object> loaded;
        internal readonly Dictionary<string, object> collections = new();
        readonly Dictionary<string, object> delayed = new();

        public XPLiteObject(Session session)
        {
            Session = session;
            if (session.materializing) return;
            session.RegisterNew(this);
            AfterConstruction();
        }

        public Session Session { get; }
        public bool IsLoading { get; internal set; }
        public bool IsSaving { get; internal set; }

        public virtual void AfterConstruction() { }

        internal ClassInfo ClassInfo => ClassInfo.Get(GetType());

        /// <summary>The key as stored: a referenced object's own key where the key is a reference.</summary>
        internal object KeyValue
        {
            get
            {
                var key = ClassInfo.Key?.GetValue(this);
                return key is XPLiteObject o ? o.KeyValue : key;
            }
        }

        /// <summary>A query ordered by a reference orders by the referenced object's key, as SQL orders by the key column.</summary>
        int IComparable.CompareTo(object other) => System.Collections.Comparer.Default.Compare(KeyValue, (other as XPLiteObject)?.KeyValue);

        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue)) return false;
            object oldValue = propertyValueHolder;
            propertyValueHolder = newValue;
            if (!IsLoading && (oldValue is XPLiteObject || newValue is XPLiteObject))
            {
                var member = ClassInfo.Members.FirstOrDefault(m => m.Member.Name == propertyName);
                if (member?.Association != null)
                {
                    (oldValue as XPLiteObject)?.Paired(member, GetType(), c => c.RemoveInternal(this));
                    (newValue as XPLiteObject)?.Paired(member, GetType(), c => c.AddInternal(this));
                }
            }
            return true;
        }

        /// <summary>Runs <paramref name="action"/> on the loaded collections of this object that pair with a reference member of another class.</summary>
        internal void Paired(MemberInfoX reference, Type elementType, Action<IAssociationCollection> action)
        {
            foreach (var c in ClassInfo.CollectionsFor(reference, elementType))
                if (collections.TryGetValue(c.Property.Name, out var collection)) action((IAssociationCollection)collection);
        }

        protected XPCollection<T> GetCollection<T>(string propertyName)
        {
            if (!collections.TryGetValue(propertyName, out var collection))
            {
                var info = ClassInfo.Collections.First(c => c.Property.Name == propertyName);
                collections[propertyName] = collection = new XPCollection<T>(Session, this, ClassInfo.OtherEnd(GetType(), info));
            }
            return (XPCollection<T>)collection;
        }

        protected T GetDelayedPropertyValue<T>(string propertyName) => delayed.TryGetValue(propertyName, out var v) ? (T)v : default;

        protected bool SetDelayedPropertyValue<T>(string propertyName, T value)
        {
            delayed.TryGetValue(propertyName, out var old);
            delayed[propertyName] = value;
            return !Equals(old, value);
        }

        /// <summary>Loads a delayed property; the stand-in reads every column of a row when it loads the object.</summary>
        public void LoadLazyProperty(string propertyName) => GetType().GetProperty(propertyName)?.GetValue(this);

        public void Save() => Session.Save(this);

        public void Delete() => Session.Delete(this);
    }
}
