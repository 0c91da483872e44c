// Stand-in for DevExpress XPO and DevExpress.Data: namespaces that the code only imports.
namespace DevExpress.Xpo.DB.Helpers { internal static class NamespaceAnchor { } }
namespace DevExpress.Xpo.Metadata.Helpers { internal static class NamespaceAnchor { } }
namespace DevExpress.Xpo.Logger { internal static class NamespaceAnchor { } }
namespace DevExpress.Xpo.Logger.Transport { internal static class NamespaceAnchor { } }
namespace DevExpress.Xpo.Exceptions { internal static class NamespaceAnchor { } }
namespace DevExpress.Data { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Parameters { internal static class NamespaceAnchor { } }
namespace DevExpress.DataProcessing { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Linq { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Linq.Helpers { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.IO { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Helpers { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Extensions { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Browsing { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Async.Helpers { internal static class NamespaceAnchor { } }
