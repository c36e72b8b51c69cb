using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine (no scene, no prefs, the clock at zero) and plays the
/// game through the host's own commands, reading what they print.
/// </summary>
public abstract class EngineTest : IDisposable
{
    readonly StringWriter log = new StringWriter();

    protected EngineTest()
    {
        Engine.Reset();
        Console.SetOut(log);
    }

    /// <summary>No test's play logs an error or an exception.</summary>
    public void Dispose()
    {
        Assert.DoesNotContain("Error:", log.ToString());
    }

    /// <summary>Registers the scene table and loads build index 0, as the host starts.</summary>
    protected string Start()
    {
        return Capture(Host.Start);
    }

    protected string Play(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, Host.Execute));
    }

    string Capture(Action action)
    {
        int from = log.GetStringBuilder().Length;
        action();
        return log.ToString().Substring(from);
    }
    protected static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    protected static bool Active(string name)
    {
        return Host.Find(name).activeInHierarchy;
    }

    /// <summary>A private field of a script, as the inspector's debug view shows it.</summary>
    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
    }

    /// <summary>Runs frames until the condition holds; false if it never does within max frames.</summary>
    protected static bool RunUntil(Func<bool> condition, int maxFrames)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition())
            {
                return true;
            }
            Engine.RunFrame();
        }
        return condition();
    }

    protected static string Label(string name)
    {
        return Get<UnityEngine.UI.Text>(name).text;
    }
}
