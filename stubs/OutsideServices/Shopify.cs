// Stand-in for the Shopify shop whose Admin REST API the Shopify connector (partner SHPAP, and the Web API's Shopify
// webhooks) calls through ShopifySharp: /shopify/admin/api/{version}/….json, behind the access token of its settings.
// It keeps the customers (with their addresses and metafields), orders, products (with their variants and inventory
// items), inventory levels and gift cards (with their adjustments) that it is sent; it starts with one location.
// /shopify is the shop of the seed's settings; /shopify/{name} is a shop of its own for each name.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.WebUtilities;

namespace OutsideServices;

public static class Shopify
{
    static readonly object gate = new();
    static long lastId = 7_000_000_000_000;
    static readonly Dictionary<string, Store> shops = new();
    /// <summary>The shop of the call being answered (one call at a time).</summary>
    static Store s;

    sealed class Store
    {
        public readonly List<JsonObject> customers = new(), metafields = new(), orders = new(), products = new(), levels = new(), giftCards = new(), adjustments = new();
        public readonly JsonObject location = new() { ["id"] = ++lastId, ["name"] = "Shop", ["active"] = true };
        public long lastOrderNumber = 1000;
    }

    /// <summary>The shop at /shopify, and one more at each /shopify/{name} (each test uses a shop of its own).</summary>
    public static void Map(WebApplication app)
    {
        Map(app, app.MapGroup("/shopify/admin/api/{version}"));
        Map(app, app.MapGroup("/shopify/{shop}/admin/api/{version}"));
    }

