using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs game code with the console captured.</summary>
public static class Host
{
    static readonly object gate = new object();

    public static string Capture(Action action)
    {
        lock (gate)
        {
            TextWriter old = Console.Out;
            StringWriter w = new StringWriter();
            Console.SetOut(w);
            try { action(); } finally { Console.SetOut(old); }
            return w.ToString();
        }
    }
}
