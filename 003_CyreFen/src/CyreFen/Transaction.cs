/*
 * One sales transaction header: store, register, cashier, invoice data, fidelity card, flags,
 * points, receipt number and barcode, total, timestamps and payment names, tagged by a separate
 * fixed type class.
 */
using System;

namespace CyreFen
{
    public class TransactionRecord
    {
        public TransactionAttributes attributes { get; set; }
        public string XCC_RecepitId__c { get; set; }
        public int XCC_StoreId__c { get; set; }
        public byte XCC_CashRegister__c { get; set; }
        public string XCC_FidelityCardId__c { get; set; }
        public string XCC_CashierUserName__c { get; set; }
        public string XCC_InvoiceNumber__c { get; set; }
        /// <summary>
        /// Nullable, so it can stay null when unset, while the non-nullable XCC_CreateTime__c
        /// defaults to DateTime.MinValue.
        /// </summary>
        public DateTime? XCC_InvoiceDate__c { get; set; }
        public string XCC_InvoiceContactId__c { get; set; }
        public int XCC_TransactionSign__c { get; set; }
        public string XCC_FidelityCardBarcode__c { get; set; }

        public string XCC_FiscalPrinterSN__c { get; set; }

        public bool XCC_HasLotteryCode__c { get; set; }

        public bool XCC_HasVoucher__c { get; set; }

        /// <summary>
        /// Used and gained points are nullable, letting a transaction carry no points figures
        /// instead of zero.
        /// </summary>
        public int? XCC_UsedPoints__c { get; set; }

        public int? XCC_GainedPoints__c { get; set; }

        public int XCC_ReceiptNumbe__c { get; set; }

        public decimal XCC_TotalAmount__c { get; set; }
        public DateTime XCC_CreateTime__c { get; set; }
        public string XCC_PaymentType1Name__c { get; set; }
        public string XCC_PaymentType2Name__c { get; set; }
        public string XCC_Store_Name__c { get; set; }

        public string XCC_ReceiptBarcode__c { get; set; }

        public String XCC_InvoiceContact__c { get; set; }

        public Guid? XCC_FidelityCard__c { get; set; }
    }

    public class TransactionAttributes
    {
        public string type => "Transaction__c";
    }
}
