using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example host, as `dotnet run --project example` does, on a fresh load of the game's
// assemblies, so that each run starts with new statics, as a new start of the program would.
static class Game
{
    class FreshLoad : AssemblyLoadContext
    {
        public FreshLoad() : base(true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            if (name.Name != "UnityEngine" && name.Name != "Game" && name.Name != "Example")
                return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }

    public static string NewDataFolder()
    {
        return Directory.CreateTempSubdirectory("dressup").FullName;
    }

    public static string Play(params string[] commands)
    {
        return PlayIn(NewDataFolder(), null, commands);
    }

    // before gets the stand-in engine's assembly of this run, for a test's own calls into it.
    public static string PlayIn(string dataFolder, Action<Assembly> before, params string[] commands)
    {
        FreshLoad load = new FreshLoad();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            if (before != null)
                before(load.LoadFromAssemblyName(new AssemblyName("UnityEngine")));
            load.LoadFromAssemblyName(new AssemblyName("Example")).GetType("Program").GetMethod("Run")
                .Invoke(null, new object[] { dataFolder, new StringReader(string.Join("\n", commands)) });
        }
        finally
        {
            Console.SetOut(console);
            load.Unload();
        }
        Assert.DoesNotContain("exception", output.ToString());
        return output.ToString();
    }

    // Opens an item category, turns its pages forward, then types the rest.
    public static string[] Pages(string category, int pages, params string[] then)
    {
        return new[] { "click Category" + category + "Btn" }.Concat(Enumerable.Repeat("click MenuItemsPageRightBtn", pages)).Concat(then).ToArray();
    }

    // What the game printed after the last time this command was typed, up to the next command.
    public static string After(string output, string command)
    {
        string text = output.Substring(output.LastIndexOf("> " + command + "\n") + command.Length + 3);
        int next = text.IndexOf("> ");
        return next < 0 ? text : text.Substring(0, next);
    }
}
