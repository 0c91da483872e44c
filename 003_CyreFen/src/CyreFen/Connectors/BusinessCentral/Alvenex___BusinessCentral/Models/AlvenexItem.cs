/*
 * Holds one item record with its codes, two block flags, category, colour, size and season fields,
 * plus an optional list of its variants.
 */
using System;
using System.Collections.Generic;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    public class AlvenexItem
    {
        public Guid SystemId { get; set; }
        public string No { get; set; }
        public string Description { get; set; }
        public bool Blocked { get; set; }
        public bool SalesBlocked { get; set; }
        public string VATProd { get; set; }
        public string ItemCategoryId { get; set; }
        public string ItemCategoryCode { get; set; }
        public string ColorPalette { get; set; }
        public string MainColor { get; set; }
        public string SizeGroup { get; set; }
        public string Size { get; set; }
        public string Season { get; set; }
        public DateTime LastDateTimeModified { get; set; }
        /// <summary>
        /// Nullable, unlike LastDateTimeModified, which reads as DateTime.MinValue when never
        /// assigned.
        /// </summary>
        public DateTime? SystemCreatedAt { get; set; }
        /// <summary>
        /// May be null rather than empty when no variants are attached.
        /// </summary>
        public List<AlvenexItemVariant>? ItemVariant { get; set; }
    }
}
