// Stand-in for what the SQL Server database keeps from the movements: the yearly totals of MovementAggregates, one row
// per store, year, style, cause group (the movement's cause's), season and warehouse type, updated at each write of a movement.
namespace DevExpress.Xpo
{
    internal static partial class Handlers
    {
        static void RegisterStock() => Database.Triggers.Add(("Movements", (db, old, row) =>
        {
            Aggregate(db, old, -1);
            Aggregate(db, row, 1);
        }));

        static readonly string[] aggregateKeys = { "StoreId", "Year", "StyleId", "SeasonId", "WarehouseTypeId" };

        /// <summary>Adds (sign 1) or takes away (sign -1) a movement's quantity and values to its aggregate row.</summary>
        static void Aggregate(Database db, Dictionary<string, object> movement, int sign)
        {
            var group = movement?.GetValueOrDefault("CauseId") is object cause && db.Table("Causes").Rows.TryGetValue(cause, out var c) ? c.GetValueOrDefault("CauseGroupId") : null;
            if (group == null || movement.GetValueOrDefault("StoreId") == null || movement.GetValueOrDefault("StyleId") == null) return;
            var table = db.Table("MovementAggregates");
            var found = table.Rows.FirstOrDefault(r => Equals(r.Value.GetValueOrDefault("CauseGroupId"), group)
                && aggregateKeys.All(k => Equals(r.Value.GetValueOrDefault(k), movement.GetValueOrDefault(k))));
            var row = found.Value == null ? aggregateKeys.ToDictionary(k => k, movement.GetValueOrDefault) : Copy(found.Value);
            decimal Value(string column) => Convert.ToDecimal(movement.GetValueOrDefault(column) ?? 0m);
            row["CauseGroupId"] = group;
            row["Quantity"] = Int(row.GetValueOrDefault("Quantity")) + sign * (int)Value("Quantity");
            row["ValueVatIncluded"] = Convert.ToDecimal(row.GetValueOrDefault("ValueVatIncluded") ?? 0m) + sign * Value("Quantity") * Value("NetUnitValueVatIncluded");
            row["ValueVatExcluded"] = Convert.ToDecimal(row.GetValueOrDefault("ValueVatExcluded") ?? 0m) + sign * Value("Quantity") * Value("NetUnitValueVatExcluded");
            row["ModifyTime"] = DateTime.Now;
            if (found.Value == null) db.Insert(table, row); else db.Write(table, found.Key, row);
        }
    }
}
