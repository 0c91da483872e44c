// Namespaces that other parts import without using a type from them.
namespace ZalleVel.IPOS { internal static class NamespaceAnchor { } }
namespace ZalleVel.IPOS.Interfaces { internal static class NamespaceAnchor { } }
namespace ZalleVel.Model { internal static class NamespaceAnchor { } }
namespace ZalleVel.HQC { internal static class NamespaceAnchor { } }
namespace ZalleVel.Enums { internal static class NamespaceAnchor { } }
namespace ZalleVel.SiteOne { internal static class NamespaceAnchor { } }
namespace ZalleVel.Basics { internal static class NamespaceAnchor { } }
namespace ZalleVel.Util.Xpo { internal static class NamespaceAnchor { } }
namespace ZalleVel.Common.Webservice { internal static class NamespaceAnchor { } }
namespace ZalleVel.Helpers { internal static class NamespaceAnchor { } }
namespace ZalleVel.Intermediate { internal static class NamespaceAnchor { } }
namespace ZalleVel.MELRATRA.Models { internal static class NamespaceAnchor { } }
namespace ZalleVel.MELRATRA.Audit { internal static class NamespaceAnchor { } }
namespace ZalleVel.MELRATRA.SQL { internal static class NamespaceAnchor { } }
