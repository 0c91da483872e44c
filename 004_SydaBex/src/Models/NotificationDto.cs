/*
 * Notification record with its content, target store, state, and UTC times for creation, dismissal
 * and expiry.
 */
using ZalleVel.MELRATRA;

namespace SydaBex.Models
{
    public class NotificationDto
    {
        public Guid? NotificationId { get; set; }
        public int? StoreId { get; set; }
        public string? StoreExternalCode { get; set; }
        public string? Type { get; set; }
        public string? Subject { get; set; }
        public string? Body { get; set; }
        public string? Sender { get; set; }
        public string? State { get; set; }
        /// <summary>
        /// CreateTimeUtc is the only non-nullable time; the dismissal and expiry members may all be
        /// null.
        /// </summary>
        public DateTime CreateTimeUtc { get; set; }
        public DateTime? DismissTimeUtc { get; set; }
        public int? DismissCashRegister { get; set; }
        public Guid? DismissUserId { get; set; }
        public DateTime? ExpiresAtUtc { get; set; }
        public string? ExternalKey { get; set; }
    }
}
