using DevExpress.Xpo;
using SydaBex;
using SydaBex.Services;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>
/// xUnit builds a new instance for each test, so the field below gives every test a connection
/// string of its own.
/// </summary>
public class ServiceTests
{
    /// <summary>
    /// Made once per instance by TestDatabase; every unit of work in a test opens on this string.
    /// </summary>
    readonly string db = TestDatabase.NewConnectionString();

    [Fact]
    public void CardAndVoucherBarcodesCountUpOnOneCounterAndEndWithTheEan13CheckDigit()
    {
        using var uow = TestDatabase.Open(db);
        // Both calls use the "Voucher" key, so they share one Progressives row. Each commit saves
        // the counter before the next call, and the row ends at 2.
        string first = ProgressivesHelper.GenerateNewCardBarcodeEAN13(uow, "Voucher", "04");
        uow.CommitChanges();
        string second = ProgressivesHelper.GenerateNewCardBarcodeEAN13(uow, "Voucher", "04");
        uow.CommitChanges();

        Assert.Equal(2, uow.Query<Progressives>().Single(p => p.KeyTable == "Voucher").Counter);
        Assert.StartsWith("04", first);
        Assert.Equal(13, second.Length);
        // Recomputing from the first 12 characters must give back the whole code, so the 13th
        // character is the check digit of the rest.
        Assert.Equal(ProgressivesHelper.CalculateEan13(second[..12]), second);
        // A fixed case: twelve digits in, the same twelve plus one check digit out.
        Assert.Equal("4006381333931", ProgressivesHelper.CalculateEan13("400638133393"));
        // Assert.Throws needs the exact type, so a prefix with a non-digit must raise a plain
        // Exception, not a subclass.
        Assert.Throws<Exception>(() => ProgressivesHelper.GenerateNewCardBarcodeEAN13(uow, "Voucher", "0A"));
    }

    [Fact]
    public void EachCounterKeepsTheSameSlotInTheBarcodeWhateverTheRandomSuffix()
    {
        using var uow = TestDatabase.Open(db);
        // A hundred commits on the "FidelityCards" key make the counter run from 1 to 100.
        for (int counter = 1; counter <= 100; counter++)
        {
            string barcode = ProgressivesHelper.GenerateNewCardBarcodeEAN13(uow, "FidelityCards", "04");
            uow.CommitChanges();
            // Characters 2 to 9 follow the two-character prefix and must be the counter padded to
            // eight digits, for example 7 becomes 00000007. The characters after them are not
            // checked.
            Assert.Equal(counter.ToString("D8"), barcode[2..10]);
        }
    }

    [Fact]
    public void ProgressivesCountSeparatelyPerTableStoreAndYear()
    {
        using var uow = TestDatabase.Open(db);
        var orders = new OrderService(uow);
        // A repeat call with the same arguments gives 2. Changing either the year or the next
        // argument starts again at 1, so each combination keeps its own count.
        Assert.Equal(1, orders.GetNextProgressiveAndIncrement("Orders", 2026, 1, 0));
        Assert.Equal(2, orders.GetNextProgressiveAndIncrement("Orders", 2026, 1, 0));
        Assert.Equal(1, orders.GetNextProgressiveAndIncrement("Orders", 2026, 2, 0));
        Assert.Equal(1, orders.GetNextProgressiveAndIncrement("Orders", 2027, 1, 0));
    }

    [Fact]
    public void GeneratedProductIdsFollowTheHighestOneInUse()
    {
        using var uow = TestDatabase.Open(db);
        var products = new ProductService(uow);
        // With no products the first id is 0001. Once 00Z9 exists the next is 00ZA, so the last
        // character steps from 9 on to letters instead of carrying into the next position.
        Assert.Equal("0001", products.GenerateProductId());
        new Products(uow) { ProductId = "00Z9", Code = "P1" };
        uow.CommitChanges();
        Assert.Equal("00ZA", products.GenerateProductId());
    }