    static void Map(WebApplication app, RouteGroupBuilder shop)
    {
        var token = app.Configuration["Shopify:AccessToken"];
        shop.AddEndpointFilter(async (context, next) =>
        {
            if (context.HttpContext.Request.Headers["X-Shopify-Access-Token"] != token)
                return Results.Json(new JsonObject { ["errors"] = "[API] Invalid API key or access token (unrecognized login or wrong password)" }, statusCode: 401);
            // Calls are answered one at a time and are never limited. The Shopify Admin REST API
            // meters calls, sends the X-Shopify-Shop-Api-Call-Limit header and answers 429 when
            // the bucket is full, which this stub never does.
            lock (gate)
            {
                var name = context.HttpContext.GetRouteValue("shop") as string ?? "";
                s = shops.TryGetValue(name, out var found) ? found : shops[name] = new Store();
                return next(context).AsTask().GetAwaiter().GetResult();
            }
        });

        shop.MapPost("/customers.json", (JsonObject body) => SaveCustomer(new JsonObject(), body["customer"].AsObject()));
        shop.MapGet("/customers/{id:long}.json", (long id) => Find(s.customers, id) is { } c ? One("customer", c) : NotFound());
        shop.MapPut("/customers/{id:long}.json", (long id, JsonObject body) => Find(s.customers, id) is { } c ? SaveCustomer(c, body["customer"].AsObject()) : NotFound());
        shop.MapGet("/customers/search.json", (HttpContext http) => Page(http, "customers", q => s.customers.Where(c => Matches(c, q("query")))));
        shop.MapPut("/customers/{id:long}/addresses/{addressId:long}.json", (long id, long addressId, JsonObject body) =>
        {
            var customer = Find(s.customers, id);
            var address = customer?["addresses"].AsArray().FirstOrDefault(a => Id(a) == addressId);
            if (address == null) return NotFound();
            Merge(address.AsObject(), body["address"].AsObject());
            if ((bool?)address["default"] == true)
                foreach (var other in customer["addresses"].AsArray()) other["default"] = other == address;
            SaveCustomer(customer, new JsonObject());
            return One("customer_address", address);
        });
        shop.MapGet("/customers/{id:long}/metafields.json", (HttpContext http, long id) =>
            Find(s.customers, id) == null ? NotFound() : Page(http, "metafields", q => s.metafields.Where(m => (long)m["owner_id"] == id)));
        shop.MapPost("/customers/{id:long}/metafields.json", (long id, JsonObject body) =>
        {
            if (Find(s.customers, id) == null) return NotFound();
            var sent = body["metafield"].AsObject();
            var value = sent["value"];
            if (string.IsNullOrEmpty((string)sent["namespace"]) || string.IsNullOrEmpty((string)sent["key"]) || string.IsNullOrEmpty((string)sent["type"]))
                return Refused("metafield", "namespace, key and type are required");
            if (value == null || value.ToString() == "") return Refused("value", "can't be blank");
            // Only number_integer values are checked here. Shopify checks a value against each of
            // its types, such as boolean, json or date.
            if ((string)sent["type"] == "number_integer" && !long.TryParse(value.ToString(), out _)) return Refused("value", "must be an integer");
            // A metafield of the same namespace and key on the same customer is updated in place.
            var metafield = s.metafields.FirstOrDefault(m => (long)m["owner_id"] == id && (string)m["namespace"] == (string)sent["namespace"] && (string)m["key"] == (string)sent["key"]);
            if (metafield == null) s.metafields.Add(metafield = New(new JsonObject { ["owner_id"] = id, ["owner_resource"] = "customer" }));
            Merge(metafield, sent);
            return One("metafield", Touch(metafield));
        });

        shop.MapPost("/orders.json", (JsonObject body) => CreateOrder(body["order"].AsObject()));
        shop.MapGet("/orders/{id:long}.json", (long id) => Find(s.orders, id) is { } o ? One("order", OrderOut(o)) : NotFound());
        // Only created_at_min and status filter the list here. Shopify's other order filters, such
        // as updated_at_min, created_at_max, since_id or ids, are carried along but ignored.
        shop.MapGet("/orders.json", (HttpContext http) => Page(http, "orders", q => s.orders
            .Where(o => q("created_at_min") == null || Time(o["created_at"]) >= DateTimeOffset.Parse(q("created_at_min"), CultureInfo.InvariantCulture))
            .Where(o => (q("status") ?? "open") switch
            {
                "any" => true,
                "closed" => o["closed_at"] != null,
                "cancelled" => o["cancelled_at"] != null,
                _ => o["closed_at"] == null && o["cancelled_at"] == null,
            })
            .Select(OrderOut)));

        shop.MapPost("/products.json", (JsonObject body) => SaveProduct(new JsonObject(), body["product"].AsObject()));
        shop.MapGet("/products/{id:long}.json", (long id) => Find(s.products, id) is { } p ? One("product", p) : NotFound());
        shop.MapPut("/products/{id:long}.json", (long id, JsonObject body) => Find(s.products, id) is { } p ? SaveProduct(p, body["product"].AsObject()) : NotFound());
        // Only status filters products here. Shopify's other filters, such as ids, title, vendor
        // or product_type, are ignored.
        shop.MapGet("/products.json", (HttpContext http) => Page(http, "products", q => s.products
            .Where(p => q("status") == null || string.Equals((string)p["status"], q("status"), StringComparison.OrdinalIgnoreCase))));
        shop.MapGet("/variants/{id:long}.json", (long id) => Variants().FirstOrDefault(v => Id(v) == id) is { } v ? One("variant", v) : NotFound());

        shop.MapGet("/locations.json", (HttpContext http) => Page(http, "locations", q => new[] { s.location }));
        shop.MapGet("/inventory_levels.json", (HttpContext http) =>
        {
            if (http.Request.Query["inventory_item_ids"].Count == 0 && http.Request.Query["location_ids"].Count == 0)
                return Refused("base", "inventory_item_ids or location_ids must be given");
            return Page(http, "inventory_levels", q => s.levels
                .Where(l => q("inventory_item_ids") == null || q("inventory_item_ids").Split(',').Contains(l["inventory_item_id"].ToString()))
                .Where(l => q("location_ids") == null || q("location_ids").Split(',').Contains(l["location_id"].ToString())));
        });
        shop.MapPost("/inventory_levels/set.json", (JsonObject body) =>
        {
            long item = (long)body["inventory_item_id"], at = (long)body["location_id"];
            if (at != Id(s.location)) return Refused("location_id", "not found");
            if (!Variants().Any(v => (long)v["inventory_item_id"] == item)) return Refused("inventory_item_id", "not found");
            var level = s.levels.FirstOrDefault(l => (long)l["inventory_item_id"] == item && (long)l["location_id"] == at);
            if (level == null) s.levels.Add(level = new JsonObject { ["inventory_item_id"] = item, ["location_id"] = at });
            level["available"] = (long)body["available"];
            level["updated_at"] = Now();
            return One("inventory_level", level);
        });

        shop.MapPost("/gift_cards.json", (JsonObject body) =>
        {
            var sent = body["gift_card"].AsObject();
            var code = (string)sent["code"] ?? Guid.NewGuid().ToString("N")[..16];
            if (code.Length < 8 || code.Length > 20) return Refused("code", "must be 8 to 20 characters");
            if (s.giftCards.Any(g => string.Equals((string)g["code"], code, StringComparison.OrdinalIgnoreCase))) return Refused("code", "has already been taken");
            if (!(Money(sent["initial_value"]) > 0)) return Refused("initial_value", "must be greater than 0");
            var card = New(new JsonObject());
            Merge(card, sent, "balance");
            card["code"] = code;
            card["balance"] = Text(Money(sent["initial_value"]));
            // A card sent without a currency gets EUR, whereas Shopify gives it the shop's
            // currency.
            card["currency"] ??= "EUR";
            s.giftCards.Add(card);
            return One("gift_card", Touch(card));
        });
        shop.MapGet("/gift_cards/search.json", (HttpContext http) => Page(http, "gift_cards", q => s.giftCards.Where(g => Matches(g, q("query")))));
        shop.MapGet("/gift_cards/{id:long}/adjustments.json", (HttpContext http, long id) =>
            Find(s.giftCards, id) == null ? NotFound() : Page(http, "adjustments", q => s.adjustments.Where(a => (long)a["gift_card_id"] == id)));
        shop.MapPost("/gift_cards/{id:long}/adjustments.json", (long id, JsonObject body) =>
        {
            var card = Find(s.giftCards, id);
            if (card == null) return NotFound();
            var amount = Money(body["adjustment"]["amount"]);
            if (amount is null or 0) return Refused("amount", "must not be 0");
            if (Money(card["balance"]) + amount < 0) return Refused("amount", "exceeds the balance");
            card["balance"] = Text(Money(card["balance"]) + amount);
            Touch(card);
            var adjustment = New(new JsonObject { ["gift_card_id"] = id, ["amount"] = Text(amount), ["note"] = body["adjustment"]["note"]?.DeepClone() });
            s.adjustments.Add(adjustment);
            return One("adjustment", adjustment);
        });
    }

