using System.Runtime.CompilerServices;
using GalneLor.Global;
using Xunit;

// AALGlobal is the program's static state: tests that set it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalneLor.Tests;

internal static class TestSetup
{
    // The log is opened once, on the first log call, with the trace level of that moment (the start sets it from
    // the command line): the tests run with the log off.
    [ModuleInitializer]
    internal static void LogOff() => AALGlobal.GLLogFileTraceLevel = 0;
}
