using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host afresh, as a new run of the game, with its saved data in a file of its
// own; the scripts' static settings go back to their first values.
public abstract class HostTest : IDisposable
{
    protected readonly string SavePath = Path.Combine(Path.GetTempPath(), "laser-test-" + Guid.NewGuid() + ".json");

    protected HostTest()
    {
        NewRun();
    }

    // Common's settings as a new process has them.
    private static readonly Dictionary<FieldInfo, object> FirstSettings = typeof(Common)
        .GetFields(BindingFlags.Static | BindingFlags.Public).Where(f => !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

    // The player starts the game again on the same saved data.
    protected void NewRun()
    {
        foreach (var setting in FirstSettings)
            setting.Key.SetValue(null, setting.Value);
        Host.Boot(SavePath);
    }

    public void Dispose()
    {
        File.Delete(SavePath);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Host.Run(command);
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static bool Shown(string name)
    {
        return Find(name) != null;
    }

    protected static bool Logged(string text)
    {
        return Engine.Logs.Any(line => line.Contains(text));
    }
}
