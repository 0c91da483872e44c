/*
 * Runs the console program inside the test process by invoking its assembly's entry point with
 * given arguments while capturing Console.Out, and checks that a missing operation, an unknown
 * partner and a known partner with an unknown operation each print their message and still end
 * with FINISHED PROCESS.
 */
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
        // As at a new process's start: NLog's own file, whatever a connector of an earlier run or test loaded since.
        NLog.LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(Path.Combine(AppContext.BaseDirectory, "NLog.config"));
        // Main gets the string array as its one argument, and finally restores the old Console.Out
        // even when the program throws.
        try { typeof(SydaBex.Program).Assembly.EntryPoint.Invoke(null, new object[] { args }); }
        finally { Console.SetOut(previous); }
        return output.ToString();
    }

    [Fact]
    public void OneArgumentPrintsTheUsageErrorAndStillFinishes()
    {
        var output = RunConsole("JALMEMEX");
        Assert.Contains("Missing OperationType argument", output);
        // Lines are trimmed because Assert.Contains on a sequence needs an exact match, and a
        // Windows newline would leave a carriage return on each line.
        Assert.Contains("FINISHED PROCESS", output.Split('\n').Select(l => l.TrimEnd()));
    }

    [Fact]
    public void AnUnknownPartnerIsReportedAndTheRunStillFinishes()
    {
        var output = RunConsole("NOBODY", "EXPORT-ALL");
        Assert.Contains("Unknown Partner NOBODY", output);
        Assert.Contains("FINISHED PROCESS", output.Split('\n').Select(l => l.TrimEnd()));
    }

    [Fact]
    public void AKnownPartnerHandsTheOperationToItsConnectorsOwnSwitch()
    {
        var output = RunConsole("web", "EXPORT-NOTHING");
        Assert.DoesNotContain("Unknown Partner", output);
        Assert.Contains("No operation type set.", output);
        Assert.Contains("FINISHED PROCESS", output.Split('\n').Select(l => l.TrimEnd()));
    }
}
