using System;

namespace SydaBex.Models
{
    /// <summary>
    /// Request to dismiss the checkout message on a cash register for one contact.
    /// </summary>
    public class DismissNotificationDTO
    {
        /// <summary>
        /// CashRegister is the IdX5 present on CashRegisters
        /// UserId is Contact Guid
        /// A DTO used to dissmiss the checkout message
        /// </summary>
        
            public int CashRegister { get; set; }
            public Guid UserId { get; set; }
        
    }
}
