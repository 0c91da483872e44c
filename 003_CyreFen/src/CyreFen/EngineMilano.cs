/*
 * Runs one-way jobs between the local XPO database and a remote warehouse web service that takes
 * JSON over HTTP. Exports map products, stores, contacts, orders, picking lists, suppliers and
 * purchase orders to remote records and post them through PostRequestObject with the token the
 * constructor fetched. Imports turn returned documents into order fulfilments or delivery
 * documents, and per-product stock into yearly movements. Windowed jobs note the new timestamp
 * before querying and save it only after their loop ends, so an exception makes the next run
 * repeat the window. Accounts are "C" plus a contact code or "S" plus a store code.
 */
using System.Data;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Serialization;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using CyreFen;
using CyreFen.Connectors;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using NLog.Extensions.Logging;
using Stores = ZalleVel.MELRATRA.Stores;
using Contacts = ZalleVel.MELRATRA.Contacts;
using Encoding = System.Text.Encoding;
using ZalleVel;
using ContactService = SydaBex.Services.ContactService;
using DateOnly = System.DateOnly;
using HttpMethod = System.Net.Http.HttpMethod;
using ProductService = SydaBex.Services.ProductService;
using Currencies = ZalleVel.MELRATRA.Currencies;
using Movements = ZalleVel.MELRATRA.Movements;
using NLog;
using LogLevel = NLog.LogLevel;


namespace CyreFen
{
    /// <summary>
    /// Holds the connection settings and token for one partner and exposes each job as a method
    /// that Run picks by name; ExportContact and ExportAlternativeAddress are public and also run
    /// inside ExportOrders.
    /// </summary>
    public class EngineMilano : BravadorConnector
    {
        /// <summary>
        /// The order matters: the URL and credentials must be read from configuration before
        /// GetAuthToken posts them, so a failed login makes construction throw and no job runs.
        /// </summary>
        public EngineMilano(DevExpress.Xpo.UnitOfWork unitOfWork, string partner) :
            base(unitOfWork, partner)
        {
            this.unitOfWork = unitOfWork;
            Partner = partner;
            // Reads the external code of the company with CompanyId 1; if that row is absent
            // FindObject gives null and the property read throws.
            idDitta = unitOfWork.FindObject<Companies>(CriteriaOperator.Parse("CompanyId=1")).ExternalCode;
            // The four settings come from the ConnectionStrings section of Program.Config; a
            // missing key gives null here.
            urlAddress = Program.Config.GetConnectionString("virgoLogisticUrlAddress");
            username = Program.Config.GetConnectionString("virgoLogisticUsername");
            password = Program.Config.GetConnectionString("virgoLogisticPassword");
            dbname = Program.Config.GetConnectionString("virgoLogisticDbname");
            // Replaces the process-wide NLog configuration with the loggerENG section, so building
            // this engine changes logging for everything else in the process too.
            NLog.LogManager.Configuration = new NLogLoggingConfiguration(Program.Config.GetSection("loggerENG"));
            // Fetched once per instance; every later PostRequestObject call sends this same value.
            token = GetAuthToken();
        }

        private string idDitta;
        private string urlAddress;
        private string username;
        private string password;
        private string dbname;
        private string token;
        /// <summary>
        /// Store key used for the stock movements that ImportStock creates.
        /// </summary>
        private int logisticStoreId = 1;


        /// <summary>
        /// Logs in with a form-encoded POST of username, password and database name to the token
        /// endpoint and returns the Token field of the JSON answer; Result blocks until the reply
        /// arrives, as a constructor cannot await.
        /// </summary>
        private string GetAuthToken()
        {
            using (var httpClient = new HttpClient())
            {
                var authUrl = urlAddress + "/token";
                var request = new HttpRequestMessage(HttpMethod.Post, authUrl);

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username", this.username),
                    new KeyValuePair<string, string>("password", this.password),
                    new KeyValuePair<string, string>("dbname", this.dbname),
                });

                request.Content = content;

                var result = httpClient.SendAsync(request).Result;
                // A non-success status throws HttpRequestException here, before any body is read.
                result.EnsureSuccessStatusCode();

