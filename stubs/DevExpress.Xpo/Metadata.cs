// Stand-in for DevExpress XPO (not served by any registry): what the stand-in reads from the model's classes and attributes.
using System.Collections.Concurrent;
using System.Reflection;

namespace DevExpress.Xpo.Metadata
{
    public abstract class XPDictionary
    {
        public void GetDataStoreSchema(params Type[] types) { foreach (var t in types) ClassInfo.Get(t); }
        /// <summary>
        /// The assemblies are ignored here, so no class is registered. In XPO this call reads the
        /// persistent classes of the given assemblies.
        /// </summary>
        public void GetDataStoreSchema(params Assembly[] assemblies) { }
    }

    public class ReflectionDictionary : XPDictionary { }

    /// <summary>A stored column: a property with getter and setter, or a field marked [Persistent].</summary>
    internal sealed class MemberInfoX
    {
        public string Column;
        public MemberInfo Member;
        public Type Type;
        public bool IsReference => typeof(XPLiteObject).IsAssignableFrom(Type);
        public bool FetchOnly;
        public string Association;

        public object GetValue(object obj) => Member is PropertyInfo p ? p.GetValue(obj) : ((FieldInfo)Member).GetValue(obj);
        public void SetValue(object obj, object value)
        {
            if (Member is PropertyInfo p) p.SetValue(obj, value); else ((FieldInfo)Member).SetValue(obj, value);
        }
    }

    internal sealed class CollectionInfo
    {
        public PropertyInfo Property;
        public Type ElementType;
        public string Association;
        public bool Aggregated;
    }

    internal sealed class ClassInfo
    {
        static readonly ConcurrentDictionary<Type, ClassInfo> cache = new();
        public static ClassInfo Get(Type type) => cache.GetOrAdd(type, t => new ClassInfo(t));

        public readonly Type Type;
        public readonly string TableName;
        public readonly MemberInfoX Key;
        public readonly bool AutoKey;
        public readonly List<MemberInfoX> Members = new();
        public readonly List<CollectionInfo> Collections = new();

        ClassInfo(Type type)
        {
            Type = type;
            TableName = type.GetCustomAttribute<PersistentAttribute>()?.MapTo ?? type.Name;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = type; t != null && t != typeof(XPLiteObject); t = t.BaseType)
            {
                foreach (var p in t.GetProperties(flags | BindingFlags.DeclaredOnly))
                {
                    if (p.GetIndexParameters().Length > 0 || p.GetGetMethod(true) == null) continue;
                    if (p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(XPCollection<>))
                    {
                        Collections.Add(new CollectionInfo
                        {
                            Property = p,
                            ElementType = p.PropertyType.GetGenericArguments()[0],
                            Association = p.GetCustomAttribute<AssociationAttribute>()?.Name,
                            Aggregated = p.IsDefined(typeof(AggregatedAttribute)),
                        });
                        continue;
                    }
                    if (p.GetGetMethod() == null || p.GetSetMethod(true) == null || p.IsDefined(typeof(NonPersistentAttribute))) continue;
                    Add(p, p.PropertyType);
                }
                foreach (var f in t.GetFields(flags | BindingFlags.DeclaredOnly))
                    if (f.IsDefined(typeof(PersistentAttribute)) || f.IsDefined(typeof(KeyAttribute))) Add(f, f.FieldType);
            }
            var key = Members.FirstOrDefault(m => m.Member.IsDefined(typeof(KeyAttribute)));
            if (key != null)
            {
                Key = key;
                AutoKey = key.Member.GetCustomAttribute<KeyAttribute>().AutoGenerate;
            }
        }

        void Add(MemberInfo member, Type type)
        {
            if (Members.Any(m => m.Member.Name == member.Name)) return;
            Members.Add(new MemberInfoX
            {
                Column = member.GetCustomAttribute<PersistentAttribute>()?.MapTo ?? member.Name,
                Member = member,
                Type = type,
                FetchOnly = member.IsDefined(typeof(FetchOnlyAttribute)),
                Association = member.GetCustomAttribute<AssociationAttribute>()?.Name,
            });
        }

        /// <summary>The reference member of <paramref name="elementType"/> that is the other end of a collection's association.</summary>
        public static MemberInfoX OtherEnd(Type ownerType, CollectionInfo collection)
        {
            var element = Get(collection.ElementType);
            return element.Members.FirstOrDefault(m => m.IsReference && m.Association == collection.Association && m.Type.IsAssignableFrom(ownerType) && !string.IsNullOrEmpty(m.Association))
                ?? element.Members.FirstOrDefault(m => m.IsReference && m.Association != null && (collection.Association ?? "") == "" && m.Association == "" && m.Type.IsAssignableFrom(ownerType))
                ?? throw new InvalidOperationException($"Association '{collection.Association}' of {ownerType.Name}.{collection.Property.Name} has no end in {collection.ElementType.Name}");
        }

        /// <summary>The loaded collections of <paramref name="target"/> that pair with the reference member <paramref name="reference"/>.</summary>
        public IEnumerable<CollectionInfo> CollectionsFor(MemberInfoX reference, Type elementType) =>
            Collections.Where(c => c.ElementType.IsAssignableFrom(elementType) && (c.Association ?? "") == (reference.Association ?? ""));

        /// <summary>Persistent classes by table name, searched in the loaded assemblies (for statement handlers).</summary>
        public static Type FindByTable(string table)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var found = types.FirstOrDefault(t => typeof(XPLiteObject).IsAssignableFrom(t) && !t.IsAbstract && Get(t).TableName == table && Get(t).Key != null);
                if (found != null) return found;
            }
            return null;
        }
    }
}
