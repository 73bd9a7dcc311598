using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the host's scenes in this process against the stand-in server on a loopback port,
// with the standard output (the game's prints and the server's log) kept to be read.
public abstract class GameTest
{
    static readonly StringWriter output = Start();
    int mark;

    static StringWriter Start()
    {
        WebApplication server = StandInServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
        server.Start();
        Environment.SetEnvironmentVariable("WWW_BASE", server.Urls.First());
        StringWriter w = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(w));
        return w;
    }

    // A new host run of scene; with prefs, on a new PlayerPrefs file holding them.
    protected void Load(string scene, string prefs = null)
    {
        mark = output.ToString().Length;
        if (prefs != null)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, prefs);
            Environment.SetEnvironmentVariable("PLAYERPREFS", file);
        }
        Host.Load(scene);
    }

    protected string Output { get { return output.ToString().Substring(mark); } }

    protected static void Do(params string[] lines) { foreach (string line in lines) Host.Command(line); }

    protected static GameObject Obj(string name) { return Host.Find(name); }

    protected static string Text(string name) { return Obj(name).GetComponent<TextMesh>().text; }

    // Runs action with every request sent to a closed port, as when the server is down.
    protected static void ServerDown(Action action)
    {
        string url = Environment.GetEnvironmentVariable("WWW_BASE");
        Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:1");
        try { action(); }
        finally { Environment.SetEnvironmentVariable("WWW_BASE", url); }
    }
}
