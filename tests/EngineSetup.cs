using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine (no scene, no prefs, the clock at zero) and plays the
/// game through the host's own commands, reading what they print.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
    }

    /// <summary>Registers the scene table and loads build index 0, as the host starts.</summary>
    protected static string Start()
    {
        return Capture(Host.Start);
    }

    protected static string Play(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, Host.Execute));
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Error:", output.ToString());
        return output.ToString();
    }

    protected static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    protected static bool Active(string name)
    {
        return Host.Find(name).activeInHierarchy;
    }

    protected static string Label(string name)
    {
        return Get<UnityEngine.UI.Text>(name).text;
    }
}
