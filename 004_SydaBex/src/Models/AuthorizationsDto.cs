/*
 * Data carrier for an authorization code tied to a store and a user, with a creation time and an
 * optional expiry; the Use* fields are all nullable and together record an optional use with its
 * time, user, store and cash register.
 */
using System.ComponentModel.DataAnnotations;

namespace SydaBex.Models
{
    public class AuthorizationsDto
    {
        public string StoreCode { get; set; }
        public int UserCode { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime? ExpireTime { get; set; }
        public string? UseNotes { get; set; }
        public DateTime? UseTime { get; set; }
        public int? UseUserCode { get; set; }
        public string? UseStoreCode { get; set; }
        public byte? UseCashRegisterId { get; set; }
    }
}
