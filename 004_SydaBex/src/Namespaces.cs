// Namespaces that files import but that hold no types of their own yet. One empty internal
// class in each lets those using directives resolve.
namespace SydaBex.AP { internal static class NamespaceAnchor { } }
namespace SydaBex.Common { internal static class NamespaceAnchor { } }
namespace SydaBex.Controllers { internal static class NamespaceAnchor { } }
namespace SydaBex.EF.MELRATRA { internal static class NamespaceAnchor { } }
namespace SydaBex.GS1 { internal static class NamespaceAnchor { } }
namespace SydaBex.Models.DXO { internal static class NamespaceAnchor { } }
namespace SydaBex.Models.Dtos { internal static class NamespaceAnchor { } }
namespace SydaBex.Models.Exceptions { internal static class NamespaceAnchor { } }
namespace SydaBex.Models.Extensions { internal static class NamespaceAnchor { } }
namespace SydaBex.Models.ItemsGroupDto { internal static class NamespaceAnchor { } }
namespace SydaBex.Models.MadApiModels { internal static class NamespaceAnchor { } }
namespace SydaBex.Properties { internal static class NamespaceAnchor { } }
namespace SydaBex.Queries.Maps.InterfaceExport { internal static class NamespaceAnchor { } }
namespace SydaBex.Services.M2M { internal static class NamespaceAnchor { } }
namespace SydaBex.Util { internal static class NamespaceAnchor { } }
namespace SydaBex.Utils { internal static class NamespaceAnchor { } }
namespace SydaBex.Warehouses { internal static class NamespaceAnchor { } }
namespace StorEvoShop.Constants { internal static class NamespaceAnchor { } }
