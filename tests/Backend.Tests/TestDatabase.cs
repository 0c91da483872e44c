using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace Backend.Tests;

/// <summary>A database of its own for each test: the stand-in keeps one in memory per catalog.</summary>
public static class TestDatabase
{
    public static string NewConnectionString() =>
        $"XpoProvider=MSSqlServer;Data Source=localhost;Initial Catalog=T{Guid.NewGuid():N};User ID=ipos;Password=ipos";

    public static UnitOfWork Open(string connectionString) =>
        new UnitOfWork(XpoDefault.GetDataLayer(connectionString, AutoCreateOption.SchemaAlreadyExists));
}
