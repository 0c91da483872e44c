using System.Reflection;
using Xunit;

namespace Backend.Tests;

[Collection("Console")]
public class ConsoleStartTests
{
    internal static string RunConsole(params string[] args)
    {
        var output = new StringWriter();
        var previous = Console.Out;
        Console.SetOut(output);
        try { typeof(SydaBex.Program).Assembly.EntryPoint.Invoke(null, new object[] { args }); }
        finally { Console.SetOut(previous); }
        return output.ToString();
    }

    [Fact]
    public void OneArgumentPrintsTheUsageErrorAndStillFinishes()
    {
        var output = RunConsole("JALMEMEX");
        Assert.Contains("Missing OperationType argument", output);
        Assert.Contains("FINISHED PROCESS", output.Split('\n').Select(l => l.TrimEnd()));
    }

    [Fact]
    public void TwoArgumentsStartNormally()
    {
        var output = RunConsole("JALMEMEX", "EXPORT-MOVEMENTS");
        Assert.StartsWith("Starting process", output);
        Assert.DoesNotContain("Missing OperationType argument", output);
        Assert.Contains("FINISHED PROCESS", output.Split('\n').Select(l => l.TrimEnd()));
    }
}
