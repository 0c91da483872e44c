/*
 * Persistent lookup of discount causes, holding a name, code, one-character type, an enable flag,
 * a country and two upper limits, MaxDiscount and MaxValoricDiscount. It also holds
 * back-collections to every kind of row that cites a cause. Values are written through
 * SetPropertyValue into the owning Session. ToString yields Name, so lists and editors that
 * display the object show its name.
 */
using System;
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA
{
    public class DiscountCauses : XPLiteObject { public DiscountCauses(Session session) : base(session) { }

        public override void AfterConstruction() {
            base.AfterConstruction();
        }

        int fDiscountCauseId;
        [Key(true)]
		public int DiscountCauseId {
        	get { return fDiscountCauseId; }
        	set { SetPropertyValue("DiscountCauseId", ref fDiscountCauseId, value); }
        }

        string fName;
        [Size(500)]
		public string Name {
        	get { return fName; }
        	set { SetPropertyValue("Name", ref fName, value); }
        }

        bool fIsEnabled;
		/// <summary>
		/// IsEnabled starts as false on a new cause, because AfterConstruction sets no defaults.
		/// </summary>
		public bool IsEnabled {
        	get { return fIsEnabled; }
        	set { SetPropertyValue("IsEnabled", ref fIsEnabled, value); }
        }

        Countries fCountryId;
        [Association("DiscountCausesReferencesCountries")]
		public Countries CountryId {
        	get { return fCountryId; }
        	set { SetPropertyValue("CountryId", ref fCountryId, value); }
        }

        decimal fMaxDiscount;
		/// <summary>
		/// MaxDiscount is non-nullable and starts at 0, whereas MaxValoricDiscount may be null, so
		/// code must tell an unset value limit apart from a zero one.
		/// </summary>
		public decimal MaxDiscount {
        	get { return fMaxDiscount; }
        	set { SetPropertyValue("MaxDiscount", ref fMaxDiscount, value); }
        }

        bool fIsFixedDiscount;
		public bool IsFixedDiscount {
        	get { return fIsFixedDiscount; }
        	set { SetPropertyValue("IsFixedDiscount", ref fIsFixedDiscount, value); }
        }

		System.Nullable<decimal> fMaxValoricDiscount;
		public System.Nullable<decimal> MaxValoricDiscount {
			get { return fMaxValoricDiscount; }
			set { SetPropertyValue("MaxValoricDiscount", ref fMaxValoricDiscount, value); }
		}        

        string fCode;
        /// <summary>
        /// The named index on Code is not unique, so two causes may share a code, and a lookup by
        /// code can return more than one row.
        /// </summary>
        [Indexed(Name = "ICode_DiscountCauses"), DevExpress.Xpo.Size(50)]
        public string Code {
        	get { return fCode; }
        	set { SetPropertyValue("Code", ref fCode, value); }
        }

        string fDiscountType;
        /// <summary>
        /// Size(1) makes DiscountType a single-character column.
        /// </summary>
        [Size(1)]
        public string DiscountType {
        get { return fDiscountType; }
        set { SetPropertyValue("DiscountType", ref fDiscountType, value); }
        }

        bool fApplyOnlyOnRegularPrices;
        public bool ApplyOnlyOnRegularPrices {
            get { return fApplyOnlyOnRegularPrices; }
            set { SetPropertyValue("ApplyOnlyOnRegularPrices", ref fApplyOnlyOnRegularPrices, value); }
        }

        /// <summary>
        /// Five association collections list the order rows, movement, receipt and order-detail
        /// discounts and the voucher generators that cite this cause. Each is built lazily by
        /// GetCollection and matched by name to the reference on the row class.
        /// </summary>
        [Association("ClientOrderRowsReferencesDiscountCauses")]
        public XPCollection<ClientOrderRows> ClientOrderRowsCollection
        {
            get { return GetCollection<ClientOrderRows>("ClientOrderRowsCollection"); }
        }

        [Association("MovementDiscountsReferencesDiscountCauses")]
        public XPCollection<MovementDiscounts> MovementDiscountsCollection
        {
            get { return GetCollection<MovementDiscounts>("MovementDiscountsCollection"); }
        }

        [Association("ReceiptDiscountsReferencesDiscountCauses")]
        public XPCollection<ReceiptDiscounts> ReceiptDiscountsCollection
        {
            get { return GetCollection<ReceiptDiscounts>("ReceiptDiscountsCollection"); }
        }

        [Association("OrderDetailDiscountsReferencesDiscountCauses")]
        public XPCollection<OrderDetailDiscounts> OrderDetailDiscountsCollection
        {
            get { return GetCollection<OrderDetailDiscounts>("OrderDetailDiscountsCollection"); }
        }

        [Association("VoucherGeneratorsReferencesDiscountCauses")]
        public XPCollection<VoucherGenerators> VoucherGeneratorsCollection
        {
            get { return GetCollection<VoucherGenerators>("VoucherGeneratorsCollection"); }
        }

        public override string ToString()
        {
            // Returns Name unchanged, so a cause without a name shows as null wherever ToString is
            // used for display.
            return Name;
        }

    }

}
