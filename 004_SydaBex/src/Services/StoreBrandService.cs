/*
 * Reads store brands and creates or updates them. Reads use the injected unit of work, while
 * CreateUpdateAsync opens its own UnitOfWork, looks for an existing brand by code and then by
 * name, and commits before mapping the result back.
 */
using SydaBex.Models;
using SydaBex.Interfaces;
using ZalleVel.MELRATRA;
using DevExpress.Xpo;



namespace SydaBex.Services
{
  /// <summary>
  /// Service for CRU and create-update operations on StoreBrands (XPO).
  /// </summary>
  public class StoreBrandService : BaseService, ICruService<StoreBrandDto, string, object>
  {
    public StoreBrandService(UnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    /// <summary>
    /// Gets a store brand by its Id.
    /// </summary>
    public async Task<StoreBrandDto> GetAsync(string id)
    {
      if (string.IsNullOrWhiteSpace(id))
        throw new ArgumentException("Id cannot be null or empty");
      // The id is compared with the text form of StoreBrandId, so it must match that ToString
      // output exactly.
      var brand = await unitOfWork.Query<StoreBrands>().FirstOrDefaultAsync(x => x.StoreBrandId.ToString() == id);
      if (brand == null)
        throw new Exception("No StoreBrand found with this Id");

      return MapXpoToDto(brand);
    }

    /// <summary>
    /// Gets a list of store brands.
    /// </summary>
    public async Task<List<StoreBrandDto>> GetListAsync(object filter)
    {
      // The filter is ignored; every stored brand is loaded and mapped.
      var brands = await unitOfWork.Query<StoreBrands>().ToListAsync();
      return brands.Select(MapXpoToDto).ToList();
    }

    /// <summary>
    /// Copies only name, code and enabled flag; StoreBrandId is not carried into the DTO.
    /// </summary>
    private static StoreBrandDto MapXpoToDto(StoreBrands x)
    {
      return new StoreBrandDto
      {
        Name = x.Name,
        Code = x.Code,
        IsEnabled = x.IsEnabled
      };
    }

    /// <summary>
    /// Create or update a store brand by name or code.
    /// </summary>
    public async Task<StoreBrandDto> CreateUpdateAsync(StoreBrandDto dto)
    {
      if (dto == null)
        throw new ArgumentException("StoreBrandDto cannot be null");
      if (string.IsNullOrWhiteSpace(dto.Name))
        throw new ArgumentException("Name is required.");

      //nativ session kell
      using var uow = new UnitOfWork();

      StoreBrands? brand = null;
      // A blank code skips the code lookup, and a code that matches nothing falls through to the
      // name lookup.
      if (!string.IsNullOrWhiteSpace(dto.Code))
      {
        brand = await uow.Query<StoreBrands>().FirstOrDefaultAsync(b => b.Code == dto.Code);
      }
      brand ??= await uow.Query<StoreBrands>().FirstOrDefaultAsync(b => b.Name == dto.Name);

      if (brand == null)
      {
        // New brands start enabled whatever dto.IsEnabled holds.
        brand = new StoreBrands(uow)
        {
          Name = dto.Name,
          Code = dto.Code,
          IsEnabled = true
        };
        await uow.CommitChangesAsync();
      }
      else
      {
        brand.Name = dto.Name;
        // Code is overwritten even when empty, so a brand found by name with dto.Code null ends up
        // with a null code.
        brand.Code = dto.Code;
        brand.IsEnabled = dto.IsEnabled;
        await uow.CommitChangesAsync();
      }
      return MapXpoToDto(brand);
    }
  }
}
