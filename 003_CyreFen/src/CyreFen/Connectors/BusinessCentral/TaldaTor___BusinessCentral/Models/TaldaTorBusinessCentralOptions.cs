/*
 * Holds connection settings; TokenUrl and BaseUrl are rebuilt on every read, so a change to
 * TenantId, Environment or CompanyId shows up in them at once.
 */
using System;

namespace CyreFen.Connectors.BusinessCentral.TaldaTor___BusinessCentral.Models;

public class TaldaTorBusinessCentralOptions
{
    public string TenantId { get; set; } = "YOUR_TENANT_ID";
    public string Environment { get; set; } = "Test";
    public string CompanyId { get; set; } = "YOUR_COMPANY_ID";
    public string ClientId { get; set; } = "YOUR_CLIENT_ID";
    public string ClientSecret { get; set; } = "YOUR_CLIENT_SECRET";
    public string TokenUrl => $"https://login.microsoftonline.com/{TenantId}/oauth2/v2.0/token";
    /// <summary>
    /// Environment and CompanyId fill two path segments; with the default Environment, that segment
    /// is Test.
    /// </summary>
    public string BaseUrl => $"https://api.businesscentral.dynamics.com/v2.0/{Environment}/api/welranor/ipos/v2.0/companies({CompanyId})";
}
