using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the console player in this process, as a fresh program start: the game's and the
/// stand-ins' statics are reset first, then the commands are played against a data folder that
/// lasts for the test.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    public string Output = string.Empty;

    public string SaveFile { get { return Path.Combine(DataDir, "Documents", "save_data.dat"); } }

    /// <summary>
    /// Starts the program anew. The setup, when given, runs after the reset and before the first
    /// scene, with the game's globals created, as if earlier play had left that state.
    /// </summary>
    public string Play(string commands, string[] options = null, Action setup = null)
    {
        ResetStatics(typeof(UGlobal).Assembly);
        ResetStatics(typeof(Host).Assembly);
        if (setup != null)
        {
            UGlobal.Create();
            setup();
        }

        List<string> args = new List<string>(options ?? new string[0]) { "--data", DataDir };
        StringWriter output = new StringWriter();
        Program.Run(args.ToArray(), new StringReader(commands), output);
        Output = output.ToString();
        return Output;
    }

    public string[] Lines { get { return Output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray(); } }

    /// <summary>
    /// The text of a label as the screen command printed it last.
    /// </summary>
    public string Label(string name)
    {
        string line = Lines.Last(l => l.StartsWith(name + " ") && l.Contains(" text=\""));
        int start = line.IndexOf(" text=\"") + 7;
        return line.Substring(start, line.LastIndexOf('"') - start);
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    static void ResetStatics(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.Name.StartsWith("<")) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral || f.IsInitOnly) continue;
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            if (type.TypeInitializer == null) continue;
            // The runtime runs a static constructor once; a call emitted by hand runs it again.
            DynamicMethod rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            ((Action)rerun.CreateDelegate(typeof(Action)))();
        }
    }

    public void Dispose()
    {
        if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
    }
}