    /// <summary>
    /// Creates or updates a customer: a new email must not be another customer's; addresses sent with an id update that
    /// address, without one they are added; one address is the default, copied into default_address.
    /// </summary>
    static IResult SaveCustomer(JsonObject customer, JsonObject sent)
    {
        var email = (string)sent["email"];
        // Only the email is checked for duplicates, whereas Shopify also refuses a phone number
        // that another customer already has.
        if (email != null && s.customers.Any(c => c != customer && string.Equals((string)c["email"], email, StringComparison.OrdinalIgnoreCase)))
            return Refused("email", "has already been taken");
        if (customer["id"] == null) s.customers.Add(New(customer));
        Merge(customer, sent, "addresses", "default_address");
        var addresses = customer["addresses"] as JsonArray ?? (JsonArray)(customer["addresses"] = new JsonArray());
        foreach (var address in (sent["addresses"] as JsonArray ?? new JsonArray()).Select(a => a.AsObject()))
        {
            var kept = addresses.Select(a => a.AsObject()).FirstOrDefault(a => address["id"] != null && Id(a) == Id(address));
            if (kept == null) addresses.Add(kept = new JsonObject { ["id"] = ++lastId, ["customer_id"] = Id(customer) });
            Merge(kept, address);
        }
        var main = addresses.FirstOrDefault(a => (bool?)a["default"] == true) ?? addresses.FirstOrDefault();
        foreach (var address in addresses) address["default"] = address == main;
        customer["default_address"] = main?.DeepClone();
        customer["email_marketing_consent"] ??= new JsonObject { ["state"] = "not_subscribed", ["opt_in_level"] = "single_opt_in" };
        if (customer["phone"] != null) customer["sms_marketing_consent"] ??= new JsonObject { ["state"] = "not_subscribed", ["opt_in_level"] = "single_opt_in" };
        return One("customer", Touch(customer));
    }

