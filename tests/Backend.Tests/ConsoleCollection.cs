using Xunit;

namespace Backend.Tests;

/// <summary>
/// Console runs change the process's working folder (ConsoleRun.Run), from which the Api tests' factories find the
/// Web API's content root, and they capture the process's Console.Out: so the Console tests run alone, after the others.
/// </summary>
[CollectionDefinition("Console", DisableParallelization = true)]
public class ConsoleCollection { }