                var content2 = result.Content.ReadAsStringAsync().Result;
                var jsonResult = JsonConvert.DeserializeObject<TokenResponse>(content2);
                return jsonResult.Token;
            }
        }
        
        /// <summary>
        /// Dispatches the operation named by the command-line argument. An unknown value throws.
        /// </summary>
        public void Run(string operationType)
        {
            // Each case blocks with Wait, so a failure inside a job surfaces here wrapped in an
            // AggregateException.
            switch (operationType)
            {
                case "EXPORT":
                    ExportAll();
                    break;
                case "IMPORT":
                    ImportAll();
                    break;
                case "EXPORT-PRODUCTS":
                    ExportProducts().Wait();
                    break;
                case "EXPORT-STORES":
                    ExportStores().Wait();
                    break;
                case "EXPORT-ORDERS":
                    ExportOrders().Wait();
                    break;
                case "EXPORT-SUPPLIERS":
                    ExportSuppliers().Wait();
                    break;
                case "EXPORT-PICKINGLISTS":
                    ExportPickingList().Wait();
                    break;
                case "EXPORT-PURCHASEORDERS":
                    ExportPurchaseOrders().Wait();
                    break;
                case "IMPORT-STOCK":
                    ImportStock().Wait();
                    break;
                case "IMPORT-ORDERS":
                    ImportDDTAsOrderFulfillment().Wait();
                    break;
                case "IMPORT-ENTRANCEGOODS":
                    ImportDDTAsEntranceGoods().Wait();
                    break;
                default:
                    throw new Exception("OperationType not set - call this program with the operation type argument. Example: SydaBex.exe IMPORT-CUSTOMERS");
            }
        }
        
        /// <summary>
        /// Runs the exports one after another; a failing step throws and the steps after it do not
        /// run. Stores go out before the picking lists that name them as "S" accounts, and
        /// suppliers before the purchase orders that name their codes.
        /// </summary>
        private void ExportAll()
        {
            ExportProducts().Wait();
            ExportStores().Wait();
            ExportOrders().Wait();
            ExportSuppliers().Wait();
            ExportPickingList().Wait();
            ExportPurchaseOrders().Wait();
        }

        /// <summary>
        /// Stock first, then documents of contact accounts as order fulfilments, then documents of
        /// store accounts as delivery documents; as in ExportAll, the first failure stops the rest.
        /// </summary>
        private void ImportAll()
        {
            ImportStock().Wait();
            ImportDDTAsOrderFulfillment().Wait();
            ImportDDTAsEntranceGoods().Wait();
        }

        /// <summary>
        /// Fits an address key into the short destination number by taking it modulo 32767.
        /// Example: 40000 % 32767 = 7233, while 512 stays 512 and 0, the value used for a contact's
        /// main address, stays 0.
        /// </summary>
        private short ConvertAlternativeAddressIdToIdDestinazione(int alternativeAddressId)
        {
            return Convert.ToInt16((alternativeAddressId) % 32767);
        }

        /// <summary>
        /// Trims whitespace and keeps at most length characters; null stays null. Example: "  Blue
        /// shirt XL " with length 10 trims to "Blue shirt XL" (13 characters) and returns "Blue
        /// shirt".
        /// </summary>
        private string LeftTrim(string value, int length)
        {
            return value?.Trim().Length > length ? value.Trim().Substring(0, length) : value?.Trim();
        }

        /// <summary>
        /// Turns documents of store accounts into delivery documents that move goods from store 1
        /// to the store named by the account.
        /// </summary>
        private async Task ImportDDTAsEntranceGoods()
        {
            var ts = GetTimestamp(ApiEntity.DeliveryDocumentsIn);
            // Captured before the request and saved only at the end, so a run that throws leaves
            // the old window for the next run.
            var newTs = DateTime.Now;

            var request = new RequestDocumenti();
            request.FlTipoDocumento = 0;
            request.DataDa = DateOnly.FromDateTime(ts);
            request.DataA = DateOnly.FromDateTime((DateTime.Now));
            var documents = await RequestDocuments(request);

            // Store accounts are "S" plus the store code, as ExportStores and ExportPickingList
            // send them; a document with a null IdCliente makes StartsWith throw.
            var ddts = documents.Where(x => x.IdCliente.StartsWith("S"));
            
            foreach (var document in ddts)
            {
                var deliveryDocument = new DeliveryDocumentDto();
                // Looked up again for each document; store 1 must exist or reading Code throws.
                var store = await unitOfWork.FindObjectAsync<Stores>(criteria: CriteriaOperator.Parse("StoreId = ?", 1));

                deliveryDocument.SourceStoreId = 1;
                deliveryDocument.SourceStoreCode = store.Code;
                deliveryDocument.DocumentNumber = document.Numero.ToString();
                deliveryDocument.CreateTime = document.DataDocumento;
                deliveryDocument.DocumentDate = document.DataDocumento;
                // Drops the "S" prefix to get the store code back, so "S012" becomes "012".
                deliveryDocument.DestinationStoreCode = document.IdCliente.Substring(1);
                deliveryDocument.PackageCount = Convert.ToInt32(document.NumeroColli);
                deliveryDocument.Notes = document.Note;
                deliveryDocument.DeliveryDocumentDetails = new List<DeliveryDocumentDetailDto>();
                deliveryDocument.CauseExternalId = "DDTLG";

                // Only rows with TipoRigo 1 become details, the same row type every export here
                // writes for product rows.
                foreach (var riga in document.Righe.Where(x => x.TipoRigo == 1))
                {
                    var deliveryDocumentDetail = new DeliveryDocumentDetailDto();
                    // NumOrdine is the field ExportPurchaseOrders fills with its row numbers.
                    deliveryDocumentDetail.RowNumber = riga.NumOrdine;
                    deliveryDocumentDetail.ProductCode = riga.IdProdotto;
                    deliveryDocumentDetail.Quantity = riga.Quantita;
                    deliveryDocumentDetail.ShipmentDate = riga.DataConsegna;
                    deliveryDocument.DeliveryDocumentDetails.Add((deliveryDocumentDetail));
                }

                // A new service is built per document and its CreateUpdateAsync saves it; any
                // failure other than the skip message matched below ends the loop and the
                // timestamp is not advanced.
                var deliverDocumentService = new SydaBex.Services.DeliveryDocumentService(unitOfWork);
                // The request reads again from the day of the last run: a note imported then is skipped.
                try { await deliverDocumentService.CreateUpdateAsync(deliveryDocument); }
                catch (Exception e) when (e.Message.StartsWith("Skipping document number")) { LogHelper.LogInfo(e.Message); }
            }
            
            SetTimestamp(ApiEntity.DeliveryDocumentsIn, newTs);
        }

        /// <summary>
        /// Sends one contact as the main destination (IdDestinazione 0) of account "C" plus its
        /// external id, in a one-item batch.
        /// </summary>
        public async Task ExportContact(Guid? contactId)
        {
            ContactDto customer = new ContactDto();

            if (contactId.HasValue)
            {
                var contactService = new ContactService(unitOfWork);
                customer = await contactService.GetAsync(contactId.Value);
            }

            if (customer == null)
            {
                throw new Exception($"Contact with ID {contactId} not found!");
            }

            var clientiDestinaziones = new List<ClientiDestinazioni>();

            LogHelper.LogDebug($"Mapping contact {customer.ContactId}");

            var clientiDestinazioni = new ClientiDestinazioni();
            // Null parts concatenate as empty strings and the text always ends in a space; it is
            // cut to 60 characters below, so a 75-character address keeps its first 60.
            var indirizzo = customer.City + " " + customer.StreetName + " " + customer.StreetNumber + " " + customer.ApartmentNumber + " ";
            var idDestinazione = (short)0;

            // ExportOrders builds IdCliente the same way, as "C" plus the order's
            // InvoiceContactCode.
            clientiDestinazioni.IdConto = "C" + customer.ExternalId;
            clientiDestinazioni.IdContoTp = "CL";
            clientiDestinazioni.IdDestinazione = idDestinazione;
            clientiDestinazioni.RagioneSociale = customer.FirstName + " " + customer.LastName;
            clientiDestinazioni.CodiceFiscale = customer.FiscalCode;
            clientiDestinazioni.PartitaIva = customer.VatCode;
            clientiDestinazioni.Indirizzo = indirizzo.Length > 60 ? indirizzo.Substring(0, 60) : indirizzo;
            clientiDestinazioni.IdProvincia = customer.RegionCode;
            clientiDestinazioni.IdCap = customer.PostalCode;
            clientiDestinazioni.EMail = customer.Email;
            clientiDestinazioni.TelCellulare = customer.Mobile;
            clientiDestinazioni.DatiAggiuntivi = customer.Notes;

            clientiDestinaziones.Add(clientiDestinazioni);

            LogHelper.LogInfo($"Uploading contact with email {customer.Email} .");
            
            await SendContacts(clientiDestinaziones);
            LogHelper.LogInfo("Export of contact finished successfully.");
        }

        /// <summary>
        /// Sends a delivery address as an extra destination of its contact's account, numbered by
        /// ConvertAlternativeAddressIdToIdDestinazione so it equals the IdDestinazione that
        /// ExportOrders gives an order delivered there.
        /// </summary>
        public async Task ExportAlternativeAddress(int alternativeAddressId)
        {
            LogHelper.LogInfo($"Exporting contact with alternative address {alternativeAddressId}.");

            var clientiDestinaziones = new List<ClientiDestinazioni>();

            var clientiDestinazioni = new ClientiDestinazioni();
            // GetObjectByKey returns null for an unknown key, and the next line then throws.
            var alternativeAddress = unitOfWork.GetObjectByKey<AlternativeAddresses>(alternativeAddressId);
            var contact = alternativeAddress.ContactId;
            var indirizzo = alternativeAddress.City + " " + alternativeAddress.StreetName + " " + alternativeAddress.StreetNumber + " " + alternativeAddress.ApartmentNumber + " ";

            // Name, email, phone and address come from the address row; account code, fiscal data
            // and notes come from the owning contact.
            clientiDestinazioni.IdConto = "C" + contact.ExternalCode;
            clientiDestinazioni.IdContoTp = "CL";
            clientiDestinazioni.IdDestinazione = ConvertAlternativeAddressIdToIdDestinazione(alternativeAddressId);
            clientiDestinazioni.EMail = alternativeAddress.Email;
            clientiDestinazioni.TelCellulare = alternativeAddress.Tel;
            clientiDestinazioni.RagioneSociale = alternativeAddress.Name;
            clientiDestinazioni.CodiceFiscale = contact.FiscalCode;
            clientiDestinazioni.PartitaIva = contact.VatCode;
            clientiDestinazioni.Indirizzo = indirizzo.Length > 60 ? indirizzo.Substring(0, 60) : indirizzo;
            clientiDestinazioni.IdProvincia = alternativeAddress.RegionCode;
            clientiDestinazioni.IdCap = alternativeAddress.PostalCode;
            clientiDestinazioni.DatiAggiuntivi = contact.Notes;
            
            clientiDestinaziones.Add(clientiDestinazioni);

            await SendContacts(clientiDestinaziones);
            LogHelper.LogInfo("Export of contacts finished successfully.");
        }

        /// <summary>
        /// Sends each picking list changed since the last run as a type-2 document of the store
        /// account that receives it, one POST per list.
        /// </summary>
        private async Task ExportPickingList()
        {
            var ts = GetTimestamp(ApiEntity.PickingList);
            var newTs = DateTime.Now;

            var productContainerService = new ProductContainerService(unitOfWork);
            List<ProductContainerDto> productContainers = await productContainerService.GetListAsync(new DateStoreListFilter { FromDate = ts, ToDate = DateTime.Now, DestinationStoreCode = null});
            
            LogHelper.LogInfo($"Exporting {productContainers.Count} picking lists modified after {ts}.");
            
            foreach (var productContainer in productContainers)
            {
                LogHelper.LogDebug("Mapping picking list " + productContainer.ProductContainerName);

                var documento = new DatiDocumento();
                
                documento.FlTipoDocumento = 2;
                documento.IdCausale = "ORD";
                documento.DataDocumento = productContainer.CreateTime;
                documento.IdClienteTp = "CL";
                // "S" plus the delivery store code is the account ExportStores creates for that
                // store.
                documento.IdCliente = "S" + productContainer.DeliveryStoreCode;
                documento.RifOrdine = productContainer.ProductContainerName;
                // The container GUID goes in KeyDocT; Numero is not set here.
                documento.KeyDocT = productContainer.ProductContainerId.ToString();
                documento.Righe = new List<Righe>();

                foreach (var pickingListRow in productContainer.ProductContainerDetails)
                {
                    var row = new Righe
                    {
                        TipoRigo = 1,
                        IdProdotto = pickingListRow.ProductCode,
                        Quantita = pickingListRow.Quantity
                    };

                    documento.Righe.Add(row);
                }

                // SendOrders accepts one specific existing-document reply, so a list sent again
                // does not stop the loop; other failures throw before the timestamp is saved.
                await SendOrders(documento);
            }

            LogHelper.LogInfo("Export of picking lists finished successfully.");
            
            SetTimestamp(ApiEntity.PickingList, newTs);
        }

        /// <summary>
        /// Sends every store in one batch each run as account "S" plus the store code with
        /// destination 0; the StoresOut timestamp is saved but not read here.
        /// </summary>
        public async Task ExportStores()
        {
            var newTs = DateTime.Now;
            var stores = await new StoreService(unitOfWork).GetListAsync(null);
            LogHelper.LogInfo($"Exporting {stores.Count} stores.");
            var clientiDestinaziones = new List<ClientiDestinazioni>();

            foreach (var store in stores)
            {
                LogHelper.LogDebug("Mapping stores " + store.Name);

                var clientiDestinazioni = new ClientiDestinazioni();
                clientiDestinazioni.CodiceFiscale = store.FiscalCode;
                clientiDestinazioni.PartitaIva = store.VatCode;
                clientiDestinazioni.IdCap = store.PostalCode;
                // The "S" prefix keeps store accounts apart from contact accounts ("C"), and the
                // imports use it to route returned documents.
                clientiDestinazioni.IdConto = "S" + store.Code;
                clientiDestinazioni.IdContoTp = "CL";
                clientiDestinazioni.IdDestinazione = 0;
                clientiDestinazioni.IdProvincia = store.RegionCode;
                clientiDestinazioni.Telefono1 = store.PhoneNumber;
                clientiDestinazioni.DatiAggiuntivi = store.Notes;
                clientiDestinazioni.EMail = store.Email;
                clientiDestinazioni.Indirizzo = store.City + " " + store.Address + " " + store.StreetNumber + " " +
                                                store.ApartmentNumber;
                clientiDestinazioni.RagioneSociale = store.CompanyName;

                clientiDestinaziones.Add(clientiDestinazioni);
            }

            LogHelper.LogInfo($"Uploading {stores.Count} stores.");
            
            await this.SendContacts(clientiDestinaziones);
            LogHelper.LogInfo("Export of stores finished successfully.");
            
            SetTimestamp(ApiEntity.StoresOut, newTs);
        }
        
        /// <summary>
        /// Sends each order changed in the window, first exporting its invoice contact and, when it
        /// has one, its own delivery address, so the account and destination the document names are
        /// posted ahead of it.
        /// </summary>
        public async Task ExportOrders()
        {
            var ts = GetTimestamp(ApiEntity.OrdersOut);
            var newTs = DateTime.Now;
            
            var orderService = new OrderService(unitOfWork);
            // The window ends at newTs, the same instant saved at the end, so consecutive windows
            // meet at the saved value.
            var orders = await orderService.GetListAsync( new DateStoreListFilter { FromDate = ts, ToDate = newTs});
            
            LogHelper.LogInfo($"Exporting {orders.Count} orders modified after {ts}.");
            
            foreach (var order in orders)
            {
                // The invoice contact is posted again for every order, even when several orders
                // share it.
                await this.ExportContact(order.InvoiceContactId);
                // Throws if DeliveryAddressDto is null. An order without an address of its own goes
                // to the contact's main address (0), which ExportContact has sent.
                if (order.DeliveryAddressDto.DeliveryAddressId != 0)
                    await this.ExportAlternativeAddress(order.DeliveryAddressDto.DeliveryAddressId);
                LogHelper.LogDebug($"Mapping order {order.OrderNumber}.");

                var documento = new DatiDocumento();
                
                // KeyDocT carries the order GUID and KeyDocR each row number;
                // ImportDDTAsOrderFulfillment reads both back from returned documents to find the
                // order and its rows.
                documento.FlTipoDocumento = 2;
                documento.Numero = order.OrderNumber;
                documento.KeyDocT = order.OrderId.ToString();
                documento.IdCausale = "WEB";
                documento.DataDocumento = order.CreateTime;
                documento.IdClienteTp = "CL";
                documento.IdCliente = "C" + order.InvoiceContactCode;
                // An order at the main address has DeliveryAddressId 0 and so sends destination 0;
                // any other id maps as in ExportAlternativeAddress.
                documento.IdDestinazione = ConvertAlternativeAddressIdToIdDestinazione(order.DeliveryAddressDto.DeliveryAddressId);
                documento.DataConsegna = null;
                documento.DataRichiesta = null;
                documento.RifOrdine = order.OrderNumber.ToString();
                documento.Righe = new List<Righe>();

                // Gift-card rows are left out of the document.
                foreach (var orderRow in order.OrderDetailsDto.Where(x => x.HasGiftCard == false))
                {
                    var rigoDocumento = new Righe();
                    rigoDocumento.TipoRigo = 1;
                    rigoDocumento.IdProdotto = orderRow.ProductCode;
                    rigoDocumento.Quantita = orderRow.Quantity;
                    rigoDocumento.KeyDocR = orderRow.RowNumber.ToString();

                    documento.Righe.Add(rigoDocumento);
                }

                await this.SendOrders(documento);
            }

            LogHelper.LogInfo("Export of orders finished successfully.");
            
            SetTimestamp(ApiEntity.OrdersOut, newTs);
        }

        /// <summary>
        /// Turns documents of contact accounts into fulfilments added to the orders they came from,
        /// matching the order by KeyDocT and each row by KeyDocR.
        /// </summary>
        public async Task ImportDDTAsOrderFulfillment()
        {
            var ts = GetTimestamp(ApiEntity.OrdersIn);
            var newTs = DateTime.Now;

            LogHelper.LogInfo("Importing orders");

            // DataA is tomorrow's date, and the result is also filtered below to documents dated
            // on or after the day of the last run.
            var request = new RequestDocumenti() { FlTipoDocumento = 0, DataDa = DateOnly.FromDateTime(ts), DataA = DateOnly.FromDateTime(DateTime.Now.Date.AddDays(1)) };
            var documents = await RequestDocuments(request);

            // Only "C" accounts, the form ExportOrders writes as IdCliente, are treated as order
            // documents.
            var ddts = documents.Where(x => x.IdCliente.StartsWith("C") && x.DataDocumento >= ts.Date);
            var orderService = new OrderService(unitOfWork);

            foreach (var documento in ddts)
            {
                
                // The order GUID is read from the first product row; a document with no TipoRigo 1
                // row makes First throw, and an unparsable key throws with the message below.
                if (Guid.TryParse(documento.Righe.First(x => x.TipoRigo == 1).KeyDocT, out var orderId) == false)
                {
                    throw new Exception("Invalid KeyDocT. Received a DDT with KeyDocT that could not be converted to a GUID");
                }
                
                // An unknown GUID throws below, stopping the loop before the timestamp is saved.
                var order = await orderService.GetAsync(orderId);

                if (order == null)
                {
                    throw new Exception("Invalid KeyDocT. Received a DDT with KeyDocT that could not be found in Orders.OrderId");
                }

                // The request reads again from the day of the last run: a note imported then is skipped.
                if (order.FulfillmentsDto.Any(x => x.FulfillmentId == documento.KTestaDoc.ToString()))
                {
                    continue;
                }
                
                // KTestaDoc becomes the fulfilment id, which the duplicate check above compares
                // against.
                var fulfillment = new FulfillmentDto
                {
                    FulfillmentId = documento.KTestaDoc.ToString(),
                    CreateTime = documento.DataDocumento,
                    FulfillementOrderDetails = new List<OrderDetailDTO>()
                };

                // The order total stays the order's own: the fulfilment's receipt takes its total
                // from the rows of this document.

                foreach (var rigaDocumento in documento.Righe.Where(x => x.TipoRigo == 1))
                {
                    // Matches on the row number as text, the form ExportOrders put in KeyDocR; an
                    // unmatched row throws and this order is not saved.
                    var rigaOrdine = order.OrderDetailsDto.FirstOrDefault(x => x.RowNumber.ToString() == rigaDocumento.KeyDocR);

                    if (rigaOrdine == null)
                    {
                        throw new Exception("Invalid KeyDocR. Received a DDT with KeyDocR that could not be found in Orders.OrderDetailsRowNumber");
                    }
                    
                    if (rigaOrdine != null)
                    {
                        // The discount is prorated to the shipped quantity and rounded to cents.
                        // Example: an order row of 3 with discount 6.00 shipped as 2 gives 6.00 /
                        // 3 * 2 = 4.00.
                        var orderDetailDto = new OrderDetailDTO
                        {
                            ProductCode = rigaDocumento.IdProdotto,
                            Quantity = rigaDocumento.Quantita,
                            Notes = rigaDocumento.NoteOrdine,
                            // The order row's number: the service releases the reservation of that row.
                            RowNumber = rigaOrdine.RowNumber,
                            GrossUnitValueVatIncluded = rigaOrdine.GrossUnitValueVatIncluded,
                            RowDiscountValue = Math.Round(rigaOrdine.RowDiscountValue / rigaOrdine.Quantity * rigaDocumento.Quantita, 2),
                            Barcode = rigaOrdine.Barcode,
                            VatCode = rigaOrdine.VatCode,
                            VatRate = rigaOrdine.VatRate,
                        };
                        // Continuing the example: gross unit 10.00 times 2 less 4.00 gives a net
                        // of 16.00.
                        orderDetailDto.NetRowValueVatIncluded = orderDetailDto.GrossUnitValueVatIncluded * orderDetailDto.Quantity - orderDetailDto.RowDiscountValue;

                        fulfillment.FulfillementOrderDetails.Add(orderDetailDto);
                    }
                }
                
                order.FulfillmentsDto.Add(fulfillment);

                // Each order is saved on its own, so a later failure leaves earlier ones stored
                // while the timestamp stays old; the KTestaDoc check skips those next time.
                await orderService.CreateUpdateAsync(order);
                orderService.Dispose();
            }
            
            this.SetTimestamp(ApiEntity.OrdersIn, newTs);
        }

        /// <summary>
        /// Sends products changed since the last run as one article per style plus a matching
        /// barcode record. Example: a product with three styles yields three articles sharing
        /// IdProdotto, each with its own barcode.
        /// </summary>
        public async Task ExportProducts()
        {
            var ts = GetTimestamp(ApiEntity.Products);
            var newTs = DateTime.Now;
            
            LogHelper.LogInfo($"Exporting products modified after  {ts}");
            
            var productService = new ProductService(unitOfWork , true, false);
            var dateListfilter = new DateListFilter { FromDate = ts, ToDate = DateTime.Now };

            var products = await productService.GetListAsync(dateListfilter);
            
            List<Articoli> articoli = new List<Articoli>();
            List<BarcodeArticoli> barcodeArticoli = new List<BarcodeArticoli>();
            
            foreach (var product in products)
            {
                foreach (var style in product.Styles)
                {
                    LogHelper.LogDebug("Mapping product with Code :" + product.ExternalId + " ");

                    var articolo = new Articoli();
                    var barcodeArticolo = new BarcodeArticoli();

                    articolo.IdProdotto = product.ExternalId;
                    // Names are trimmed and cut to 60 characters by LeftTrim.
                    articolo.DsProdotto = LeftTrim(product.Name, 60);
                    articolo.BarCode = style.Barcode;
                    articolo.IdUM1 = product.UnitOfMeasureCode;
                    articolo.NumeroImballi = product.ReorderLotSizeMultiplier;
                    articolo.Volume = product.VolumeInCm3;
                    articolo.PesoNetto = product.WeightInGrams;
                    articolo.IdCategoria = product.ProductSubfamilyId.ToString();
                    
                    articoli.Add(articolo);
                    
                    barcodeArticolo.IdProdotto = product.ExternalId;
                    barcodeArticolo.IdContoTp = "MG";
                    barcodeArticolo.DsProdotto = LeftTrim(product.Name, 60);
                    barcodeArticolo.DsCodProdotto = style.Barcode;
                    barcodeArticolo.TipoCodice = "1";
                    
                    barcodeArticoli.Add(barcodeArticolo);
                }
            }
            LogHelper.LogInfo($"Exporting {articoli.Count} products.");
            // Articles go first so the barcode batch names products already sent; if the article
            // post throws, no barcodes are sent and the timestamp is kept.
            await this.SendProducts(articoli);
            await this.SendBarcodes(barcodeArticoli);
            
            LogHelper.LogInfo($"Exported {articoli.Count} products.");
            
            SetTimestamp(ApiEntity.Products, newTs);
        }

        /// <summary>
        /// For every product in the database, asks the remote side for its stock and keeps it in
        /// one movement per product and year under cause 15.
        /// </summary>
        public async Task ImportStock()
        {
            var newts = DateTime.Now;
            // Loads every product; one POST per product follows.
            List<ZalleVel.MELRATRA.Products> products = new XPQuery<ZalleVel.MELRATRA.Products>(unitOfWork).ToList();

            
            foreach (var product in products)
            {
                var request = new StockRequest
                {
                    IdProdotto = product.Code
                };
                
                var stockResponse = await PostRequestObject<StockRequest, StockResponse>(request, urlAddress + "/exportdati/esistenzaarticolo");
                
                // PostRequestObject returns null only for a 204 reply, which is read as no stock
                // for this product.
                if (stockResponse == null)
                {
                    LogHelper.LogInfo($"No stock found for requested product {product.Code}. Skipping.");
                    continue;
                }

                
                // Looks for this year's cause-15 movement on any style of the product.
                var movement = new XPQuery<Movements>(unitOfWork).Where(x => x.CauseId.CauseId == 15 && x.Year == DateTime.Now.Year && x.StyleId.ProductId.Code == product.Code).FirstOrDefault();
                if (movement == null)
                {
                    // A new movement is dated 1 January of the current year at the logistics
                    // store, uses the product's first style and takes Esistenza less ImpCli as its
                    // quantity; a product without styles makes First throw.
                    movement = new Movements(unitOfWork)
                    {
                        MovementNumber = 0,
                        StoreId = await unitOfWork.GetObjectByKeyAsync<Stores>(logisticStoreId),
                        CashRegister = 1,
                        Year = Convert.ToInt16(DateTime.Now.Year),
                        MovementTime = new DateTime(DateTime.Now.Year, 1, 1),
                        SystemTime = DateTime.Now,
                        CauseId = await unitOfWork.GetObjectByKeyAsync<Causes>(15),
                        StyleId = product.StylesCollection.First(),
                        Quantity = Convert.ToDecimal((stockResponse.Esistenza - stockResponse.ImpCli)),
                        CurrencyId = await unitOfWork.GetObjectByKeyAsync<Currencies>("EUR"),
                        CSO = 'C',
                        Notes = "STOCK IMPORT DA ENGINE"
                    };
                }
                else
                {
                    // An existing movement is overwritten with the Disponibile figure, not added
                    // to.
                    movement.Quantity = Convert.ToDecimal(stockResponse.Disponibile);
                }

                // Commits after each product, so products handled before a failure keep their
                // movements; the StockIn timestamp below is saved but not read by this method.
                this.unitOfWork.CommitChanges();
            }
            
           this.SetTimestamp(ApiEntity.StockIn, newts);
        }
        
        /// <summary>
        /// All suppliers are sent each run. IdConto is the supplier's code, which purchase orders name.
        /// </summary>
        public async Task ExportSuppliers()
        {
            var newTs = DateTime.Now;
            var supplierService = new SupplierService(unitOfWork);
            
            LogHelper.LogInfo("Exporting suppliers");
            
            // The Suppliers timestamp saved at the end is not read here.
            List<SupplierDto> suppliers = await supplierService.GetListAsync(null);
            
            var fornitoris = new List<Fornitori>();

            foreach (var supplier in suppliers)
            {
                LogHelper.LogDebug("Uploading supplier " + supplier.Name + ".");
                
                var fornitori = new Fornitori
                {
                    IdConto = supplier.Code, 
                    RagioneSociale = supplier.Name,
                    Indirizzo = supplier.Address,
                    Localita = supplier.City,
                    IdCap = supplier.PostalCode,
                    IdProvincia = supplier.RegionCode,
                    Telefono1 = supplier.Tel,
                    EMail = supplier.Email,
                    PartitaIva = supplier.VatCode,
                    CodiceFiscale = supplier.FiscalCode,
                };
                fornitoris.Add(fornitori);
            }
            
            LogHelper.LogInfo($"Exporting {suppliers.Count} suppliers.");
            await this.SendSuppliers(fornitoris);

            SetTimestamp(ApiEntity.Suppliers, newTs);
        }

        /// <summary>
        /// Sends each purchase order in the window as a type-12 document of the "FO" supplier
        /// account, one POST per order, with Numero 0 and the order GUID in KeyDocT.
        /// </summary>
        private async Task ExportPurchaseOrders()
        {
            var ts = GetTimestamp(ApiEntity.PurchaseOrders);
            var newTs = DateTime.Now;
            
            LogHelper.LogInfo("Exporting purchase orders.");
            
            var purchaseOrderService = new PurchaseOrderService(unitOfWork);
            var purchaseOrders = await purchaseOrderService.GetListAsync(new DateStoreListFilter{FromDate = ts, ToDate = DateTime.Now, DestinationStoreCode = null});

            var datiDocumentos = new List<DatiDocumento>();
            
            foreach (var purchaseOrder in purchaseOrders)
            {
                var datiDocumento = new DatiDocumento();
                datiDocumento.FlTipoDocumento = 12;
                datiDocumento.Numero = 0;
                datiDocumento.DataDocumento = purchaseOrder.OrderDate;
                datiDocumento.IdFornitoreTp = "FO";
                datiDocumento.IdFornitore = purchaseOrder.SupplierCode;
                datiDocumento.KeyDocT = purchaseOrder.PurchaseOrderId.ToString();
                datiDocumento.Righe = new List<Righe>();

                foreach (var purchaseOrderRow in purchaseOrder.PurchaseOrdersDetails)
                {
                    var rigaDocumento = new Righe();
                    rigaDocumento.TipoRigo = 1;
                    // The same field ImportDDTAsEntranceGoods reads back into RowNumber.
                    rigaDocumento.NumOrdine = purchaseOrderRow.RowNumber;
                    rigaDocumento.IdProdotto = purchaseOrderRow.ProductCode;
                    rigaDocumento.Quantita = purchaseOrderRow.Quantity;
                    datiDocumento.Righe.Add(rigaDocumento);
                }
                
                LogHelper.LogInfo($"Exporting {purchaseOrders.Count} purchase orders.");
                
                // Unlike SendOrders, SendPurchaseOrders throws on any false VResult, so one
                // rejected order stops the loop before the timestamp is saved.
                await SendPurchaseOrders(datiDocumento);
            }
            
            SetTimestamp(ApiEntity.PurchaseOrders, newTs);
        }
        
        /// <summary>
        /// Posts one document to the supplier-document endpoint and, through LogError, throws with
        /// the remote message when VResult is false.
        /// </summary>
        private async Task SendPurchaseOrders(DatiDocumento virgoPurchaseOrder)
        {
            var result = await PostRequestObject<DatiDocumento, PostResponse>(virgoPurchaseOrder, urlAddress + "/importdati/importdocumentoF");
            
            var errorString = "Could not send purchase orders. Error message: " + result.VKSegnalazioni + ".";
            
            LogError(result, errorString);
        }

        /// <summary>
        /// Products, suppliers, barcodes and contacts each go in one batch POST; each of these
        /// helpers throws through LogError on a false VResult.
        /// </summary>
        private async Task SendProducts(List<Articoli> articoli)
        {
            var result = await PostRequestObject<List<Articoli>, PostResponse>(articoli, urlAddress + "/importdati/importarticoli");
            
            var errorString = "Could not send products. Error message: " + result.VKSegnalazioni + ".";
            
            LogError(result, errorString);
        }

        private async Task SendSuppliers(List<Fornitori> fornitori)
        {
            var result = await PostRequestObject<List<Fornitori>, PostResponse>(fornitori, urlAddress + "/importdati/importfornitori");
            
            var errorString = "Could not send suppliers. Message: " + result.VKSegnalazioni + ".";
            LogError(result, errorString);
        }
        
        private async Task SendBarcodes(List<BarcodeArticoli>  barcodes)
        {
            var result = await PostRequestObject<List<BarcodeArticoli>, PostResponse>(barcodes, urlAddress + "/importdati/importarticolibarcode");
            var errorString = "Could not send barcodes. Message: " + result.VKSegnalazioni + ".";
            LogError(result, errorString);

        }

        private async Task SendContacts(List<ClientiDestinazioni> clientiDestinazionis)
        {
            var result = await this.PostRequestObject<List<ClientiDestinazioni>, PostResponse>(clientiDestinazionis, urlAddress + "/importdati/importclientidestinazioni");
            var errorString = "Could not send contacts. Error message: " + result.VKSegnalazioni + ".";
            LogError(result, errorString);
        }
        
        /// <summary>
        /// Returns, as one list, the documents matching the request's type and date range.
        /// </summary>
        private async Task<List<DatiDocumento>> RequestDocuments(RequestDocumenti request)
        {
            return await PostRequestObject<RequestDocumenti, List<DatiDocumento>>(request, urlAddress + "/exportdati/documenti");
        }

        /// <summary>
        /// Throws rather than only logging: it writes the message at debug level and raises it when
        /// VResult is false, and does nothing otherwise.
        /// </summary>
        public void LogError(PostResponse result, string errorMessage)
        {
            if (!result.VResult)
            {
                LogHelper.LogDebug(errorMessage);
                throw new Exception(errorMessage);
            }
            
        }

        /// <summary>
        /// Posts one order-type document; a false VResult throws unless the remote message contains
        /// the existing-document text below, so a document sent again counts as done.
        /// </summary>
        public async Task SendOrders(DatiDocumento datiDocumento)
        {
            var result = await PostRequestObject<DatiDocumento, PostResponse>(datiDocumento,urlAddress + "/importdati/importdocumento");

            if (!result.VResult && !result.VKSegnalazioni.Contains("Documento già esistente con il numero impostato"))
            {
                var errorMessage = $"Could not send order {datiDocumento.Numero}. Message: {result.VKSegnalazioni}.";
                LogHelper.LogDebug(errorMessage);
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Every call opens a new HttpClient and sends the token as an access_token cookie. Null
        /// properties are left out of the JSON. A non-success status is only logged; the body is
        /// still deserialized, and only a null result throws, save an answer with no content (204),
        /// returned as null.
        /// </summary>
        public async Task<TResponse> PostRequestObject<TRequest, TResponse>(TRequest objectToSend, string url)
        {
            using (var client = new HttpClient())
            {
                // Asks for text/plain and, with identity encoding, for an uncompressed body.
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("text/plain"));
                client.DefaultRequestHeaders.Add("Accept-Encoding", "identity");
                client.DefaultRequestHeaders.Add("Cookie", "access_token=" + token);
                // For example, the null DataConsegna and DataRichiesta that ExportOrders sets
                // never appear in the order JSON.
                var requestJson = JsonConvert.SerializeObject(objectToSend, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                HttpContent requestContent = new StringContent(requestJson, Encoding.UTF8, "application/json");
                LogHelper.LogDebug("Sending object JSON: " + requestJson + ".");
                // Overwrites the content type StringContent set, leaving application/json without
                // its charset parameter.
                requestContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                var response = client.PostAsync(url, requestContent).Result;
                var json = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    LogHelper.LogDebug($"Error : {response.StatusCode}. {json}.");
                }
                LogHelper.LogDebug("Received response: " + json);
                var responseObject = JsonConvert.DeserializeObject<TResponse>(json);
                if (responseObject == null && response.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    var errorMessage =
                        "No response was received, or it could not be converted in the correct data type";
                    LogHelper.LogDebug(errorMessage);
                    throw new Exception(errorMessage);
                }

                return responseObject;
            }
        }

        
        /// <summary>
        /// Request body for the stock endpoint; Newtonsoft writes its one property as
        /// {"IdProdotto": code}.
        /// </summary>
        private struct StockRequest
        {
            public string IdProdotto { get; set; }
        }
    }
}
