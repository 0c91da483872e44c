using SydaBex;

namespace CyreFen.Connectors.BusinessCentral.Models;

/// <summary>
/// OData page of VAT posting setup rows; the DTO type comes from SydaBex.
/// </summary>
public class VatPostingSetup : OdataResponse<VatPostingSetupDto>
{
}
