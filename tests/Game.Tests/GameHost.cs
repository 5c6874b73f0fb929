// Runs the host example as the README says, in a process of its own with a save folder of its
// own, feeds it commands and hands back what it printed, one section per command.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

public sealed class GameHost
{
    public readonly string SaveDir = Directory.CreateTempSubdirectory("game-save-").FullName;
    public string Language = "en_US.UTF-8";
    public bool DebugBuild;
    public bool RealTime;
    public string Errors;

    static readonly Lazy<string> debugHost = new Lazy<string>(BuildDebugHost);

    string PrefsFile => Path.Combine(SaveDir, "prefs.json");

    /// <summary>Runs one session: the commands in order, then quit. Sections[0] is what the start printed.</summary>
    public Output Run(params string[] commands)
    {
        var dll = DebugBuild ? debugHost.Value : Path.Combine(AppContext.BaseDirectory, "Host.dll");
        var info = new ProcessStartInfo("dotnet", $"\"{dll}\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = SaveDir,
        };
        info.Environment["GAME_SAVE_DIR"] = SaveDir;
        info.Environment["LANG"] = Language;
        info.Environment["LC_ALL"] = Language;
        info.Environment["GAME_REALTIME"] = RealTime ? "1" : "0";
        using var process = Process.Start(info);
        var stderr = process.StandardError.ReadToEndAsync();
        foreach (var command in commands)
        {
            process.StandardInput.WriteLine(command);
        }
        process.StandardInput.WriteLine("quit");
        process.StandardInput.Close();
        var stdout = process.StandardOutput.ReadToEnd();
        Assert.True(process.WaitForExit(120000), "the host did not end");
        Errors = stderr.Result;
        Assert.DoesNotContain("Exception", Errors);
        return new Output(stdout);
    }

    public Dictionary<string, string> Prefs =>
        File.Exists(PrefsFile)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(PrefsFile))
                .ToDictionary(p => p.Key, p => p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText())
            : new Dictionary<string, string>();

    /// <summary>The chapter's coins as saved, 0 when none are.</summary>
    public decimal Coins => decimal.Parse(Prefs.GetValueOrDefault("ChapterCurCoinValuechapter:1", "0"), CultureInfo.InvariantCulture);

    /// <summary>A host whose save has the tutorial done, and those values.</summary>
    public static GameHost PastTutorial(params (string key, object value)[] values)
    {
        var host = new GameHost();
        host.SetPrefs(("IsCompleteAllGuide", "True"));
        host.SetPrefs(values);
        return host;
    }

    /// <summary>A saved date that many seconds before now.</summary>
    public static string Ago(double seconds) => DateTime.Now.AddSeconds(-seconds).ToString(CultureInfo.InvariantCulture);

    /// <summary>Points the game's code run inside the test process at a save folder of its own.</summary>
    public static string InProcessSave()
    {
        var dir = Directory.CreateTempSubdirectory("game-save-").FullName;
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
        return dir;
    }

    /// <summary>Changes saved values between runs, as an earlier session would have left them.</summary>
    public void SetPrefs(params (string key, object value)[] values)
    {
        var prefs = File.Exists(PrefsFile)
            ? JsonSerializer.Deserialize<Dictionary<string, object>>(File.ReadAllText(PrefsFile))
            : new Dictionary<string, object>();
        foreach (var (key, value) in values)
        {
            prefs[key] = value;
        }
        File.WriteAllText(PrefsFile, JsonSerializer.Serialize(prefs));
    }

    static string BuildDebugHost()
    {
        var dir = new DirectoryInfo(typeof(GameHost).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value);
        var output = Path.Combine(AppContext.BaseDirectory, "debug-host");
        var build = Process.Start(new ProcessStartInfo("dotnet",
            $"build \"{Path.Combine(dir.FullName, "host", "Host.csproj")}\" -p:GameDebug=true --artifacts-path \"{output}\" -v q -nologo")
        { RedirectStandardOutput = true });
        build.StandardOutput.ReadToEnd();
        build.WaitForExit();
        Assert.Equal(0, build.ExitCode);
        return Directory.GetFiles(output, "Host.dll", SearchOption.AllDirectories).First(f => f.Contains(Path.Combine("bin", "Host")));
    }
}

/// <summary>What the host printed, cut at each echoed command.</summary>
public sealed class Output
{
    public readonly List<string> Sections = new List<string>();

    public Output(string text)
    {
        foreach (var part in ("\n" + text).Split("\n$ "))
        {
            Sections.Add(part);
        }
    }

    /// <summary>The section of the n-th command (1-based).</summary>
    public string this[int n] => Sections[n];

    /// <summary>The first line in the n-th section for an object of that name.</summary>
    public string Line(int n, string name) =>
        this[n].Split('\n').FirstOrDefault(l => l.TrimStart().StartsWith(name + " ") || l.Trim() == name);

    /// <summary>The text of the first object of that name in the n-th section.</summary>
    public string Text(int n, string name) => Attr(Line(n, name), "text");

    /// <summary>The 3D position (x, y, z) printed on the line.</summary>
    public static float[] Pos(string line) =>
        Regex.Match(line, @"pos=\(([^)]*)\)").Groups[1].Value.Split(", ").Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    public static string Attr(string line, string attr)
    {
        if (line == null)
        {
            return null;
        }
        var match = Regex.Match(line, attr + "=(\"(?<v>[^\"]*)\"|(?<v>\\S+))");
        return match.Success ? match.Groups["v"].Value : null;
    }
}
