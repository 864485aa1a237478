using System.IO;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Runs the example from "MainMenu" on the commands, one a line, and returns what it printed.
    public static string Run (params string[] commands)
    {
        StringWriter output = new StringWriter();
        Example.Run(new StringReader(string.Join("\n", commands)), output);
        return output.ToString();
    }
}
