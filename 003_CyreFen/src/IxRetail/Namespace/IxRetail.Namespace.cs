using System.Xml.Serialization;

namespace IxRetail.Namespace;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("AuthorizationType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class AuthorizationType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("RequestedAmount")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public decimal RequestedAmount {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AuthorizationCode")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string AuthorizationCode {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ReferenceNumber")]
    public string ReferenceNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AuthorizationDateTime", DataType="dateTime")]
    public System.DateTime AuthorizationDateTime {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AuthorizationDateTimeSpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Ps2000", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string Ps2000 {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Tax", Namespace="http://www.datavantagecorp.com/xstore/")]
    public decimal Tax {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TaxSpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Discount", Namespace="http://www.datavantagecorp.com/xstore/")]
    public decimal Discount {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DiscountSpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Freight", Namespace="http://www.datavantagecorp.com/xstore/")]
    public decimal Freight {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FreightSpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Duty", Namespace="http://www.datavantagecorp.com/xstore/")]
    public decimal Duty {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DutySpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CardLevelIndicator", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string CardLevelIndicator {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AdjudicationCode", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string AdjudicationCode {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ResponseCode", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string ResponseCode {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("CustomerVerificationType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class CustomerVerificationType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("PersonalID")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public PersonalIdType PersonalId {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Birthdate")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string Birthdate {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("PersonalIDType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class PersonalIdType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("IDNumber")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string IdNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Issuer")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string Issuer {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Province")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string Province {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute("IDType")]
    public string IdType {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("CreditDebitType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class CreditDebitType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("IssuerIdentificationNumber")]
    public string IssuerIdentificationNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("PrimaryAccountNumber")]
    public string PrimaryAccountNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("WalletRequestId")]
    public string WalletRequestId {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("WalletProviderId")]
    public string WalletProviderId {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ReconciliationCode")]
    public string ReconciliationCode {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ExpirationDateEncrypted", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string ExpirationDateEncrypted {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("MaskedCardNumber", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string MaskedCardNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AuthorizationToken", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string AuthorizationToken {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("HashedCardNumber", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string HashedCardNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CustomerNotPresentReasonCode")]
    public string CustomerNotPresentReasonCode {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("VoucherType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class VoucherType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Description")]
    public string Description {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FaceValueAmount")]
    public decimal FaceValueAmount {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FaceValueAmountSpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SerialNumber")]
    public string SerialNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SerialNumberSpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("MallCertificate")]
    public string MallCertificate {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ExpirationDate", DataType="date")]
    public System.DateTime ExpirationDate {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ExpirationDateSpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CardNumber")]
    public string CardNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("MallCertificateID", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string MallCertificateId {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("GiftShoppingCenterCert", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string GiftShoppingCenterCert {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("StatusCode")]
    public string StatusCode {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("UnspentAmount")]
    public decimal UnspentAmount {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UnspentAmountSpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute("TypeCode")]
    public string TypeCode {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("CheckType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class CheckType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("BankID")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string BankId {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CheckNumber")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string CheckNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string AccountNumber {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("TravelersCheckType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class TravelersCheckType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CheckCount")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string CheckCount {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("AddressLineType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class AddressLineType {
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute("Type")]
    public string Type {get; set;}

    [System.Xml.Serialization.XmlTextAttribute()]
    public string[] Text {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("TerritoryType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class TerritoryType {
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute("TypeCode")]
    public string TypeCode {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("SendCheckType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class SendCheckType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ReasonCode")]
    public string ReasonCode {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("TenderAccountInfo", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class TenderAccountInfo {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AccountID")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string AccountId {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AccountName")]
    public string AccountName {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AccountFirstName")]
    public string AccountFirstName {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AccountMiddleName")]
    public string AccountMiddleName {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AccountLastName")]
    public string AccountLastName {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SocialSecurityNumber")]
    public string SocialSecurityNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TelephoneNumber")]
    public string TelephoneNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
    public string AccountNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ExpirationDate", DataType="date")]
    public System.DateTime ExpirationDate {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ExpirationDateSpecified {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute("Action")]
    public TenderAccountInfoAction Action {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ActionSpecified {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("SaleLineItemType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class SaleLineItemType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("RetailLocationID")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string RetailLocationId {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("WorkstationID")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string WorkstationId {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("BusinessDate")]
    public string BusinessDate {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TransactionSequence")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string TransactionSequence {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("LineItemSequence")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string LineItemSequence {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("ItemAccountModifierType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class ItemAccountModifierType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CustomerAccountCode")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string CustomerAccountCode {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CustomerAccountID")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string CustomerAccountId {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("DiscountType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class DiscountType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Rounding")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string Rounding {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DiscountId", Namespace="http://www.datavantagecorp.com/xstore/")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string DiscountId {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Amount")]
    public AmountType Amount {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("PercentOff", Namespace="http://www.datavantagecorp.com/xstore/")]
    public decimal PercentOff {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PercentOffSpecified {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("PaymentOnAccountType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class PaymentOnAccountType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string AccountNumber {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Amount")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public AmountType Amount {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("VoidReason", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string VoidReason {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("ControlTransactionType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class ControlTransactionType {
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    private System.Collections.ObjectModel.Collection<ReceiptReprintType> _receiptReprint;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ReasonCode")]
    public string ReasonCode {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SystemCycleType", Namespace="http://www.datavantagecorp.com/xstore/")]
    public string SystemCycleType {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("NoSale")]
    public string NoSale {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ReceiptReprint")]
    public System.Collections.ObjectModel.Collection<ReceiptReprintType> ReceiptReprint {
        get => this._receiptReprint;
        private set => this._receiptReprint = value;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ReceiptReprintSpecified => (this.ReceiptReprint.Count != 0);

    public ControlTransactionType() {
        this._receiptReprint = new System.Collections.ObjectModel.Collection<ReceiptReprintType>();
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("ReceiptReprintType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class ReceiptReprintType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TransactionLink")]
    public TransactionLinkType TransactionLink {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DocumentLink", Namespace="http://www.datavantagecorp.com/xstore/")]
    public Xstore.DocumentLink DocumentLink {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute("TypeCode")]
    public string TypeCode {get; set;}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute("EscrowTransactionType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
public class EscrowTransactionType {
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    private System.Collections.ObjectModel.Collection<LineItemType> _lineItem;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TransactionType")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public string TransactionType {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Customer")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public PoslogCustomerType Customer {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("LineItem")]
    public System.Collections.ObjectModel.Collection<LineItemType> LineItem {
        get => this._lineItem;
        private set => this._lineItem = value;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LineItemSpecified => (this.LineItem.Count != 0);

    public EscrowTransactionType() {
        this._lineItem = new System.Collections.ObjectModel.Collection<LineItemType>();
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("EscrowTransferToAccount", Namespace="http://www.datavantagecorp.com/xstore/")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public Xstore.EscrowTransferToAccount EscrowTransferToAccount {get; set;}

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("EscrowTransferFromAccount", Namespace="http://www.datavantagecorp.com/xstore/")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
    public Xstore.EscrowTransferFromAccount EscrowTransferFromAccount {get; set;}
}
