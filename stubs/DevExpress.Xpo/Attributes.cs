// Stand-in for DevExpress XPO (not served by any registry): the mapping attributes the model uses.
namespace DevExpress.Xpo
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class KeyAttribute : Attribute
    {
        public KeyAttribute() { }
        public KeyAttribute(bool autoGenerate) { AutoGenerate = autoGenerate; }
        public bool AutoGenerate { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class SizeAttribute : Attribute
    {
        public const int Unlimited = -1;
        public SizeAttribute(int size) { Size = size; }
        public int Size { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class AssociationAttribute : Attribute
    {
        public AssociationAttribute() { Name = ""; }
        public AssociationAttribute(string name) { Name = name ?? ""; }
        /// <summary>
        /// This stub drops the element type, whereas XPO's AssociationAttribute keeps it to resolve
        /// the collection's item type.
        /// </summary>
        public AssociationAttribute(string name, Type elementType) : this(name) { }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class AggregatedAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NonPersistentAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class PersistentAttribute : Attribute
    {
        public PersistentAttribute() { }
        public PersistentAttribute(string mapTo) { MapTo = mapTo; }
        public string MapTo { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PersistentAliasAttribute : Attribute
    {
        public PersistentAliasAttribute(string aliasExpression) { AliasExpression = aliasExpression; }
        public string AliasExpression { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class FetchOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DelayedAttribute : Attribute
    {
        public DelayedAttribute() { }
        /// <summary>
        /// This stub ignores updateModifiedOnly, unlike XPO, which exposes it as
        /// UpdateModifiedOnly.
        /// </summary>
        public DelayedAttribute(bool updateModifiedOnly) { }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class IndexedAttribute : Attribute
    {
        public IndexedAttribute() { }
        /// <summary>
        /// This stub ignores additionalFields, whereas XPO's IndexedAttribute keeps it as
        /// AdditionalFields to build a multi-column index.
        /// </summary>
        public IndexedAttribute(string additionalFields) { }
        public string Name { get; set; }
        public bool Unique { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class IndicesAttribute : Attribute
    {
        public IndicesAttribute(params string[] indices) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class MemberDesignTimeVisibilityAttribute : Attribute
    {
        public MemberDesignTimeVisibilityAttribute(bool isVisible) { }
    }
}
