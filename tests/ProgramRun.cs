using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary> Starts one of the solution's built programs as its own process, as a user does, and reads what it prints.</summary>
sealed class ProgramRun : IDisposable
{
    private readonly Process process;
    private readonly List<string> lines = new List<string>();

    public ProgramRun(string folder, string assembly)
    {
        // Uses the host path from the environment when it is given, else dotnet from the PATH.
        ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "\"" + Dll(folder, assembly) + "\"");
        start.RedirectStandardOutput = true;
        start.UseShellExecute = false;
        process = Process.Start(start);
        // Null data marks the end of output. Lines are added under the lock because the reader
        // thread runs beside the test.
        process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
        process.BeginOutputReadLine();
    }

    /// <summary> The built program's assembly, beside the tests' own build.</summary>
    public static string Dll(string folder, string assembly)
    {
        DirectoryInfo bin = new DirectoryInfo(AppContext.BaseDirectory);
        // Goes four parents up from the tests' output folder, then into the same configuration and
        // framework folders under the program's folder.
        return Path.Combine(bin.Parent.Parent.Parent.Parent.FullName, folder, "bin", bin.Parent.Name, bin.Name, assembly + ".dll");
    }

    /// <summary> The lines printed so far, once they show what is awaited or a minute has passed.</summary>
    public List<string> WaitFor(Func<List<string>, bool> shown)
    {
        for (Stopwatch watch = Stopwatch.StartNew(); ; Thread.Sleep(50))
        {
            List<string> now;
            // Copied under the lock, so the check sees a fixed list.
            lock (lines) now = new List<string>(lines);
            // After 60 s it returns whatever it has, so a test fails on its asserts instead of
            // hanging.
            if (shown(now) || watch.Elapsed.TotalSeconds > 60)
                return now;
        }
    }

    /// <summary>
    /// libc kill works on POSIX systems only; signal 2 is SIGINT.
    /// </summary>
    [DllImport("libc")]
    private static extern int kill(int pid, int signal);

    /// <summary> Ctrl+C (SIGINT); true when the program then ends.</summary>
    public bool Interrupt()
    {
        kill(process.Id, 2);
        return process.WaitForExit(10000);
    }

    public void Dispose()
    {
        // Kills the whole process tree if the program is still running.
        if (!process.HasExited)
            process.Kill(true);
    }
}
