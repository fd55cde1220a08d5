using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>The example started in a fresh folder with its prefs file, fed commands, and what it printed and saved.</summary>
public class Run
{
    public readonly string Output, Prefs;
    public readonly int ExitCode;

    public Run(string prefs, params string[] commands)
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var prefsFile = Path.Combine(folder, "playerprefs.txt");
        File.WriteAllText(prefsFile, prefs.Replace(' ', '\n'));
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        using var process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        Output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        ExitCode = process.ExitCode;
        Prefs = File.ReadAllText(prefsFile);
    }

    /// <summary>What the nth command (from 1) printed, after its echo; 0 is the scene's load.</summary>
    public string After(int command) => Regex.Split(Output, "^> ", RegexOptions.Multiline)[command];

    /// <summary>The line that look printed for that object in what the nth command printed.</summary>
    public string Line(int command, string name) => Regex.Match(After(command), "^ *" + name + "\\b.*$", RegexOptions.Multiline).Value.Trim();
}
