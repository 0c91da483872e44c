using SydaBex.Models;
using SydaBex.Interfaces;
using DevExpress.Xpo;
using SydaBex.Models.InterfaceModels;
using DevExpress.Data.Filtering;
using ZalleVel.MELRATRA;

namespace SydaBex.Services;

/// <summary>
/// Provides functionality to retrieve stock availability using a specific style barcode.
/// </summary>
public class StockService : BaseService, IReadOnlyService<StockDto, (string barcode, string? storeCode), DateStoreListFilter>
{
  /// <summary>
  /// Initializes a new instance of the <see cref="StockService"/> class.
  /// </summary>
  /// <param name="unitOfWork">The unit of work for database operations.</param>
  public StockService(UnitOfWork unitOfWork) : base(unitOfWork)
  {

  }

  /// <summary>
  /// Retrieves stock available using a specific barcode.
  /// </summary>
  /// <param name="idCollection">The tuple containing barcode and storeCode.</param>
  /// <returns>The matching stock details.</returns>
  public async Task<StockDto> GetAsync((string, string) idCollection)
  {
    // Query the StyleBarcode by barcode
    var styleBarcodeXpo = await unitOfWork.Query<StyleBarcodes>()
      .FirstOrDefaultAsync(x => x.Barcode == idCollection.Item1);

    // When no barcode matches, the input is tried as a style code and the first barcode of that
    // style is used instead.
    if (styleBarcodeXpo is null)
    {
      var style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.Code == idCollection.Item1);
      styleBarcodeXpo = await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.StyleId == style);
    }


    // Reached when neither a barcode nor a style code matches, or the style exists but has no
    // barcodes.
    if (styleBarcodeXpo is null)
    {
      throw new Exception("No data found for the given barcode: " + idCollection.Item1);
    }

    var movementsAggregatesXpo = new List<MovementAggregates>();
    // Any query failure here is swallowed and leaves the list empty, so ModifyTime falls back to
    // DateTime.MinValue rather than failing the call.
    try
    {
      // Query the ModifyTime for Movement aggregates corresponding to the StyleBarcode and current year
      movementsAggregatesXpo = await unitOfWork.Query<MovementAggregates>()
    .Where(x => x.StyleId.StyleId == styleBarcodeXpo.StyleId.StyleId &&
                x.Year == DateTime.Now.Year)
    .ToListAsync();
    }
    catch (Exception)
    {
    }

    // Create a new StockDto instance
    var result = new StockDto
    {
      Barcode = styleBarcodeXpo.Barcode,
      ModifyTime = movementsAggregatesXpo.FirstOrDefault()?.ModifyTime ?? DateTime.MinValue,
      StoreCode = null,
      AvailableQuantity = 0,
    };

    // Query the IXPQueryable for MovementAggregates corresponding to the StyleBarcode and current year
    var result2 = await unitOfWork.Query<MovementAggregates>()
        .Where(x => x.StyleId.StyleBarcodesCollection.Any(sb => sb.Barcode == styleBarcodeXpo.Barcode) &&
                    x.Year == DateTime.Now.Year &&
                    (idCollection.Item2 == null || x.StoreId.Code == idCollection.Item2))
        .ToListAsync();

    // Calculate SumValue if query has results, else use default values
    if (result2.Any())
    {
      // Without a store code the reported store is the first row's store, yet the quantity below
      // still sums every store.
      result.StoreCode = idCollection.Item2 ?? result2.First().StoreId.Code;
      // Each row counts as quantity times the cause group's sign, so for example 5 received at +1
      // and 2 sold at -1 give 3.
      result.AvailableQuantity = result2
          .Where(x => idCollection.Item2 == null || x.StoreId.Code == idCollection.Item2)
          .Sum(x => x.Quantity * x.CauseGroupId.AvailableStockSign);
    }
    else
    {
      // No movements this year yields a zero quantity for the requested store, or a null store
      // when none was given.
      result.StoreCode = idCollection.Item2;
      result.AvailableQuantity = 0;
    }

    return result;
  }

  /// <summary>
  /// Returns one entry per store and warehouse type pair, each holding its own available, reserved,
  /// transit and defective totals for the current year.
  /// </summary>
  public async Task<List<StockDto>> GetWarehouseStockAsync((string barcode, string? storeCode) idCollection)
  {
    // Query the StyleBarcode by barcode
    var styleBarcodeXpo = await unitOfWork.Query<StyleBarcodes>()
      .FirstOrDefaultAsync(x => x.Barcode == idCollection.barcode);
    // Same fallback as GetAsync: the input may be a style code instead of a barcode.
    if (styleBarcodeXpo is null)
    {
      var style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.Code == idCollection.barcode);
      styleBarcodeXpo = await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.StyleId == style);
    }
    if (styleBarcodeXpo is null)
    {
      throw new Exception("No data found for the given barcode: " + idCollection.barcode);
    }


    // Query the IXPQueryable for MovementAggregates corresponding to the StyleBarcode and current year, group them by StoreId.Code and WarehouseTypeId
    var result = (await unitOfWork.Query<MovementAggregates>()
        .Where(x => x.StyleId.StyleBarcodesCollection.Any(sb => sb.Barcode == styleBarcodeXpo.Barcode) &&
                    x.Year == DateTime.Now.Year &&
                    (idCollection.storeCode == null || x.StoreId.Code == idCollection.storeCode))
        .ToListAsync()
        )
          .GroupBy(x => new { x.StoreId.Code, x.WarehouseTypeId })
          .Select(group => new StockDto
          {
            Barcode = styleBarcodeXpo.Barcode,
            StoreCode = group.Key.Code,
            WarehouseType = group.Key.WarehouseTypeId.Name,
            ModifyTime = group.Max(x => x.ModifyTime),
            AvailableQuantity = group.Sum(x => (int)x.Quantity * x.CauseGroupId.AvailableStockSign),
            ReservedQuantity = group.Sum(x => (int)x.Quantity * x.CauseGroupId.ReservedStockSign),
            TransitQuantity = group.Sum(x => (int)x.Quantity * x.CauseGroupId.TransitStockSign),
            DefectiveQuantity = group.Sum(x => (int)x.Quantity * x.CauseGroupId.DefectiveStockSign),
          }).ToList();

    // Return the list of StockDto instances
    return result;
  }


  /// <summary>
  /// Runs one movement query per barcode, so the cost grows with the number of barcodes; barcodes
  /// with no matching movements still appear with zero quantity.
  /// </summary>
  public async Task<List<StockDto>> GetListAsync(DateStoreListFilter filter)
  {

    var stocksDto = new List<StockDto>();

    // Retrieve all barcodes
    var barcodes = await unitOfWork.Query<StyleBarcodes>().Where(x => x.Barcode != null).ToListAsync();

    // Loop through each barcode
    foreach (var styleBarcodeXpo in barcodes)
    {
      // Query the IXPQueryable for MovementAggregates corresponding to the StyleBarcode
      var query = unitOfWork.Query<MovementAggregates>()
          .Where(x => x.StyleId.StyleId == styleBarcodeXpo.StyleId.StyleId).AsQueryable();

      // Apply filters
      if (filter.FromDate.HasValue)
      {
        // Both date bounds are inclusive and either may be left open.
        query = query.Where(x => x.ModifyTime >= filter.FromDate.Value);
      }
      if (filter.ToDate.HasValue)
      {
        query = query.Where(x => x.ModifyTime <= filter.ToDate.Value);
      }
      // An empty store code is treated like no store filter.
      if (!string.IsNullOrEmpty(filter.DestinationStoreCode))
      {
        query = query.Where(x => x.StoreId.Code == filter.DestinationStoreCode);
      }

      // Sorted newest first so the first row gives the latest ModifyTime; with no rows the current
      // time is used.
      var fc = await query.OrderByDescending(x => x.ModifyTime).ToListAsync();

      // Calculate ModifyTime and AvailableQuantity
      var modifyTime = fc.FirstOrDefault()?.ModifyTime ?? DateTime.Now;
      // Unlike the other methods, this total is not limited to the current year.
      var availableQuantity = fc.Sum(x => x.Quantity * x.CauseGroupId.AvailableStockSign);

      // Create a new StockDto instance
      var dto = new StockDto
      {
        ProductCode = styleBarcodeXpo.StyleId.ProductId.Code,
        Barcode = styleBarcodeXpo.Barcode,
        ModifyTime = modifyTime,
        AvailableQuantity = (int)availableQuantity
      };

      // Add the StockDto instance to the list
      stocksDto.Add(dto);
    }

    return stocksDto;
  }
}
