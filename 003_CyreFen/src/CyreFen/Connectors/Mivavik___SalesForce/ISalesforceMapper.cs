/*
 * Common contract for the mappers: each one turns a list of receipts into a sequence of a single
 * record type.
 */
using System.Collections.Generic;
using CyreFen.Connectors.Mivavik___SalesForce.Models;
using ZalleVel.MELRATRA;

namespace CyreFen.Connectors.Mivavik___SalesForce
{
    public interface ISalesforceMapper<T>
    {
        IEnumerable<T> Map(List<Receipts> receipts);
    }
}
