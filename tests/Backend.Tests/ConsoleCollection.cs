using Xunit;

namespace Backend.Tests;

/// <summary>
/// Console runs change the process-wide working folder, from which the Web API's test host finds its content root,
/// so the console's tests run apart from the other collections.
/// </summary>
[CollectionDefinition("Console", DisableParallelization = true)]
public class ConsoleCollection { }