    /// <summary>
    /// An order of the shop's own customers and variants (a line's name and price default to its variant's); the shop
    /// numbers it and computes its totals; the lines of its fulfillments and refunds are its own lines.
    /// </summary>
    static IResult CreateOrder(JsonObject sent)
    {
        if (sent["customer"]?["id"] is { } customerId && Find(s.customers, (long)customerId) == null) return Refused("customer", "not found");
        if (sent["line_items"] is not JsonArray { Count: > 0 } lines) return Refused("line_items", "can't be blank");
        foreach (var line in lines.Select(l => l.AsObject()))
        {
            if (line["variant_id"] is { } variantId)
            {
                var variant = Variants().FirstOrDefault(v => Id(v) == (long)variantId);
                if (variant == null) return Refused("line_items", $"variant {variantId} not found");
                var product = s.products.First(p => p["variants"].AsArray().Contains(variant));
                line["name"] ??= $"{product["title"]} - {variant["title"]}";
                line["price"] ??= variant["price"]?.DeepClone();
            }
            line["id"] = ++lastId;
            line["quantity"] ??= 1;
            line["price"] = Text(Money(line["price"]) ?? 0);
            line["tax_lines"] ??= new JsonArray();
            line["discount_allocations"] ??= new JsonArray();
        }
        var order = New(sent.DeepClone().AsObject());
        decimal total = lines.Sum(l => Money(l["price"]).Value * (int)l["quantity"]);
        decimal discounts = lines.SelectMany(l => l["discount_allocations"].AsArray()).Sum(d => Money(d["amount"]) ?? 0);
        order["order_number"] = ++s.lastOrderNumber;
        order["name"] = "#" + s.lastOrderNumber;
        order["total_line_items_price"] = Text(total);
        order["current_total_discounts"] = Text(discounts);
        // Of the order's totals, only these three are computed. Shopify also computes total_price,
        // subtotal_price, total_tax and the like, which here stay as sent or are absent.
        order["current_subtotal_price"] = Text(total - discounts);
        order["currency"] ??= "EUR";
        foreach (var key in new[] { "fulfillments", "refunds" })
            foreach (var item in (JsonArray)(order[key] ??= new JsonArray()))
            {
                item["id"] ??= ++lastId;
                item["created_at"] ??= Now();
            }
        // A fulfillment's lines are the order's lines of the variants fulfilled, in the quantities fulfilled.
        foreach (var fulfilled in order["fulfillments"].AsArray().SelectMany(f => f["line_items"]?.AsArray() ?? new JsonArray()))
        {
            var line = order["line_items"].AsArray().FirstOrDefault(l => (long?)l["variant_id"] == (long?)fulfilled["variant_id"]);
            if (line == null) return Refused("fulfillments", "line items must be the order's");
            foreach (var (key, value) in line.AsObject().Where(p => p.Key != "quantity" || fulfilled["quantity"] == null))
                fulfilled[key] = value?.DeepClone();
        }
        // A refund's lines name the order's lines of the variants refunded (line_item_id and line_item).
        foreach (var refunded in order["refunds"].AsArray().SelectMany(r => r["refund_line_items"]?.AsArray() ?? new JsonArray()))
        {
            var line = order["line_items"].AsArray().FirstOrDefault(l => (long?)l["variant_id"] == (long?)refunded["line_item"]?["variant_id"]);
            if (line == null) return Refused("refunds", "line items must be the order's");
            refunded["line_item_id"] = line["id"]?.DeepClone();
            refunded["line_item"] = line.DeepClone();
        }
        s.orders.Add(order);
        return One("order", OrderOut(Touch(order)));
    }

