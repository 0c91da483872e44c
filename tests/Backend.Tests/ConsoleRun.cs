using System.Text.RegularExpressions;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>
/// README's layout in a temporary folder of its own: `data/MELRATRA.json` copied from the seed and the console's
/// settings in `004/`, the working folder of the runs, so the seed's `../data/connectors/...` folders land here too.
/// </summary>
public sealed class ConsoleRun
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N"));
    public string Folder => Path.Combine(Root, "004");
    public readonly string ConnectionString;

    public ConsoleRun()
    {
        Directory.CreateDirectory(Folder);
        Directory.CreateDirectory(Path.Combine(Root, "data"));
        File.Copy(Path.Combine(Repo.Root, "data", "MELRATRA.seed.json"), Path.Combine(Root, "data", "MELRATRA.json"));
        var settings = File.ReadAllText(Path.Combine(Repo.Root, "004_SydaBex", "appsettings.json"));
        File.WriteAllText(Path.Combine(Folder, "appsettings.json"), settings);
        var configured = Regex.Match(settings, "\"MELRATRAConnectionString\": \"([^\"]*)\"").Groups[1].Value;
        ConnectionString = Regex.Replace(configured, "AttachDbFilename=[^;]*", "AttachDbFilename=" + Path.Combine(Root, "data", "MELRATRA.json"));
    }

    /// <summary>`IposCoreApi args...` from the folder `004/`; returns what it printed.</summary>
    public string Run(params string[] args)
    {
        lock (Repo.WorkingFolder)
        {
            var previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Folder);
            try { return ConsoleStartTests.RunConsole(args); }
            finally { Directory.SetCurrentDirectory(previous); }
        }
    }

    public UnitOfWork Open() => new UnitOfWork(XpoDefault.GetDataLayer(ConnectionString, AutoCreateOption.SchemaAlreadyExists));

    /// <summary>Sets (or adds) the `StoreSetup` row of that name (and attribute), as a user would before a run.</summary>
    public void SetParameter(string name, string value, string attribute = null)
    {
        using var unitOfWork = Open();
        var row = unitOfWork.Query<StoreSetup>().FirstOrDefault(s => s.ParameterName == name && (attribute == null || s.ParameterAttribute == attribute))
            ?? new StoreSetup(unitOfWork) { ParameterName = name, ParameterAttribute = attribute };
        row.ParameterValue = value;
        unitOfWork.CommitChanges();
    }
}

public static class Repo
{
    /// <summary>The folder of Backend.sln, above the tests' output folder.</summary>
    public static readonly string Root = FindRoot();

    /// <summary>Held while a test works in another folder: the working folder is process-wide.</summary>
    public static readonly object WorkingFolder = new();

    static string FindRoot()
    {
        var folder = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(folder.FullName, "Backend.sln"))) folder = folder.Parent;
        return folder.FullName;
    }
}
