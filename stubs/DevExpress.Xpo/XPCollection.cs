// Stand-in for DevExpress XPO (not served by any registry): a collection of persistent objects, either all the
// stored objects of a class that fit a criteria, or one end of an association.
using System.Collections;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// The list is built at the first read of Items: the session's stored objects of the class that
    /// fit the criteria, or, for an association, stored and new objects whose other end is the
    /// owner, with stored ones skipped while the owner is new. AddInternal and RemoveInternal
    /// change only a list already built; Reset drops it so the next read rebuilds it.
    /// </summary>
    internal interface IAssociationCollection
    {
        void AddInternal(object item);
        void RemoveInternal(object item);
        void Reset();
    }

    public class XPCollection<T> : IList<T>, ICollection, IAssociationCollection
    {
        readonly Session session;
        readonly CriteriaOperator criteria;
        readonly XPLiteObject owner;
        readonly MemberInfoX otherEnd;
        List<T> items;

        public XPCollection() : this(XpoDefault.Session) { }
        public XPCollection(Session session) { this.session = session; }
        public XPCollection(Session session, CriteriaOperator criteria) : this(session) { this.criteria = criteria; }

        internal XPCollection(Session session, XPLiteObject owner, MemberInfoX otherEnd) : this(session)
        {
            this.owner = owner;
            this.otherEnd = otherEnd;
        }

        List<T> Items
        {
            get
            {
                if (items != null) return items;
                if (owner == null)
                    return items = session.Stored(typeof(T)).Where(o => criteria == null || criteria.Fit(o)).Cast<T>().ToList();
                var found = owner.isNew ? Enumerable.Empty<XPLiteObject>() : session.Stored(typeof(T));
                return items = found.Concat(session.NewObjects(typeof(T)))
                    .Where(o => ReferenceEquals(otherEnd.GetValue(o), owner)).Distinct().Cast<T>().ToList();
            }
        }

        public T this[int index] { get => Items[index]; set => throw new NotSupportedException(); }
        public int Count => Items.Count;
        public bool IsReadOnly => false;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;

        public void Add(T item)
        {
            if (owner != null) otherEnd.SetValue(item, owner);
            if (!Items.Contains(item)) Items.Add(item);
        }

        public void AddRange(IEnumerable<T> objects)
        {
            foreach (var o in objects.ToList()) Add(o);
        }

        public bool Remove(T item)
        {
            if (owner != null && ReferenceEquals(otherEnd.GetValue(item), owner)) otherEnd.SetValue(item, null);
            return Items.Remove(item);
        }

        public void Clear()
        {
            foreach (var item in Items.ToList()) Remove(item);
        }

        public bool Contains(T item) => Items.Contains(item);
        public int IndexOf(T item) => Items.IndexOf(item);
        public void Insert(int index, T item) => Add(item);
        public void RemoveAt(int index) => Remove(Items[index]);
        public void CopyTo(T[] array, int arrayIndex) => Items.CopyTo(array, arrayIndex);
        void ICollection.CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
        public IEnumerator<T> GetEnumerator() => Items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void IAssociationCollection.AddInternal(object item)
        {
            if (items != null && !items.Contains((T)item)) items.Add((T)item);
        }

        void IAssociationCollection.RemoveInternal(object item) => items?.Remove((T)item);

        void IAssociationCollection.Reset() => items = null;
    }
}
