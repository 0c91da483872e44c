// Stand-in for the stored procedures, views and SQL statements of the SQL Server database behind DevExpress XPO:
// one handler for each that the code sends, working on the stored rows.
using System.Text.RegularExpressions;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo
{
    internal static partial class Handlers
    {
        static SelectedData Result(params IEnumerable<object[]>[] sets) => new SelectedData(sets.Select(s => new SelectStatementResult(s)).ToArray());

        static object Parameter(OperandValue[] parameters, string name) =>
            parameters.OfType<SprocParameter>().FirstOrDefault(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase))?.Value;

        static Dictionary<string, object> Copy(Dictionary<string, object> row) => new(row);

        static int Int(object value) => value == null ? 0 : Convert.ToInt32(value);

        internal static void Register()
        {
            // Only statements with exactly this text, ignoring letter case, reach this handler.
            // SQL Server would also accept the same statement with other spacing or line breaks.
            Database.Statements.Add((new Regex(@"^UPDATE Progressives SET Counter = Counter \+ 1 WHERE KeyTable = @keyTable AND StoreId = 0 AND CashRegister = 0 AND KeyYear = 0$", RegexOptions.IgnoreCase),
                (session, db, match, args) =>
                {
                    var table = db.Table("Progressives");
                    foreach (var (key, row) in table.Rows.Where(r => Equals(r.Value["KeyTable"], args[0]) && Int(r.Value["StoreId"]) == 0 && Int(r.Value["CashRegister"]) == 0 && Int(r.Value["KeyYear"]) == 0).ToList())
                    {
                        var updated = Copy(row);
                        updated["Counter"] = Int(row["Counter"]) + 1;
                        db.Write(table, key, updated);
                    }
                    db.AutoCommit();
                    return Result(Array.Empty<object[]>());
                }));

            Database.Statements.Add((new Regex(@"^SELECT LastUpdateTime FROM TableUpdates WHERE TableName = @tableName$", RegexOptions.IgnoreCase),
                (session, db, match, args) => Result(db.TableUpdates.TryGetValue((string)args[0], out var time) ? new[] { new object[] { time } } : Array.Empty<object[]>())));

            // The points balance of a card: points gained (signed by the receipt's direction) less points used.
            SelectedData Points(Database db, Guid cardId)
            {
                int points = db.Table("Receipts").Rows.Values.Where(r => Equals(r.GetValueOrDefault("FidelityCardId"), cardId))
                    .Sum(r => Int(r.GetValueOrDefault("GainedPoints")) * Int(r.GetValueOrDefault("TransactionSign")) - Int(r.GetValueOrDefault("UsedPoints")));
                var card = db.Table("FidelityCards").Rows.GetValueOrDefault(cardId);
                return Result(new[] { new object[] { points, card?.GetValueOrDefault("CardBarcode"), card?.GetValueOrDefault("FidelityCardTypeId") } });
            }
            Database.Procedures["FidelityCardGetPoints"] = (session, db, parameters) => Points(db, (Guid)Parameter(parameters, "@FidelityCardId"));
            Database.Statements.Add((new Regex(@"^EXEC FidelityCardGetPoints @FidelityCardId = '([0-9a-f-]{36})'$", RegexOptions.IgnoreCase),
                (session, db, match, args) => Points(db, Guid.Parse(match.Groups[1].Value))));

            // The next free four-character product id, counting in base 36 (0-9, A-Z) above the highest one in use.
            Database.Procedures["MELRATRAProductsGetNextProductId"] = (session, db, parameters) =>
            {
                const string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                long highest = db.Table("Products").Rows.Keys.OfType<string>().Select(k => k.Trim().ToUpperInvariant())
                    .Where(k => k.Length is > 0 and <= 4 && k.All(digits.Contains))
                    .Select(k => k.Aggregate(0L, (n, c) => n * 36 + digits.IndexOf(c))).DefaultIfEmpty(0).Max();
                var id = "";
                for (long n = highest + 1; id.Length < 4; n /= 36) id = digits[(int)(n % 36)] + id;
                return Result(Array.Empty<object[]>(), new[] { new object[] { "@ProductId", id } });
            };

            // Returns the next number of a counter (table, store, cash register, year) and stores it as the last used one.
            Database.Procedures["GetNextProgressiveAndIncrement"] = (session, db, parameters) =>
            {
                var table = db.Table("Progressives");
                string name = (string)Parameter(parameters, "@TableName");
                int store = Int(Parameter(parameters, "@StoreId")), cashRegister = Int(Parameter(parameters, "@CashRegister")), year = Int(Parameter(parameters, "@Year"));
                var found = table.Rows.FirstOrDefault(r => Equals(r.Value["KeyTable"], name) && Int(r.Value["StoreId"]) == store && Int(r.Value["CashRegister"]) == cashRegister && Int(r.Value["KeyYear"]) == year);
                int next;
                if (found.Value == null)
                {
                    next = 1;
                    db.Insert(table, new Dictionary<string, object> { ["KeyTable"] = name, ["StoreId"] = store, ["CashRegister"] = cashRegister, ["KeyYear"] = year, ["Counter"] = next });
                }
                else
                {
                    var row = Copy(found.Value);
                    row["Counter"] = next = Int(row["Counter"]) + 1;
                    db.Write(table, found.Key, row);
                }
                db.AutoCommit();
                return Result(Array.Empty<object[]>(), new[] { new object[] { next } });
            };

            // Certifies a delivery document: it takes the explicit number and date, and the certification time,
            // and records for each of its lines the goods leaving the source store under the document's cause.
            Database.Procedures["DeliveryDocumentsCertify_1_13"] = (session, db, parameters) =>
            {
                var table = db.Table("DeliveryDocuments");
                var id = (Guid)Parameter(parameters, "@DeliveryDocumentId");
                if (table.Rows.TryGetValue(id, out var found))
                {
                    var row = Copy(found);
                    row["CertifyTime"] = DateTime.Now;
                    if (Parameter(parameters, "@ExplicitDocumentNumber") is string number) row["DocumentNumber"] = number;
                    if (Parameter(parameters, "@ExplicitDocumentDate") is DateTime date) row["DepartDate"] = date;
                    db.Write(table, id, row);
                    foreach (var line in db.Table("DeliveryDocumentDetails").Rows.Values.Where(r => Equals(r.GetValueOrDefault("DeliveryDocumentId"), id)).ToList())
                        db.Insert(db.Table("Movements"), new Dictionary<string, object>
                        {
                            ["StoreId"] = row.GetValueOrDefault("StoreId"),
                            ["RelatedStoreId"] = row.GetValueOrDefault("DestinationStoreId"),
                            ["CauseId"] = row.GetValueOrDefault("CauseId"),
                            ["StyleId"] = line.GetValueOrDefault("StyleId"),
                            ["Quantity"] = line.GetValueOrDefault("Quantity"),
                            ["DocumentNumber"] = row.GetValueOrDefault("DocumentNumber"),
                            ["DocumentDate"] = row["CertifyTime"],
                            ["DeliveryDocumentDetailsId"] = line["DeliveryDocumentDetailsId"],
                            ["Year"] = (short)DateTime.Now.Year,
                            ["MovementTime"] = DateTime.Now,
                            ["ModifyTime"] = DateTime.Now,
                        });
                    db.AutoCommit();
                }
                return Result(Array.Empty<object[]>());
            };

            // Records, for a document delivered to another company's store, a purchase from the sending company
            // at the destination store for each of its lines.
            Database.Procedures["DeliveryDocumentsCreateFictiveSupplierPurchaseMovements"] = (session, db, parameters) =>
            {
                var id = (Guid)Parameter(parameters, "@DeliveryDocumentId");
                if (!db.Table("DeliveryDocuments").Rows.TryGetValue(id, out var document)) return Result(Array.Empty<object[]>());
                var sender = document.GetValueOrDefault("StoreId") is object store && db.Table("Stores").Rows.TryGetValue(store, out var s) ? s.GetValueOrDefault("CompanyId") : null;
                var movements = db.Table("Movements");
                foreach (var line in db.Table("DeliveryDocumentDetails").Rows.Values.Where(r => Equals(r.GetValueOrDefault("DeliveryDocumentId"), id)))
                    db.Insert(movements, new Dictionary<string, object>
                    {
                        ["StoreId"] = document.GetValueOrDefault("DestinationStoreId"),
                        ["RelatedSupplierId"] = sender,
                        ["StyleId"] = line.GetValueOrDefault("StyleId"),
                        ["Quantity"] = line.GetValueOrDefault("Quantity"),
                        ["DocumentNumber"] = document.GetValueOrDefault("DocumentNumber"),
                        ["DocumentDate"] = document.GetValueOrDefault("CertifyTime"),
                        ["DeliveryDocumentDetailsId"] = line["DeliveryDocumentDetailsId"],
                        ["MovementTime"] = DateTime.Now,
                        ["ModifyTime"] = DateTime.Now,
                    });
                db.AutoCommit();
                return Result(Array.Empty<object[]>());
            };

            // The B2C prices of each store: the details of the price list assigned to the store, changed in a period.
            Database.Statements.Add((new Regex(@"^select s\.Code,P\.Code,pld\.Price,pld\.ModifyTime from B2CPriceLists b2cp join Stores S on b2cp\.StoreId = s\.StoreId join PriceLists pl on pl\.PriceListId = b2cp\.PriceListId join PriceListsDetails pld join Products P on P\.ProductId = PLD\.ProductId on pl\.PriceListId = pld\.PriceListId where \(\(s\.Code = @p0 AND @p0 is not null\) OR @p0 is null\) and PLD\.ModifyTime between @p1 and @p2$", RegexOptions.IgnoreCase),
                (session, db, match, args) =>
                {
                    var stores = db.Table("Stores").Rows;
                    var products = db.Table("Products").Rows;
                    var details = db.Table("PriceListsDetails").Rows.Values;
                    return Result(
                        from b2c in db.Table("B2CPriceLists").Rows.Values
                        where b2c.GetValueOrDefault("StoreId") is object storeId && stores.ContainsKey(storeId) && b2c.GetValueOrDefault("PriceListId") != null
                        let code = (string)stores[b2c["StoreId"]].GetValueOrDefault("Code")
                        where args[0] == null || Equals(code, args[0])
                        from detail in details
                        where Equals(detail.GetValueOrDefault("PriceListId"), b2c["PriceListId"]) && detail.GetValueOrDefault("ProductId") is object productId && products.ContainsKey(productId)
                        let modified = (DateTime)detail["ModifyTime"]
                        where modified >= (DateTime)args[1] && modified <= (DateTime)args[2]
                        select new object[] { code, products[detail["ProductId"]].GetValueOrDefault("Code"), detail.GetValueOrDefault("Price"), modified });
                }));

            // The stock of each style in each store for the current year, from the movement aggregates
            // (quantity times the available-stock sign of the cause group), as the view StyleStockView gives it.
            IEnumerable<(int style, int store, string code, decimal quantity, DateTime modified)> StyleStock(Database db)
            {
                var groups = db.Table("CauseGroups").Rows;
                var stores = db.Table("Stores").Rows;
                return db.Table("MovementAggregates").Rows.Values
                    .Where(r => Int(r.GetValueOrDefault("Year")) == DateTime.Now.Year && r.GetValueOrDefault("StyleId") != null && r.GetValueOrDefault("StoreId") != null)
                    .GroupBy(r => (style: Int(r["StyleId"]), store: Int(r["StoreId"])))
                    .Where(g => stores.ContainsKey(g.Key.store))
                    .Select(g => (g.Key.style, g.Key.store, (string)stores[g.Key.store].GetValueOrDefault("Code"),
                        (decimal)g.Sum(r => Int(r.GetValueOrDefault("Quantity")) * Int(r.GetValueOrDefault("CauseGroupId") is object cg && groups.TryGetValue(cg, out var group) ? group.GetValueOrDefault("AvailableStockSign") : null)),
                        g.Max(r => (DateTime)r.GetValueOrDefault("ModifyTime"))));
            }
            Database.Statements.Add((new Regex(@"^select SSV\.StyleId, S\.StoreId, S\.Code, SSV\.AvailableStockQuantity, SSV\.ModifyTime from StyleStockView SSV join stores S on S\.StoreId = SSV\.StoreId WHERE 1=1 AND Year = YEAR\(GETDATE\(\)\) AND S\.StoreId = @p0 AND ModifyTime > @p1$", RegexOptions.IgnoreCase),
                (session, db, match, args) => Result(StyleStock(db).Where(s => s.store == Int(args[0]) && s.modified > (DateTime)args[1])
                    .Select(s => new object[] { s.style, s.store, s.code, s.quantity, s.modified }))));
            Database.Statements.Add((new Regex(@"^select SSV\.StyleId, S\.StoreId, S\.Code, SSV\.AvailableStockQuantity, SSV\.ModifyTime from StyleStockView SSV join stores S on S\.StoreId = SSV\.StoreId WHERE SSV\.Year = YEAR\(GETDATE\(\)\) AND \(\(S\.Code = @p0 AND @p0 is not null\) OR @p0 is null\) AND SSV\.ModifyTime between @p1 and @p2$", RegexOptions.IgnoreCase),
                (session, db, match, args) => Result(StyleStock(db).Where(s => (args[0] == null || Equals(s.code, args[0])) && s.modified >= (DateTime)args[1] && s.modified <= (DateTime)args[2])
                    .Select(s => new object[] { s.style, s.store, s.code, s.quantity, s.modified }))));

            RegisterPosLog();
            RegisterFiles();
            RegisterStock();
        }
    }
}
