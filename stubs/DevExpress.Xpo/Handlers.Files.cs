// Stand-in for the stored procedures of the SQL Server database that the file connectors send, working on the stored rows.
namespace DevExpress.Xpo
{
    internal static partial class Handlers
    {
        static void RegisterFiles()
        {
            // Registers each fiscal day from the date given: every store and day with a day close and no accountant
            // registrations yet gets two, from the receipts of that store and day. The takings: E, the total with VAT in
            // debit, against G (revenue without VAT) and V (the VAT, on the account of the VAT's ExternalCode) of each VAT
            // rate in credit. The collections: H, the total of the payments in credit, against F, each payment type's
            // total in debit on the account of its ExternalCode. Amounts are as the rows hold them (returns negative).
            Database.Procedures["AccountantRegisterFiscalDay"] = (session, db, parameters) =>
            {
                var from = ((DateTime)parameters[0].Value).Date;
                var registrations = db.Table("AccountantRegistrations");
                var stores = db.Table("Stores").Rows;
                var vats = db.Table("Vats").Rows;
                var paymentTypes = db.Table("PosPaymentTypes").Rows;
                int number = registrations.Rows.Values.Select(r => Int(r.GetValueOrDefault("RegistrationNumber"))).DefaultIfEmpty(0).Max();
                DateTime Day(Dictionary<string, object> r) => Convert.ToDateTime(r.GetValueOrDefault("Day")).Date;
                decimal Dec(object value) => Convert.ToDecimal(value ?? 0m);
                var days = db.Table("StoreDayCloses").Rows.Values.Where(c => Day(c) >= from && c.GetValueOrDefault("StoreId") != null).GroupBy(c => (store: c["StoreId"], day: Day(c)));
                foreach (var day in days)
                {
                    if (registrations.Rows.Values.Any(r => Equals(r.GetValueOrDefault("StoreId"), day.Key.store) && Equals(r.GetValueOrDefault("DocumentDate"), day.Key.day))) continue;
                    var store = stores[day.Key.store];
                    var receipts = db.Table("Receipts").Rows.Values.Where(r => Equals(r.GetValueOrDefault("StoreId"), day.Key.store) && Day(r) == day.Key.day)
                        .Select(r => r["ReceiptId"]).ToHashSet();
                    var sales = db.Table("Movements").Rows.Values.Where(m => m.GetValueOrDefault("ReceiptId") is object id && receipts.Contains(id))
                        .GroupBy(m => m.GetValueOrDefault("VatId")).Select(g =>
                        {
                            decimal gross = g.Sum(m => Dec(m.GetValueOrDefault("NetRowValueVatIncluded"))), rate = Dec(g.First().GetValueOrDefault("VatRate")), net = Math.Round(gross / (1 + rate / 100), 2);
                            var vat = g.Key != null ? vats.GetValueOrDefault(g.Key) : null;
                            return (code: (string)vat?.GetValueOrDefault("Code") ?? "", account: (string)(vat?.GetValueOrDefault("ExternalCode") ?? vat?.GetValueOrDefault("Code")), rate, gross, net);
                        }).ToList();
                    var payments = db.Table("ReceiptPayments").Rows.Values.Where(p => p.GetValueOrDefault("ReceiptId") is object id && receipts.Contains(id))
                        .GroupBy(p => p.GetValueOrDefault("PosPaymentTypeId")).Select(g =>
                        {
                            var type = g.Key != null ? paymentTypes.GetValueOrDefault(g.Key) : null;
                            return (account: (string)(type?.GetValueOrDefault("ExternalCode") ?? type?.GetValueOrDefault("Code")), amount: g.Sum(p => Dec(p.GetValueOrDefault("Amount"))));
                        }).ToList();
                    var notes = $"{{0}} {store.GetValueOrDefault("Code")} {day.Key.day:dd/MM/yyyy}";
                    short row = 0;
                    void Add(char type, char sign, decimal amount, decimal net, string vatCode = "", decimal? rate = null, string account = null) => db.Insert(registrations, new Dictionary<string, object>
                    {
                        ["AccountantRegistrationGuid"] = Guid.NewGuid(), ["CompanyId"] = store.GetValueOrDefault("CompanyId"), ["StoreId"] = day.Key.store, ["StoreCode"] = store.GetValueOrDefault("Code"),
                        ["RegistrationNumber"] = number, ["RowNumber"] = ++row, ["Date"] = day.Key.day, ["DocumentDate"] = day.Key.day, ["CreateTime"] = DateTime.Now,
                        ["StoreDayCloseId"] = day.First()["StoreDayCloseId"], ["RegistrationType"] = type, ["DebitCreditSign"] = sign,
                        ["Debit"] = sign == 'D' ? amount : 0m, ["Credit"] = sign == 'A' ? amount : 0m, ["ValueVatExcluded"] = net, ["VatCode"] = vatCode, ["VatRate"] = rate,
                        ["VatValue"] = type == 'V' ? amount : 0m, ["AccountantCode"] = account, ["Notes"] = string.Format(notes, type is 'F' or 'H' ? "Collections" : "Takings"),
                    });
                    if (sales.Count > 0)
                    {
                        (number, row) = (number + 1, 0);
                        Add('E', 'D', sales.Sum(s => s.gross), sales.Sum(s => s.net));
                        foreach (var s in sales) Add('G', 'A', s.net, s.net, s.code, s.rate);
                        foreach (var s in sales) Add('V', 'A', s.gross - s.net, s.net, s.code, s.rate, s.account);
                    }
                    if (payments.Count > 0)
                    {
                        (number, row) = (number + 1, 0);
                        Add('H', 'A', payments.Sum(p => p.amount), 0m);
                        foreach (var p in payments) Add('F', 'D', p.amount, 0m, account: p.account);
                    }
                }
                db.AutoCommit();
                return Result(Array.Empty<object[]>());
            };
        }
    }
}
