// Namespaces that connector files import but that hold no types of their own yet. One empty
// internal class in each lets those using directives resolve.
namespace CyreFen.Classes { internal static class NamespaceAnchor { } }
namespace CyreFen.Connector_File_Services { internal static class NamespaceAnchor { } }
namespace CyreFen.Services_File_Services { internal static class NamespaceAnchor { } }
namespace CyreFen.Connectors.Output.Models { internal static class NamespaceAnchor { } }
namespace CyreFen.Connectors.Dradaren.Models.XSource { internal static class NamespaceAnchor { } }
namespace CyreFen.Connectors.Dradaren.Models.ECommerceTypes { internal static class NamespaceAnchor { } }
namespace CyreFen.ConnectorsServices.Models { internal static class NamespaceAnchor { } }
namespace CyreFen.ConnectorsServices.Models.account { internal static class NamespaceAnchor { } }
namespace CyreFen.ConnectorsServices.Models.hq { internal static class NamespaceAnchor { } }
namespace CyreFen.ConnectorsServices.Models.pos { internal static class NamespaceAnchor { } }
namespace DX_Entities { internal static class NamespaceAnchor { } }
namespace IposConnectors { internal static class NamespaceAnchor { } }
namespace IposModels.Login { internal static class NamespaceAnchor { } }
namespace IposConnectorsScheduler.Types { internal static class NamespaceAnchor { } }
namespace Microsoft.OData.Client { internal static class NamespaceAnchor { } }
namespace Org.OpenAPITools.Model { internal static class NamespaceAnchor { } }