    /// <summary>The order as the shop gives it: with its customer as the shop has the customer now.</summary>
    static JsonObject OrderOut(JsonObject order)
    {
        var copy = order.DeepClone().AsObject();
        if (Find(s.customers, (long?)order["customer"]?["id"] ?? 0) is { } customer)
        {
            copy["customer"] = customer.DeepClone();
            copy["customer"].AsObject().Remove("addresses");
        }
        return copy;
    }

    /// <summary>
    /// Creates or updates a product (a new one needs a title). When variants are sent they are the product's variants:
    /// those with an id are updated, the others added, each new one with an inventory item stocked at the location;
    /// variants left out are deleted with their stock. A variant's title is its options.
    /// </summary>
    static IResult SaveProduct(JsonObject product, JsonObject sent)
    {
        if (product["id"] == null && string.IsNullOrWhiteSpace((string)sent["title"])) return Refused("title", "can't be blank");
        if (product["id"] == null) s.products.Add(New(product));
        Merge(product, sent, "variants");
        product["status"] ??= "active";
        // A product sent without variants keeps none here, whereas Shopify gives a new product a
        // Default Title variant of its own.
        if (sent["variants"] is JsonArray sentVariants)
        {
            var old = product["variants"] as JsonArray ?? new JsonArray();
            var variants = new JsonArray();
            foreach (var variant in sentVariants.Select(v => v.AsObject()))
            {
                var kept = old.Select(v => v.AsObject()).FirstOrDefault(v => variant["id"] != null && Id(v) == Id(variant));
                if (kept == null)
                {
                    var item = ++lastId;
                    kept = New(new JsonObject { ["product_id"] = Id(product), ["inventory_item_id"] = item });
                    s.levels.Add(new JsonObject { ["inventory_item_id"] = item, ["location_id"] = Id(s.location), ["available"] = 0, ["updated_at"] = Now() });
                }
                else old.Remove(kept);
                Merge(kept, variant, "product_id", "inventory_item_id");
                kept["price"] = Text(Money(kept["price"]));
                var options = new[] { "option1", "option2", "option3" }.Select(o => (string)kept[o]).Where(o => o != null).ToList();
                kept["title"] = options.Count > 0 ? string.Join(" / ", options) : "Default Title";
                variants.Add(Touch(kept));
            }
            var gone = old.Select(v => v["inventory_item_id"].ToString()).ToList();
            s.levels.RemoveAll(l => gone.Contains(l["inventory_item_id"].ToString()));
            product["variants"] = variants;
        }
        return One("product", Touch(product));
    }

