/*
 * Turns an OData query over one entity set into a handle on a single entity picked by its key.
 * Every method takes the same steps: Serializer.GetKeyString formats a map of key names to values
 * using the query's own context. The query's GetKeyPath then joins that key text to the query's
 * address. That path and the same context go into the entity's Single type. Each entity type gets
 * two overloads: one passes a caller-built dictionary through unchanged, and the other wraps one
 * typed key value in a one-entry dictionary. The class has no fields, so calls share no state and
 * can come in any order.
 */
namespace Microsoft.NAV
{
    /// <summary>
    /// The this-parameter makes each method callable as query.ByKey(...) on a DataServiceQuery of
    /// the listed element type. The compiler picks the overload from the query's element type and
    /// the argument's static type, so there is no runtime dispatch here.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// General form for EntityMetadata. The caller supplies the whole key map and it is passed
        /// on unchanged, so its names must be the entity's key property names, and a composite key
        /// needs one entry per part. Nothing here checks the names, the count or the value types.
        /// </summary>
        public static EntityMetadataSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<EntityMetadata> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Formatting is done against _source.Context, and the same context is given to the new
            // single object. The key text and the returned handle therefore belong to the query's
            // context and not to a separate one.
            return new EntityMetadataSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// EntityMetadata is one of two entity types here keyed by a string; the other is
        /// Subscriptions. The text goes into the map as given, and quoting or escaping it is left
        /// entirely to the serializer.
        /// </summary>
        public static EntityMetadataSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<EntityMetadata> _source, string entityName)
        {
            // A new dictionary is built on every call, so no map is shared or changed between
            // calls. The literal "entityName" must match the key property name the service
            // declares for this entity.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "entityName", entityName }
            };
            // Example: for entityName "Customer" the map {entityName: "Customer"} becomes key
            // text, and GetKeyPath joins it to the query's address. The resulting path and context
            // are wrapped in EntityMetadataSingle. This method itself only builds the path.
            return new EntityMetadataSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key overload for SolranexItem. The names in the dictionary must be the entity's key
        /// property names.
        /// </summary>
        public static SolranexItemSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SolranexItem> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The caller's dictionary goes straight to GetKeyString. An entry with a wrong name or
            // a wrong value type is not caught at this point.
            return new SolranexItemSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// SolranexItem is addressed by its "systemGUID". A Guid is written unquoted in the key segment.
        /// </summary>
        public static SolranexItemSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SolranexItem> _source, System.Guid systemGUID)
        {
            // Storing the Guid in an object-valued map lets the serializer see its runtime type
            // and format it as a Guid. A caller who puts the same Guid under "systemGUID" in the
            // raw overload gets the same key text.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            // Example: a SolranexItem query plus a Guid g gives {systemGUID: g}. That is
            // formatted, appended to the query's address by GetKeyPath, and wrapped with the
            // query's context in a SolranexItemSingle.
            return new SolranexItemSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ItemAttribute. Use it when the key map is built elsewhere or has more
        /// than one entry; the Guid overload below covers a lone systemGUID.
        /// </summary>
        public static ItemAttributeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAttribute> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Body is identical to every other raw overload; only the element type and the
            // returned Single type change.
            return new ItemAttributeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Chosen when the argument's static type is Guid. A Dictionary argument binds to the
        /// IDictionary overload instead, because the two parameter types are unrelated.
        /// </summary>
        public static ItemAttributeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAttribute> _source, System.Guid systemGUID)
        {
            // The key name here is "systemGUID", the same name most entity types in this class
            // use. If the service renames the property, this literal must change with it.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new ItemAttributeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ItemBarcode. The dictionary's entries decide the key text, so an empty
        /// or mismatched map is passed on as it is.
        /// </summary>
        public static ItemBarcodeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemBarcode> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ItemBarcodeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ItemBarcode is addressed by a single Guid under "systemGUID".
        /// </summary>
        public static ItemBarcodeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemBarcode> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            // The Single object receives the query's context, so it works within the same context
            // as the query it came from.
            return new ItemBarcodeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ItemVatReason.
        /// </summary>
        public static ItemVatReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemVatReason> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ItemVatReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ItemVatReason is looked up by "systemGUID", like ItemAttribute and ItemBarcode above.
        /// </summary>
        public static ItemVatReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemVatReason> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new ItemVatReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key overload for SolranexLocation.
        /// </summary>
        public static SolranexLocationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SolranexLocation> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Only queries whose element type is SolranexLocation can call this overload; a query
            // over Location binds to the Location overloads further down.
            return new SolranexLocationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// SolranexLocation is keyed by "systemGUID". It is a separate entity set from Location, and
        /// each needs its own overload.
        /// </summary>
        public static SolranexLocationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SolranexLocation> _source, System.Guid systemGUID)
        {
            // The map holds exactly one entry, so the key text describes a single-part key.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            // Same three steps as every typed overload: build the map, format it with the query's
            // context, then append it to the query's address.
            return new SolranexLocationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key overload for SolranexSalesPrice.
        /// </summary>
        public static SolranexSalesPriceSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SolranexSalesPrice> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Raw-key form for SolranexSalesPrice; the dictionary is not copied or checked before
            // formatting.
            return new SolranexSalesPriceSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// SolranexSalesPrice is keyed by "systemGUID". It is distinct from SalesPrice.
        /// </summary>
        public static SolranexSalesPriceSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SolranexSalesPrice> _source, System.Guid systemGUID)
        {
            // Only a SalesPrice query reaches the SalesPrice overloads below, so picking the
            // query's element type decides which entity set is addressed.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            // Returns SolranexSalesPriceSingle bound to the query's context and the combined path.
            return new SolranexSalesPriceSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key overload for SolranexBrand.
        /// </summary>
        public static SolranexBrandSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SolranexBrand> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Raw-key form for SolranexBrand.
            return new SolranexBrandSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// SolranexBrand is keyed by "systemGUID".
        /// </summary>
        public static SolranexBrandSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SolranexBrand> _source, System.Guid systemGUID)
        {
            // Because the parameter is a Guid struct, this overload can never receive null as its
            // key value.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new SolranexBrandSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for GeneralLedgerReason.
        /// </summary>
        public static GeneralLedgerReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<GeneralLedgerReason> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new GeneralLedgerReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// GeneralLedgerReason is keyed by "systemGUID". Its name differs from WarehouseReason's
        /// key further down, so the two overloads are not interchangeable.
        /// </summary>
        public static GeneralLedgerReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<GeneralLedgerReason> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new GeneralLedgerReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for VatReason; the element type keeps it apart from ItemVatReason's
        /// overloads above.
        /// </summary>
        public static VatReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VatReason> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new VatReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// VatReason lookup by a single "systemGUID" Guid.
        /// </summary>
        public static VatReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VatReason> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new VatReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for CustomerReason.
        /// </summary>
        public static CustomerReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<CustomerReason> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new CustomerReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// CustomerReason lookup by "systemGUID".
        /// </summary>
        public static CustomerReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<CustomerReason> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new CustomerReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for WarehouseReason; a caller-built map here must use the name "id", not
        /// "systemGUID".
        /// </summary>
        public static WarehouseReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<WarehouseReason> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new WarehouseReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// WarehouseReason is one of two entity types here keyed by "id" rather than "systemGUID";
        /// Company is the other.
        /// </summary>
        public static WarehouseReasonSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<WarehouseReason> _source, System.Guid id)
        {
            // The literal "id" must match the key property name; a map using another name would
            // produce different key text.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "id", id }
            };
            return new WarehouseReasonSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for Location.
        /// </summary>
        public static LocationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Location> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new LocationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Location is keyed by "systemGUID"; only queries over Location bind here.
        /// </summary>
        public static LocationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Location> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new LocationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for Customer.
        /// </summary>
        public static CustomerSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Customer> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new CustomerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Customer lookup: {systemGUID: g} is formatted and appended to the Customer query's
        /// address.
        /// </summary>
        public static CustomerSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Customer> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new CustomerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for Item.
        /// </summary>
        public static ItemSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Item> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ItemSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Item is keyed by "systemGUID", the same name as SolranexItem. The query's element type
        /// alone chooses which overload, and so which Single type, is used.
        /// </summary>
        public static ItemSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Item> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new ItemSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for SalesDocumentHeader.
        /// </summary>
        public static SalesDocumentHeaderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SalesDocumentHeader> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SalesDocumentHeaderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// SalesDocumentHeader is keyed by "integrationGUID" instead of "systemGUID". Passing a
        /// systemGUID value here would address by the wrong property.
        /// </summary>
        public static SalesDocumentHeaderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SalesDocumentHeader> _source, System.Guid integrationGUID)
        {
            // The map's name is "integrationGUID"; a raw map for this entity must use the same
            // name to give the same key text.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new SalesDocumentHeaderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for SalesDocumentLine.
        /// </summary>
        public static SalesDocumentLineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SalesDocumentLine> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SalesDocumentLineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// SalesDocumentLine, like its header, is addressed by "integrationGUID".
        /// </summary>
        public static SalesDocumentLineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SalesDocumentLine> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new SalesDocumentLineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for AppliedDocument.
        /// </summary>
        public static AppliedDocumentSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AppliedDocument> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new AppliedDocumentSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// AppliedDocument uses "systemGUID", unlike the sales document types just above.
        /// </summary>
        public static AppliedDocumentSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AppliedDocument> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new AppliedDocumentSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for RevenueRefundDetail.
        /// </summary>
        public static RevenueRefundDetailSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<RevenueRefundDetail> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new RevenueRefundDetailSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// RevenueRefundDetail is keyed by "integrationGUID".
        /// </summary>
        public static RevenueRefundDetailSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<RevenueRefundDetail> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new RevenueRefundDetailSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for FeesDetail.
        /// </summary>
        public static FeesDetailSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FeesDetail> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new FeesDetailSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// FeesDetail is keyed by "integrationGUID".
        /// </summary>
        public static FeesDetailSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FeesDetail> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new FeesDetailSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ItemAdjustmentRegistration.
        /// </summary>
        public static ItemAdjustmentRegistrationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAdjustmentRegistration> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ItemAdjustmentRegistrationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ItemAdjustmentRegistration is keyed by "integrationGUID".
        /// </summary>
        public static ItemAdjustmentRegistrationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAdjustmentRegistration> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new ItemAdjustmentRegistrationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for IncomingTransferOrder.
        /// </summary>
        public static IncomingTransferOrderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<IncomingTransferOrder> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new IncomingTransferOrderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// IncomingTransferOrder uses "systemGUID", while the outgoing and shipment transfer types
        /// below use "integrationGUID".
        /// </summary>
        public static IncomingTransferOrderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<IncomingTransferOrder> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new IncomingTransferOrderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for IncomingTransferOrderLine.
        /// </summary>
        public static IncomingTransferOrderLineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<IncomingTransferOrderLine> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new IncomingTransferOrderLineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// IncomingTransferOrderLine is keyed by "systemGUID", matching its order type.
        /// </summary>
        public static IncomingTransferOrderLineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<IncomingTransferOrderLine> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new IncomingTransferOrderLineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ReceiptTransferOrder.
        /// </summary>
        public static ReceiptTransferOrderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ReceiptTransferOrder> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ReceiptTransferOrderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ReceiptTransferOrder is keyed by "systemGUID".
        /// </summary>
        public static ReceiptTransferOrderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ReceiptTransferOrder> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new ReceiptTransferOrderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for OutcomingTransferOrder; the type name is used exactly as declared.
        /// </summary>
        public static OutcomingTransferOrderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<OutcomingTransferOrder> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new OutcomingTransferOrderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// OutcomingTransferOrder is keyed by "integrationGUID".
        /// </summary>
        public static OutcomingTransferOrderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<OutcomingTransferOrder> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new OutcomingTransferOrderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for OutcomingTransferOrderLine.
        /// </summary>
        public static OutcomingTransferOrderLineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<OutcomingTransferOrderLine> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new OutcomingTransferOrderLineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// OutcomingTransferOrderLine is keyed by "integrationGUID", like its order type.
        /// </summary>
        public static OutcomingTransferOrderLineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<OutcomingTransferOrderLine> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new OutcomingTransferOrderLineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ShipmentTransferOrder.
        /// </summary>
        public static ShipmentTransferOrderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ShipmentTransferOrder> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ShipmentTransferOrderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ShipmentTransferOrder is keyed by "integrationGUID".
        /// </summary>
        public static ShipmentTransferOrderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ShipmentTransferOrder> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new ShipmentTransferOrderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for Flyer.
        /// </summary>
        public static FlyerSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Flyer> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new FlyerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Flyer is keyed by "integrationGUID".
        /// </summary>
        public static FlyerSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Flyer> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new FlyerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for FlyerLine.
        /// </summary>
        public static FlyerLineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FlyerLine> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new FlyerLineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// FlyerLine is keyed by "integrationGUID".
        /// </summary>
        public static FlyerLineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FlyerLine> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new FlyerLineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for FlyerPointsOfSales.
        /// </summary>
        public static FlyerPointsOfSalesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FlyerPointsOfSales> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new FlyerPointsOfSalesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// FlyerPointsOfSales is keyed by "integrationGUID", as are Flyer and FlyerLine.
        /// </summary>
        public static FlyerPointsOfSalesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FlyerPointsOfSales> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new FlyerPointsOfSalesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ItemAttributeDetail.
        /// </summary>
        public static ItemAttributeDetailSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAttributeDetail> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ItemAttributeDetailSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ItemAttributeDetail is keyed by "systemGUID".
        /// </summary>
        public static ItemAttributeDetailSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAttributeDetail> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new ItemAttributeDetailSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ItemAttributeValue.
        /// </summary>
        public static ItemAttributeValueSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAttributeValue> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ItemAttributeValueSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ItemAttributeValue is keyed by "systemGUID".
        /// </summary>
        public static ItemAttributeValueSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAttributeValue> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new ItemAttributeValueSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for FeesRegistration.
        /// </summary>
        public static FeesRegistrationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FeesRegistration> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new FeesRegistrationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// FeesRegistration is keyed by "integrationGUID".
        /// </summary>
        public static FeesRegistrationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FeesRegistration> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new FeesRegistrationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for RevenueRefundRegistration.
        /// </summary>
        public static RevenueRefundRegistrationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<RevenueRefundRegistration> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new RevenueRefundRegistrationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// RevenueRefundRegistration is keyed by "integrationGUID".
        /// </summary>
        public static RevenueRefundRegistrationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<RevenueRefundRegistration> _source, System.Guid integrationGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "integrationGUID", integrationGUID }
            };
            return new RevenueRefundRegistrationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ItemCategoryDetail.
        /// </summary>
        public static ItemCategoryDetailSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemCategoryDetail> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ItemCategoryDetailSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ItemCategoryDetail is keyed by "systemGUID".
        /// </summary>
        public static ItemCategoryDetailSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemCategoryDetail> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new ItemCategoryDetailSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for SalesPrice; a SolranexSalesPrice query binds to its own overloads above
        /// instead.
        /// </summary>
        public static SalesPriceSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SalesPrice> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SalesPriceSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// SalesPrice is keyed by "systemGUID".
        /// </summary>
        public static SalesPriceSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<SalesPrice> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new SalesPriceSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for ItemAttributesRelation.
        /// </summary>
        public static ItemAttributesRelationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAttributesRelation> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ItemAttributesRelationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ItemAttributesRelation is keyed by "systemGUID".
        /// </summary>
        public static ItemAttributesRelationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ItemAttributesRelation> _source, System.Guid systemGUID)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "systemGUID", systemGUID }
            };
            return new ItemAttributesRelationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for Company; a caller-built map must use the name "id".
        /// </summary>
        public static CompanySingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Company> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new CompanySingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Company is keyed by "id", the same name as WarehouseReason.
        /// </summary>
        public static CompanySingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Company> _source, System.Guid id)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "id", id }
            };
            // Returns a CompanySingle whose path is the Company query's address plus the formatted
            // id key.
            return new CompanySingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// Raw-key form for Subscriptions.
        /// </summary>
        public static SubscriptionsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Subscriptions> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SubscriptionsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Subscriptions is keyed by a string "subscriptionId", not a Guid. Passing a Guid here
        /// would not bind to this overload.
        /// </summary>
        public static SubscriptionsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Subscriptions> _source, string subscriptionId)
        {
            // The string value is stored as given; how it is quoted or escaped in the key text is
            // decided by GetKeyString.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>
            {
                { "subscriptionId", subscriptionId }
            };
            // Example: subscriptionId "abc" gives {subscriptionId: "abc"}, which is formatted as a
            // string key and appended to the Subscriptions query's address.
            return new SubscriptionsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

    }
}
