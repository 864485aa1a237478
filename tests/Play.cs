using System.IO;
using UnityEngine;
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

    // Goes on with the scene that the last run left.
    public static string Then (params string[] commands)
    {
        StringWriter output = new StringWriter();
        Example.Commands(new StringReader(string.Join("\n", commands)), output);
        return output.ToString();
    }

    public static void Place (string box, float x, float y, float z)
    {
        GameObject.Find(box).transform.position = new Vector3(x, y, z);
    }
}
