using System;

namespace SydaBex.Models
{
    /// <summary>
    /// Request that creates a store notification. The store can be given by StoreId or by
    /// StoreExternalCode.
    /// </summary>
    public class CreateNotificationDto
    {
        /// <summary>
        /// IdX5 del Pv
        /// </summary>
        public int? StoreId { get; set; }

        /// <summary>
        /// Codice SAP negozio
        /// </summary>
        public string StoreExternalCode { get; set; }

        /// <summary>
        /// Alert/Checkout/Info
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Returns or sets the subject of the message
        /// </summary>
        public string Subject { get; set; }

        /// <summary> 
        /// Returns or sets the body of the message
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Returns or set the optional sender of the message
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// Scadenza opzionale della notifica
        /// </summary>

        public DateTime? ExpiresAtUtc { get; set; }

        /// <summary>
        /// Chiave univoca esterna per deduplica (es.: EventId|SuccId o backoff|diff)
        /// </summary>
        public string ExternalKey { get; set; } 
    }

}