    /// <summary>
    /// One page of a list: the filters of the first call are carried, with the last id given, in the page_info of the
    /// Link header's next page; a call with page_info takes only limit and fields besides it.
    /// </summary>
    static IResult Page(HttpContext http, string rootKey, Func<Func<string, string>, IEnumerable<JsonObject>> find)
    {
        var query = http.Request.Query;
        string filters = string.Join("&", query.Where(p => p.Key is not ("limit" or "fields")).Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
        long after = 0;
        if (query.ContainsKey("page_info"))
        {
            if (query.Keys.Any(k => k is not ("page_info" or "limit" or "fields")))
                return Results.Json(new JsonObject { ["errors"] = "page_info: only limit and fields may be given with it" }, statusCode: 400);
            var state = Encoding.UTF8.GetString(WebEncoders.Base64UrlDecode(query["page_info"]));
            after = long.Parse(state[..state.IndexOf('|')]);
            filters = state[(state.IndexOf('|') + 1)..];
        }
        int limit = query.ContainsKey("limit") ? int.Parse(query["limit"]) : 50;
        if (limit < 1 || limit > 250) return Results.Json(new JsonObject { ["errors"] = "limit: must be 1 to 250" }, statusCode: 400);
        var parsed = QueryHelpers.ParseQuery(filters);
        var items = find(name => parsed.TryGetValue(name, out var v) ? v.ToString() : null).Where(i => i["id"] == null || Id(i) > after).OrderBy(i => i["id"] == null ? 0 : Id(i)).ToList();
        if (items.Count > limit)
        {
            var next = WebEncoders.Base64UrlEncode(Encoding.UTF8.GetBytes(Id(items[limit - 1]) + "|" + filters));
            // Only a next link is sent, whereas Shopify also sends a rel="previous" link on each
            // page after the first.
            http.Response.Headers["Link"] = $"<{http.Request.Scheme}://{http.Request.Host}{http.Request.PathBase}{http.Request.Path}?limit={limit}&page_info={next}>; rel=\"next\"";
        }
        var fields = query.ContainsKey("fields") ? query["fields"].ToString().Split(',') : null;
        var page = items.Take(limit).Select(i => fields == null ? i.DeepClone() : new JsonObject(fields.Where(i.ContainsKey).Select(f => KeyValuePair.Create(f, i[f]?.DeepClone()))));
        return Results.Json(new JsonObject { [rootKey] = new JsonArray(page.ToArray()) });
    }

    /// <summary>A search query of the forms the connector sends: "email:=='a@b.c'", "updated_at:>'2024-03-05T14:30:00+01:00'".</summary>
    static bool Matches(JsonObject item, string query)
    {
        if (string.IsNullOrEmpty(query)) return true;
        // Only one field term is understood here. Shopify's search also takes several terms, free
        // text, and AND or OR, and such a query matches nothing here.
        var m = Regex.Match(query, @"^(\w+):(>=|<=|>|<|==|=)?'?([^']*)'?$");
        if (!m.Success) return false;
        var value = item[m.Groups[1].Value]?.ToString();
        if (m.Groups[2].Value is "" or "=" or "==") return string.Equals(value, m.Groups[3].Value, StringComparison.OrdinalIgnoreCase);
        if (value == null) return false;
        int c = Time(value).CompareTo(Time(m.Groups[3].Value));
        return m.Groups[2].Value switch { ">" => c > 0, ">=" => c >= 0, "<" => c < 0, _ => c <= 0 };
    }

    static IEnumerable<JsonObject> Variants() => s.products.SelectMany(p => p["variants"] as JsonArray ?? new JsonArray()).Select(v => v.AsObject());

    static JsonObject New(JsonObject item)
    {
        item["id"] = ++lastId;
        item["created_at"] = Now();
        return item;
    }

    static JsonObject Touch(JsonObject item)
    {
        item["updated_at"] = Now();
        return item;
    }

    /// <summary>Copies what was sent over the record, but not its id, the shop's times or the keys named.</summary>
    static void Merge(JsonObject record, JsonObject sent, params string[] kept)
    {
        foreach (var (key, value) in sent.Where(p => p.Key is not ("id" or "created_at" or "updated_at") && !kept.Contains(p.Key)).ToList())
            record[key] = value?.DeepClone();
    }

    static JsonObject Find(List<JsonObject> list, long id) => list.FirstOrDefault(i => Id(i) == id);
    static long Id(JsonNode item) => (long)item["id"];
    static string Now() => DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
    static DateTimeOffset Time(object value) => DateTimeOffset.Parse(value.ToString(), CultureInfo.InvariantCulture);
    static decimal? Money(JsonNode value) => value == null ? null : decimal.Parse(value.ToString(), CultureInfo.InvariantCulture);
    static string Text(decimal? amount) => amount?.ToString("0.00", CultureInfo.InvariantCulture);
    static IResult One(string rootKey, JsonNode item) => Results.Json(new JsonObject { [rootKey] = item.DeepClone() });
    static IResult NotFound() => Results.Json(new JsonObject { ["errors"] = "Not Found" }, statusCode: 404);
    static IResult Refused(string field, string message) => Results.Json(new JsonObject { ["errors"] = new JsonObject { [field] = new JsonArray(message) } }, statusCode: 422);
}
