/*
 * Reads and writes goods-receipt, voucher, export-tracking, sync-timestamp and store-visitor
 * records through the shared unitOfWork field. Receipt queries turn stored headers into DTOs,
 * while the supplier import upserts headers and adds detail rows. Most write methods commit the
 * shared unit before returning, so earlier steps stay saved if a later step throws. Voucher
 * creation opens a second unit of work with its own data layer and explicit transaction, and still
 * builds the voucher and its movement in the shared unit. Visitor counts come either from
 * people-counter XML or from DTO lists, and both paths go through one per-slot upsert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Models;

namespace SydaBex
{
    public partial class IOManager
    {
        /// <summary>
        /// Returns certified receipts whose delivery document has an external code and whose
        /// effective arrival is after fromDate, where the effective arrival is the receive time, or
        /// the certify time if the receipt was never received. For example, with fromDate at 10:00,
        /// a receipt with no receive time and a certify time of 12:00 is returned with ReceiveTime
        /// 12:00.
        /// </summary>
        internal List<EntranceGoodsDto> GetEntranceGoods(DateTime fromDate)
        {
            List<EntranceGoodsDto> intrancesFromHQ = new List<EntranceGoodsDto>();

            XPQuery<EntranceGoods> entranceQuery = new(unitOfWork);

            // A set receive time is compared on its own, so a receipt received before fromDate is
            // left out even if it was certified after it.
            List<EntranceGoods> entranceList = entranceQuery.Where(x => (x.CertifyTime != null) &&
            ((x.ReceiveTime != null && (x.ReceiveTime > fromDate))||(
                x.ReceiveTime == null && x.CertifyTime > fromDate)) &&
                x.DeliveryDocumentId.ExternalCode != null
            ).ToList();

            foreach (EntranceGoods en in entranceList)
            {
                EntranceGoodsDto entranceGoodsDto = new EntranceGoodsDto
                {
                    DeliveryDocumentId = en.DeliveryDocumentId.DeliveryDocumentId,
                    EntranceGoodsId = en.EntranceGoodsId,
                    StoreCode= en.StoreId.Code,
                    StoreId = en.StoreId.StoreId,
                    DocumentNumber = en.DocumentNumber,
                    CertifyTime = (DateTime)en.CertifyTime,
                    ReceiveTime = en.ReceiveTime != null ? (DateTime)en.ReceiveTime : (DateTime)(en.CertifyTime),
                };
                intrancesFromHQ.Add(entranceGoodsDto);
            }
            return intrancesFromHQ;
        }

        /// <summary>
        /// Upserts receipt headers keyed by store, document date and document number. Importing the
        /// same document again updates the existing header instead of adding a duplicate. Header
        /// fields are overwritten on every import, except CreateTime.
        /// </summary>
        public async Task CreateEntranceGoodsFromSupplier(List<EntranceGoodsDto> entranceGoods)
        {
            // Filled but not read again; new headers are already tracked by the unit of work, and
            // the final commit saves them.
            List<EntranceGoods> entranceGooodList = new List<EntranceGoods>();
            List<EntranceGoodsOrderDetails> entranceGooodOrderDetailsList = new List<EntranceGoodsOrderDetails>();
            foreach (var eg in entranceGoods)
            {
                // The match is on exact DocumentDate equality, so the same document sent with a
                // different time part creates a second header.
                EntranceGoods entrence = new XPQuery<EntranceGoods>(unitOfWork).FirstOrDefault(x => x.StoreId.StoreId == eg.StoreId && x.DocumentDate == eg.DocumentDate && x.DocumentNumber == eg.DocumentNumber);
                if (entrence == null)
                {
                    entrence = new EntranceGoods(unitOfWork)
                    {
                        EntranceGoodsId = Guid.NewGuid(),
                    };
                    // Set only on creation, which is why a re-import keeps the first CreateTime.
                    entrence.CreateTime = DateTime.Now;
                    entranceGooodList.Add(entrence);
                }
                entrence.DocumentNumber = eg.DocumentNumber;
                entrence.EntranceNumber = eg.EntranceNumber;
                entrence.DocumentDate = eg.DocumentDate;
                entrence.CertifyTime = eg.CertifyTime;
                // StoreId is replaced by the store found by code, while the lookup above matched
                // on the DTO's numeric store id.
                var store = (Stores)unitOfWork.FindObject(typeof(Stores), CriteriaOperator.Parse("Code=?", eg.StoreCode));
                entrence.StoreId = store;
                foreach (EntranceGoodsOrderDetailDto egod in eg.EntranceGoodsOrderDetails)
                {
                   // Looks only among detail rows created earlier in this call, not among rows
                   // already saved for the header.
                   EntranceGoodsOrderDetails entrenceGoodOrderDetail = entranceGooodOrderDetailsList.FirstOrDefault(x =>
                   { return x.EntranceGoodsOrderDetailId == egod.EntranceGoodsOrderDetailId; });
                
                    if (entrenceGoodOrderDetail == null)
                    {
                        entrenceGoodOrderDetail = new EntranceGoodsOrderDetails(unitOfWork);

                        entranceGooodOrderDetailsList.Add(entrenceGoodOrderDetail);
                    }

                    // Each line item is resolved to a style through its barcode; when no barcode
                    // matches, StyleId keeps its earlier value.
                    var styleBarcode = (StyleBarcodes)unitOfWork.FindObject(typeof(StyleBarcodes), CriteriaOperator.Parse("Barcode = ?", egod.Barcode));

                    if (styleBarcode != null)
                    {
                        entrenceGoodOrderDetail.StyleId = styleBarcode.StyleId;
                    }
                    var season = (Seasons)unitOfWork.FindObject(typeof(Seasons), CriteriaOperator.Parse("Code = ?", egod.SeasonCode));
                    if (season != null)
                    {
                        entrenceGoodOrderDetail.SeasonId = season.SeasonId;
                    }

                    entrenceGoodOrderDetail.EntranceGoodsId = entrence;
                    entrenceGoodOrderDetail.EntranceGoodsOrderDetailId = Guid.NewGuid();
                    entrenceGoodOrderDetail.RowNumber = egod.RowNumber;
                    // Both the revealed and the document quantity take the arrived quantity, and
                    // so does the purchase-order style below.
                    entrenceGoodOrderDetail.RevealedQuantity = egod.ArrivedQuantity;
                    entrenceGoodOrderDetail.DocumentQuantity = egod.ArrivedQuantity;
                    // Commits once per detail row, so rows processed before a failure stay saved
                    // while later ones are lost.
                    await unitOfWork.CommitChangesAsync();
                    // The order currency is always looked up as EUR, whatever the incoming data
                    // says.
                    entrenceGoodOrderDetail.OrderCurrencyId = (Currencies)unitOfWork.FindObject(typeof(Currencies), CriteriaOperator.Parse("CurrencyId=?", "EUR"));
                    // Every imported detail gets a new purchase-order style holding the style and
                    // the arrived quantity.
                    entrenceGoodOrderDetail.PurchaseOrderStyleId = new PurchaseOrderStyles(unitOfWork)
                    {
                        PurchaseOrderStyleGuid = Guid.NewGuid(),
                        StyleId = styleBarcode.StyleId,
                        Quantity = egod.ArrivedQuantity
                    };

                    entrence.EntranceGoodsOrderDetailsCollection.Add(entrenceGoodOrderDetail);
                }
            }

            // Saves the headers and last detail changes that are still pending, including headers
            // whose documents had no detail rows.
            await unitOfWork.CommitChangesAsync();
        }

        /// <summary>
        /// Both bounds are exclusive and beforeDate is the lower one: for a range from 08:00 to
        /// 18:00, a receipt received exactly at 08:00 is not returned. Only receipts linked to a
        /// delivery document are returned.
        /// </summary>
        public List<EntranceGoodsDto> GetEntranceGoodsFromHQ(DateTime beforeDate,DateTime afterDate)
        {
            List<EntranceGoodsDto> intrancesFromHQ = new List<EntranceGoodsDto>();

            XPQuery<EntranceGoods> entranceQuery = new XPQuery<EntranceGoods>(unitOfWork);

            List<EntranceGoods> entranceList = entranceQuery.Where(x => (x.ReceiveTime > beforeDate && x.ReceiveTime < afterDate && x.DeliveryDocumentId != null)).ToList();

            foreach (EntranceGoods en in entranceList)
            {
                EntranceGoodsDto entranceGoodsDto = new EntranceGoodsDto
                {
                    DeliveryDocumentId = en.DeliveryDocumentId.DeliveryDocumentId,
                    EntranceGoodsId = en.EntranceGoodsId,
                    StoreCode = en.StoreId.Code,
                    DocumentNumber = en.DocumentNumber,
                    CertifyTime = (DateTime)en.CertifyTime,
                    ReceiveTime = en.ReceiveTime != null ? (DateTime)en.ReceiveTime : (DateTime)(en.CertifyTime),
                };
                intrancesFromHQ.Add(entranceGoodsDto);
            }
            return intrancesFromHQ;
        }

        /// <summary>
        /// Non-persistent shape for store prices; as an XPLiteObject it needs a Session, but no
        /// table is mapped for it.
        /// </summary>
        [NonPersistent]
        public class PricesOut : XPLiteObject
        {
            public string StoreCode;
            public string ProductCode;
            public decimal Price;
            public DateTime ModifyTime;

            public PricesOut(Session session) : base(session) { }
        }
        /// <summary>
        /// Non-persistent per-style, per-store stock row that, like PricesOut, is built with a
        /// Session.
        /// </summary>
        [NonPersistent]
        public class StyleStock : XPLiteObject
        {
            public int StyleId;
            public int StoreId;
            public string StoreCode;
            public decimal AvailableStockQuantity;
            public DateTime ModifyTime;

            public StyleStock(Session session) : base(session) { }
        }

        /// <summary>
        /// Reads the last sync time stored for this partner and entity. With no stored row, it
        /// returns a fixed early date so the first sync takes everything after it.
        /// </summary>
        protected DateTime GetTimestamp(ApiEntity entity)
        {
            var ts = (IntegrationTimestamps)unitOfWork.FindObject(typeof(IntegrationTimestamps), DevExpress.Data.Filtering.CriteriaOperator.Parse("Partner=? AND EntityName=?", Partner, entity.ToString()));
            if (ts == null)
            {
                //Set old time stamp
                return new DateTime(2000, 1, 1);
            }
            return ts.Timestamp;
        }

        /// <summary>
        /// Upserts the partner and entity row, keeping only the DateTime part of the offset, so the
        /// offset itself is not stored. Each call raises the execution counter by one and commits
        /// at once.
        /// </summary>
        protected async Task SetTimestamp(ApiEntity entity, DateTimeOffset timestamp)
        {
            var ts = (IntegrationTimestamps)unitOfWork.FindObject(typeof(IntegrationTimestamps), DevExpress.Data.Filtering.CriteriaOperator.Parse("Partner=? AND EntityName=?", Partner, entity.ToString()));

            if (ts == null)
            {
                ts = new IntegrationTimestamps(unitOfWork)
                {
                    Partner = Partner,
                    EntityName = entity.ToString(),
                };
            }

            ts.Timestamp = timestamp.DateTime;
            ts.LastExecutionNumber++;
            ts.LastExecutionTime = DateTime.Now;

            await unitOfWork.CommitChangesAsync();
        }


        /// <summary>
        /// Writes one export record per call and commits it at once. No duplicate check is done
        /// here; callers use IsDocumentExported for that.
        /// </summary>
        protected async Task MarkDocumentAsExported(string type, int storeId, string documentNumber, DateTime documentDate, string internalKey, string exportKey = null)
        {
            var newExport = new ExportData(unitOfWork);

            newExport.ExportType = type;
            newExport.StoreId = storeId;
            newExport.DocumentNumber = documentNumber;
            newExport.DocumentDate = documentDate;
            newExport.InternalKey = internalKey;
            newExport.ExportKey = exportKey;

            newExport.ExportTime = DateTime.Now;

            await unitOfWork.CommitChangesAsync();
        }

        /// <summary>
        /// Compares against documentDate.Date, so a record whose stored DocumentDate has a time
        /// part does not match.
        /// </summary>
        protected bool IsDocumentExported(string type, int storeId, string documentNumber, DateTime documentDate)
        {
            return
                (from x in new XPQuery<ExportData>(unitOfWork)
                 where
                   x.StoreId == storeId &&
                   x.ExportType == type &&
                   x.DocumentNumber == documentNumber &&
                   x.DocumentDate == documentDate.Date
                 select x).Any();
        }
      
        
        /// <summary>
        /// Looks a document up by its internal key and export type only, without store, number or
        /// date.
        /// </summary>
        protected bool IsDocumentExported(string type, string internalKey)
        {
            return
                (from x in new XPQuery<ExportData>(unitOfWork)
                 where
                   x.InternalKey == internalKey && x.ExportType==type
                 select x).Any();
        }
        /// <summary>
        /// Returns vouchers activated strictly after ts; a voucher activated exactly at ts is not
        /// included.
        /// </summary>
        public async Task<List<Vouchers>> GetModifiedVouchers(DateTime ts)
        {
            return await new XPQuery<Vouchers>(unitOfWork)
                .Where(x => (x.ActivationTime) > (ts))
                .ToListAsync();
        }

        /// <summary>
        /// The barcode comes from a separate unit of work on its own simple data layer inside an
        /// explicit transaction. The generator, user, voucher and movement all live in the shared
        /// unitOfWork, and this method commits only the transaction unit.
        /// </summary>
        public async Task<Vouchers> CreateVoucher(decimal discoutValue, Currencies currency, Contacts contact, Stores store, int voucherGeneratorId)
        {
            Vouchers voucher;
            IDisposable[] disposableObjectsOfSimpleDataLayer = null;

            try
            {
                using (var transactionUnitOfWork = new DevExpress.Xpo.UnitOfWork(ProgressivesHelper.CreateSimpleDataLayer(out disposableObjectsOfSimpleDataLayer, ConnectionString)))
                {
                    transactionUnitOfWork.ExplicitBeginTransaction();

                    var vouchersGenerator = (VoucherGenerators)unitOfWork.FindObject(typeof(VoucherGenerators), DevExpress.Data.Filtering.CriteriaOperator.Parse("VoucherGeneratorId = ?", voucherGeneratorId));
                    // The creating user is always the account named Admin, whoever calls this.
                    var user = (SecuritySystemUser)unitOfWork.FindObject(typeof(SecuritySystemUser), DevExpress.Data.Filtering.CriteriaOperator.Parse("UserName = 'Admin'"));
                    voucher = GenerateVoucher(discoutValue, transactionUnitOfWork, unitOfWork, vouchersGenerator, currency, user, contact, store);
                    GenerateVoucherMovements(voucher, unitOfWork, voucher.DiscountValue);
                    await transactionUnitOfWork.ExplicitCommitTransactionAsync();
                    return voucher;
                }
            }
            finally
            {
                // Runs after the using block has disposed the transaction unit, and releases the
                // data-layer objects made by CreateSimpleDataLayer even when an earlier step
                // throws.
                if (disposableObjectsOfSimpleDataLayer != null)
                    Array.ForEach(disposableObjectsOfSimpleDataLayer, (o) => o.Dispose());
            }
        }

        /// <summary>
        /// Creates an opening movement for the voucher in the given unit of work, not committed,
        /// with cash register and movement number 0, receipt number 1 and no receipt. The
        /// unitOfWork parameter hides the field of the same name.
        /// </summary>
        public VoucherMovements GenerateVoucherMovements(Vouchers voucher, DevExpress.Xpo.UnitOfWork unitOfWork, decimal amount)
        {
            return new VoucherMovements(unitOfWork)
            {
                VoucherCode = voucher.VoucherCode,
                StoreId = voucher.StoreId,
                CashRegister = 0,
                MovementNumber = 0,
                ReceiptDay = DateTime.Now,
                ReceiptNumber = 1,
                MovementTime = DateTime.Now,
                Value = amount,
                ReceiptId = null,
            };
        }



        private Vouchers GenerateVoucher(decimal discontValue, DevExpress.Xpo.UnitOfWork transactionUnitOfWork, DevExpress.Xpo.UnitOfWork unitOfWork, VoucherGenerators voucherGenerators, Currencies currencyPayment, SecuritySystemUser adminUser, Contacts contact, Stores store)
        {
            // Makes an EAN-13 code for the "Voucher" type with the generator's prefix, using the
            // transaction unit.
            var code = ProgressivesHelper.GenerateNewCardBarcodeEAN13(transactionUnitOfWork, "Voucher", voucherGenerators.Prefix);
            // VoucherNumber is the current maximum plus one. For example, if the highest existing
            // number is 41, the new voucher gets 42; the first voucher gets 1.
            int max = new XPQuery<Vouchers>(unitOfWork)
               .Max(x => (int?)x.VoucherNumber) ?? 0;


            // Expiry is now plus the generator's ValidityDays, so 30 days gives a voucher expiring
            // 30 days from creation. Validity starts at midnight today, and the discount is a
            // fixed value with 0 percent.
            return new Vouchers(unitOfWork)
            {
                VoucherCode = code,
                VoucherGeneratorId = voucherGenerators,
                DiscountValue = discontValue,
                DiscountPercentage = 0,
                ActivationTime = DateTime.Now,
                ExpireDate = DateTime.Now.AddDays((double)voucherGenerators.ValidityDays),
                ContactId = contact.ContactId,
                CurrencyId = currencyPayment,
                CreateUserId = adminUser,
                StoreId = store,
                CashRegister = 0,
                VoucherNumber = max + 1,

                CreateTime = DateTime.Now,
                ValidityStartDate = DateTime.Now.Date
            };
        }

        public Vouchers GetVoucherByVoucherCode(string VoucherCode)
        {
            // Returns null when no voucher has this code.
            return (Vouchers)unitOfWork.FindObject(typeof(Vouchers), CriteriaOperator.Parse("VoucherCode=?", VoucherCode));
        }

        /// <summary>
        /// Parses the people-counter XML and sums all count intervals into one visitor slot for the
        /// store whose code equals the SiteId.
        /// </summary>
        public async Task ConvertXMLToStoreVisitorTimeSlot(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Metrics));
            StringReader stringReader = new StringReader(xml);
            Metrics matrics = (Metrics)serializer.Deserialize(stringReader);
            Stores iposStore = new XPQuery<Stores>(unitOfWork).FirstOrDefault(x => x.Code == matrics.SiteId);
            if (iposStore == null)
            { throw new Exception("SiteId " + matrics.SiteId + " is incorrectly configured on the people counter. Cannot find a store with StoreCode=" + matrics.SiteId); }
            // The slot time is the report date plus the time of day of the first interval; if that
            // interval starts at 09:00, the slot is the report date at 09:00. An empty Count list
            // makes FirstOrDefault return null, and reading StartTime then throws.
            DateTime startTime = matrics.ReportData.Report.Object.Count.FirstOrDefault().StartTime;
            DateTime visitorDate = matrics.ReportData.Report.Date + startTime.TimeOfDay;
            StoreVisitorDto visitorTimeSlot = new StoreVisitorDto
            {
                StoreCode = iposStore.Code,
                VisitorDate = visitorDate,
            };
            foreach (var matric in matrics.ReportData.Report.Object.Count)
            {
                // Convert.ToInt16 throws OverflowException for a value outside the Int16 range.
                visitorTimeSlot.CountIn += Convert.ToInt16(matric.Enters);
                visitorTimeSlot.CountOut += Convert.ToInt16(matric.Exits);
            }

            await SaveStoreVisitors(visitorTimeSlot);
        }

        /// <summary>
        /// Saves slots one at a time and each commits on its own, so when an unknown store code
        /// throws, the slots before it stay saved.
        /// </summary>
        public async Task UpdateIposStoreVisitors(List<StoreVisitorDto> slotsList)
        {
            foreach (StoreVisitorDto visitorTimeSlot in slotsList)
            {
                await SaveStoreVisitors(visitorTimeSlot);
            }
        }

        /// <summary>
        /// Upserts one visitor row keyed by store and exact slot date and time. It throws for an
        /// unknown store code.
        /// </summary>
        private async Task SaveStoreVisitors(StoreVisitorDto visitorTimeSlot)
        {
            Stores iposStore = new XPQuery<Stores>(unitOfWork).FirstOrDefault(x => x.Code == visitorTimeSlot.StoreCode);
            if (iposStore == null)
            { throw new Exception("StoreCode " + visitorTimeSlot.StoreCode + " is invalid"); }
            var slotStoreImported = new XPQuery<StoreVisitors>(unitOfWork).Where(x => x.Date == visitorTimeSlot.VisitorDate && x.StoreId == iposStore).FirstOrDefault();
            if (slotStoreImported != null)
            {
                // The counts are written only when they differ, so re-importing the same numbers
                // leaves the row unchanged.
                if (slotStoreImported.CountIn != visitorTimeSlot.CountIn || slotStoreImported.CountOut != visitorTimeSlot.CountOut)
                {
                    slotStoreImported.CountIn = visitorTimeSlot.CountIn;
                    slotStoreImported.CountOut = visitorTimeSlot.CountOut;
                }
            }
            else
            {
                slotStoreImported = new StoreVisitors(unitOfWork)
                {
                    StoreId = iposStore,
                    Date = visitorTimeSlot.VisitorDate,
                    CountIn = visitorTimeSlot.CountIn,
                    CountOut = visitorTimeSlot.CountOut,
                };
            }
            // Commits whatever is pending in the shared unit, not only this slot.
            await unitOfWork.CommitChangesAsync();
        }
    }

}