    [Fact]
    public async Task CardBalanceCountsTheReceiptsWhenTheCardTypeSetsNoPointsEndDate()
    {
        using var uow = TestDatabase.Open(db);
        var contact = new Contacts(uow) { FirstName = "Ada" };
        // A card type with nothing set but its code, which the test name treats as having no
        // points end date.
        new FidelityCards(uow) { ContactId = contact, CardBarcode = "0400000000017", FidelityCardTypeId = new FidelityCardTypes(uow) { Code = "WEB" } };
        new Receipts(uow) { ContactId = contact, Day = new DateTime(2026, 3, 5), GainedPoints = 25, TransactionSign = 1 };
        uow.CommitChanges();
        var card = (await new ContactService(uow).GetAsync(contact.ContactId)).FidelityCard;
        Assert.Equal(25m, card.FidelityPointsAccount.AvailableBalance);
    }

    [Fact]
    public async Task VouchersCreatedByTheServiceAreSavedReturnedWithTheirCodeAndKeepItWhenUpdated()
    {
        // Seeded in its own unit of work and committed, so the service below works only from saved
        // data: store, generator, promotion, currency and an existing voucher numbered 1.
        using (var uow = TestDatabase.Open(db))
        {
            new Stores(uow) { Code = "S1", Name = "Shop" };
            new VoucherGenerators(uow) { Code = "GC", Prefix = "04" };
            new Promotions(uow) { PromotionId = 1, Code = "PR" };
            new Currencies(uow) { CurrencyId = "EUR" };
            new Vouchers(uow) { VoucherCode = "V-OLD", VoucherNumber = 1 };
            uow.CommitChanges();
        }
        SydaBex.Models.VoucherDto created, updated;
        using (var uow = TestDatabase.Open(db))
            created = await new VoucherService(uow).CreateUpdateAsync(new() { VoucherGeneratorCode = "GC", StoreCode = "S1", PromotionCode = "PR", CurrencyId = "EUR", DiscountValue = 25m, ValidityStartDate = DateTime.Today });
        Assert.Equal(2, created.VoucherNumber);
        // Only the expiry date changes before the update, so the code and the number must come
        // back unchanged.
        created.ExpireDate = DateTime.Today.AddYears(1);
        using (var uow = TestDatabase.Open(db))
            updated = await new VoucherService(uow).CreateUpdateAsync(created);
        Assert.Equal((created.VoucherCode, 2), (updated.VoucherCode, updated.VoucherNumber));
        using (var uow = TestDatabase.Open(db))
        {
            Assert.Equal(DateTime.Today.AddYears(1), uow.GetObjectByKey<Vouchers>(created.VoucherCode).ExpireDate);
            // Movement values for this code sum to the 25 discount value, so the update added no
            // net value to the voucher.
            Assert.Equal(25m, uow.Query<VoucherMovements>().Where(m => m.VoucherCode == created.VoucherCode).Sum(m => m.Value));
        }
    }

    [Fact]
    public async Task OrderValidationFailuresCarryTheirErrorCodes()
    {
        using var uow = TestDatabase.Open(db);
        var orders = new OrderService(uow);
        // ThrowsAsync needs the exact type AppException. The helper returns its ErrorCode so each
        // case is checked by code, not by message.
        async Task<string> Code(SydaBex.Models.OrderDto order) => (await Assert.ThrowsAsync<AppException>(() => orders.CreateUpdateAsync(order))).ErrorCode;
        // An order number of 0 counts as missing, even though a store code is given.
        Assert.Equal("ERR_ORD_NUMBER_MANDATORY", await Code(new() { OrderNumber = 0, CreateStoreCode = "S1" }));
        Assert.Equal("ERR_ORD_CODE_MANDATORY", await Code(new() { OrderNumber = 7 }));
        // A store code that matches no store gives its own code, separate from a missing one.
        Assert.Equal("ERR_ORD_STORECODE_NOTFOUND", await Code(new() { OrderNumber = 7, CreateStoreCode = "NONE" }));
    }
}
