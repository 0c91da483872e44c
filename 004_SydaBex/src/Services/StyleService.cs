/*
 * Maps a product's styles between the XPO data layer and StyleDto objects, and creates or updates
 * styles and their barcodes. A style is keyed by product, color and size. All methods share the
 * one UnitOfWork given to the constructor. Lookups go through its Query<T>() LINQ provider, and
 * changes are saved only when a method calls CommitChangesAsync at its end. The constructor first
 * reads the placeholder size and color whose code is '-', and the unfiltered size and color
 * collections, which GetAsync and CreateAllPossibleStyles later use. Most methods report a missing
 * product, size, color or style by throwing a plain Exception.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.Dtos;
using SydaBex.Models.DXO;
using SydaBex.Models.Exceptions;
using SydaBex.Models.InterfaceModels;
using SydaBex.Models.MadApiModels;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    /// <summary>
    /// Implements the generic CRU contract with a tuple key. GetAsync reads the tuple as Item1
    /// barcode, Item2 product code, Item3 color code and Item4 size code.
    /// </summary>
    public class StyleService : BaseService, ICruService<StyleDto, (string, string, string, string), StyleListFilter>
    {
        /// <summary>
        /// Placeholder size and color with code '-', read once at construction and used by GetAsync
        /// to find a product's default style.
        /// </summary>
        Sizes defaultSize;
        Colors defaultColor;
        public StyleService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            // Both run before any method, so the defaults and collections are already set when
            // GetAsync or CreateAllPossibleStyles read them.
            ReadDefaults();
            LoadRegistryCollections();
        }

        private void ReadDefaults()
        {
            defaultSize = unitOfWork.FindObject<Sizes>(CriteriaOperator.Parse("Code='-'"));
            defaultColor = unitOfWork.FindObject<Colors>(CriteriaOperator.Parse("Code='-'"));
        }
        /// <summary>
        /// Unfiltered collections bound to the same unit of work. CreateAllPossibleStyles searches
        /// them with LINQ to Objects instead of sending a database query for each code.
        /// </summary>
        XPCollection<Colors> colors;
        XPCollection<Sizes> sizes;
        private void LoadRegistryCollections()
        {
            colors = new XPCollection<Colors>(this.unitOfWork);
            sizes = new XPCollection<Sizes>(this.unitOfWork);
        }

        /// <summary>
        /// Resolves a style by barcode first, then by codes. Example: ("123", "P1", "RED", "M")
        /// returns the style owning barcode 123 if that barcode exists; otherwise it returns the P1
        /// style in color RED and size M.
        /// </summary>
        public async Task<StyleDto> GetAsync((string, string, string, string) idCollection)
        {
            Styles? style = null;
            var styleDto = new StyleDto();
            if (idCollection.Item1 != null)
            {
                // The ?. yields null when no barcode row matches, so an unknown or null barcode
                // falls through to the code-based search instead of failing.
                style = (await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.Barcode == idCollection.Item1))?.StyleId;
            }
            if (style == null)
            {
                var product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.Code == idCollection.Item2);
                if (product == null)
                {
                    throw new Exception("The Product with the specified ProductCode does not exist");
                }
                // Color and size are used only together. If either code is null, both are ignored
                // and the product's default style is looked up.
                if (idCollection.Item3 != null && idCollection.Item4 != null)
                {
                    var size = await unitOfWork.Query<Sizes>().FirstOrDefaultAsync(x => x.Code == idCollection.Item4);
                    if (size == null)
                    {
                        throw new Exception("The Size with the specified SizeCode does not exist");
                    }
                    var color = await unitOfWork.Query<Colors>().FirstOrDefaultAsync(x => x.Code == idCollection.Item3);
                    if (color == null)
                    {
                        throw new Exception("The Color with the specifiedColorCode does not exist");
                    }
                    style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.ProductId == product && x.SizeId == size && x.ColorId == color);
                }
                else
                {
                    // Prefers the style with the placeholder size and color. If there is none, it
                    // takes the first entry of the product's own style collection.
                    style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.ProductId == product && x.SizeId == defaultSize && x.ColorId == defaultColor)
                            ?? product.StylesCollection[0];
                }
                // Thrown when no style matches the given product, color and size.
                if (style is null)
                {
                    throw new Exception($"No exportData found for this row: Product: {idCollection.Item2} Color: {idCollection.Item3}, Size: {idCollection.Item4}.");
                }

            }
            styleDto = MapXpoToDto(style);
            return styleDto;
        }

        /// <summary>
        /// A ProductCode that matches no product leaves the query unfiltered, so all styles are
        /// returned rather than none.
        /// </summary>
        public async Task<List<StyleDto>> GetListAsync(StyleListFilter filter)
        {
            var query = unitOfWork.Query<Styles>().AsQueryable();
            var product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.Code == filter.ProductCode);
            if (product is not null)
            {
                query = query.Where(x => x.ProductId == product);
            }
            // The styles are loaded from the database first and then mapped to DTOs in memory by
            // MapXpoToDto.
            return (await query.ToListAsync()).Select(x => MapXpoToDto(x)).ToList();
        }

        /// <summary>
        /// Attaches a barcode to the style found by external code. An existing barcode row with the
        /// same value is reused, so that barcode is moved to this style rather than duplicated.
        /// </summary>
        public async Task CreateOrUpdateBarcode(StyleBarcodeDto styleBarcodeDto)
        {
            if (styleBarcodeDto == null)
            {
                throw new Exception("StyleBarcodeDto must not be null");
            }
            if (string.IsNullOrEmpty(styleBarcodeDto.StyleExternalId))
            {
                throw new Exception("StyleBarcodeDto must Include Style External Id");
            }
            var style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.ExternalCode == styleBarcodeDto.StyleExternalId);
            if (style == null)
            {
                throw new Exception("Cannot find style with external Id " + styleBarcodeDto.StyleExternalId);
            }
            var barcode = await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.Barcode == styleBarcodeDto.Barcode);
            if (barcode == null)
            {
                barcode = new StyleBarcodes(unitOfWork);
            }
            // An unknown barcode type falls back to the type whose id is 1.
            var barcodeType = await unitOfWork.Query<BarcodeTypes>().FirstOrDefaultAsync(x => x.BarcodeTypeId == styleBarcodeDto.BarcodeType);
            if (barcodeType == null)
            {
                barcodeType = await unitOfWork.Query<BarcodeTypes>().FirstOrDefaultAsync(x => x.BarcodeTypeId == 1);
            }
            barcode.Barcode = styleBarcodeDto.Barcode;
            barcode.BarcodeTypeId = barcodeType;
            barcode.IsDefault = styleBarcodeDto.IsDefault;
            barcode.StyleId = style;
            // Every write sets IsEnabled, so a barcode that had been disabled becomes enabled
            // again.
            barcode.IsEnabled = true;

            await unitOfWork.CommitChangesAsync();
        }

        /// <summary>
        /// Reads the Code of the referenced product, color and size, so all three references must
        /// be set on the style being mapped.
        /// </summary>
        private StyleDto MapXpoToDto(Styles styleXpo)
        {
            return new StyleDto
            {
                ProductCode = styleXpo.ProductId.Code,
                ColorCode = styleXpo.ColorId.Code,
                SizeCode = styleXpo.SizeId.Code,
                StyleCode = styleXpo.Code
            };
        }

        /// <summary>
        /// Upserts a style. The product, size and color codes must all resolve, or the method
        /// throws before anything is changed. An existing style is found by ExternalId when one is
        /// given. Otherwise it is found by product, size and color, plus the attribute when a known
        /// attribute name is supplied.
        /// </summary>
        public async Task<StyleDto> CreateUpdateAsync(StyleDto input)
        {
            var product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.Code == input.ProductCode);
            if (product == null)
            {
                throw new Exception($"Product '{input.ProductCode}' not found.");
            }
            var size = await unitOfWork.Query<Sizes>().FirstOrDefaultAsync(s => s.Code == input.SizeCode);
            if (size == null)
            {
                throw new Exception($"Size '{input.SizeCode}' not found.");
            }
            var color = await unitOfWork.Query<Colors>().FirstOrDefaultAsync(c => c.Code == input.ColorCode);
            if (color == null)
            {
                throw new Exception($"Color '{input.ColorCode}' not found.");
            }
            Styles? style;
            if (!string.IsNullOrEmpty(input.ExternalId))
            {
                style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.ExternalCode == input.ExternalId);
            }
            else
            {
                var styleQuery = unitOfWork.Query<Styles>().Where(x => x.SizeId.SizeId == size.SizeId &&
                        x.ColorId.ColorId == color.ColorId &&
                        x.ProductId.ProductId == product.ProductId);

                // An attribute name that is not yet stored is ignored here, so the search matches
                // styles with any attribute. The name itself is created further below.
                if (!string.IsNullOrEmpty(input.StyleAttribute))
                {
                    var styleAttribute = await unitOfWork.Query<StyleAttributes>().FirstOrDefaultAsync(x => x.Name == input.StyleAttribute);
                    if (styleAttribute != null)
                    {
                        styleQuery = styleQuery.Where(x => x.AttributeId == styleAttribute.AttributeId);
                    }
                }
                style = await styleQuery.FirstOrDefaultAsync();
            }
            if (style == null)
            {
                style = new Styles(unitOfWork);
            }
            style.ProductId = product;
            // Both Code and ExternalCode take StyleCode, so input.ExternalId is used only for the
            // lookup and is not written to the style.
            style.Code = input.StyleCode;
            style.ExternalCode = input.StyleCode;
            style.ColorId = color;
            style.SizeId = size;
            if (!string.IsNullOrEmpty(input.StyleAttribute))
            {
                var styleAttribute = await unitOfWork.Query<StyleAttributes>().FirstOrDefaultAsync(x => x.Name == input.StyleAttribute);
                if (styleAttribute == null)
                {
                    styleAttribute = new StyleAttributes(unitOfWork);
                    styleAttribute.Name = input.StyleAttribute;
                    // Commits immediately, before AttributeId is read from the new attribute. This
                    // commit also saves the style fields already set above.
                    await unitOfWork.CommitChangesAsync();
                }
                style.AttributeId = styleAttribute.AttributeId;
            }
            else
            {
                // Without an attribute name, the style gets attribute id 1.
                style.AttributeId = 1;
            }

            // Barcodes are upserted by value, so a barcode already on another style is moved to
            // this one. An unknown barcode type leaves BarcodeTypeId null here, whereas
            // CreateOrUpdateBarcode falls back to type 1.
            if (input.Barcodes != null)
            {
                foreach (var inputBarcode in input.Barcodes)
                {
                    var barcodeType = await unitOfWork.Query<BarcodeTypes>().FirstOrDefaultAsync(x => x.BarcodeTypeId == inputBarcode.BarcodeType);
                    var barcode = await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.Barcode == inputBarcode.Barcode);
                    if (barcode == null)
                    {
                        barcode = new StyleBarcodes(unitOfWork);
                    }
                    barcode.Barcode = inputBarcode.Barcode;
                    barcode.IsDefault = inputBarcode.IsDefault;
                    barcode.StyleId = style;
                    barcode.IsEnabled = true;
                    barcode.BarcodeTypeId = barcodeType;
                }
            }

            await unitOfWork.CommitChangesAsync();
            return MapXpoToDto(style);
        }

        /// <summary>
        /// Ensures the product has a style in the given color for each requested size and for each
        /// size its existing styles already use. All of these sizes are taken from one size class.
        /// </summary>
        public async Task CreateAllPossibleStyles(string productCode, List<string> sizeCodes, string colorCode, string defaultSizeClassCode)
        {
            var product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(p => p.Code == productCode);
            if (product == null)
                throw new Exception("Product with code '" + productCode + "' not found");

            var defaultSizeClass = await unitOfWork.Query<SizeClasses>().FirstOrDefaultAsync(sc => sc.Code == defaultSizeClassCode);
            if (defaultSizeClass == null)
                throw new Exception("Default SizeClass " + defaultSizeClassCode + " not found");
            var existingStyles = await unitOfWork.Query<Styles>().Where(s => s.ProductId.ProductId == product.ProductId)
                .Select(s => new { SizeCode = s.SizeId.Code, ColorCode = s.ColorId.Code })
                .ToListAsync();

            // Example: requested [S, M] plus existing styles in M and L gives [S, M, L].
            var allSizesCodes = sizeCodes.Concat(existingStyles.Select(es => es.SizeCode)).Distinct().ToList();
            if (allSizesCodes.Any())
            {
                var separateSizesClass = false;
                SizeClasses finalSizeClass = null;
                // Only the requested codes decide the size class, and sizes of the default class
                // are skipped in this search. Example: S and M both in class A give class A; S in
                // A and M in B switch to the default class.
                foreach (var sizeCode in sizeCodes.Distinct())
                {
                    var size = sizes.FirstOrDefault(s => s.Code == sizeCode && s.SizeClassId.Code != defaultSizeClassCode);
                    if (size == null)
                        throw new Exception("Size Code '" + sizeCode + "' not found");
                    if (finalSizeClass == null)
                        finalSizeClass = size.SizeClassId;
                    else if (finalSizeClass != size.SizeClassId)
                    {
                        separateSizesClass = true;
                        break;
                    }
                }
                if (separateSizesClass)
                    finalSizeClass = defaultSizeClass;
                else if (finalSizeClass == null)
                    finalSizeClass = product.SizeClassId;

                if (product.SizeClassId != finalSizeClass)
                {
                    product.SizeClassId = finalSizeClass;
                }

                foreach (var sizeCode in allSizesCodes)
                {
                    // Every code, including those from existing styles, must also exist within the
                    // chosen class, or the method throws without committing.
                    var size = sizes.FirstOrDefault(s => s.Code == sizeCode && s.SizeClassId == finalSizeClass);
                    if (size == null)
                    {
                        throw new Exception("Size Code '" + sizeCode + "' not found");
                    }

                    var color = colors.FirstOrDefault(c => c.Code == colorCode);
                    if (color == null)
                        throw new Exception("Color Code '" + colorCode + "' not found");

                    var style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(s => s.ProductId.ProductId == product.ProductId && s.SizeId.SizeId == size.SizeId && s.ColorId.ColorId == color.ColorId);
                    if (style != null)
                    {
                        // An existing style only gets its ExternalCode reset to the product code
                        // plus the size code, so P1 and M give P1M. Its other fields are left
                        // unchanged.
                        style.ExternalCode = product.Code + size.Code;
                    }
                    else
                    {
                        // The constructor registers the new object with the unit of work, so the
                        // commit below saves it even though it is not kept in a variable.
                        new Styles(unitOfWork)
                        {
                            ProductId = product,
                            SizeId = size,
                            ColorId = color,
                            AttributeId = 1,
                            Code = product.Code + size.Code,
                            ExternalCode = product.Code + size.Code
                        };
                    }
                }
                // One commit saves the product's size class change and all new or updated styles
                // together.
                await unitOfWork.CommitChangesAsync();
            }
        }

    }
}
