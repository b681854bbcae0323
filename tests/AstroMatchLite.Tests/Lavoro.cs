// Runs each job of the game in a child process of its own: the game keeps its state in statics, so every run starts fresh.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

public static class Lavoro
{
    /// <summary>
    /// The child's entry: the class and static method of the job to run.
    /// </summary>
    public static int Main(string[] args)
    {
        try
        {
            typeof(Lavoro).Assembly.GetType(args[0]).GetMethod(args[1]).Invoke(null, null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
            return 1;
        }
    }

    public static string NuoviSalvataggi()
    {
        string dir = Path.Combine(Path.GetTempPath(), "astromatch-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Runs the job in a child process whose saves live in the given folder (a new one if null).
    /// </summary>
    public static void Run(Action job, string salvataggi = null)
    {
        ProcessStartInfo psi = new ProcessStartInfo("dotnet");
        psi.ArgumentList.Add(typeof(Lavoro).Assembly.Location);
        psi.ArgumentList.Add(job.Method.DeclaringType.FullName);
        psi.ArgumentList.Add(job.Method.Name);
        psi.Environment["XDG_DATA_HOME"] = salvataggi ?? NuoviSalvataggi();
        // Started from another folder than its own, the game must still find its files.
        psi.WorkingDirectory = Path.GetTempPath();
        psi.RedirectStandardOutput = true;
        psi.RedirectStandardError = true;
        using (Process p = Process.Start(psi))
        {
            var output = p.StandardOutput.ReadToEndAsync();
            var errors = p.StandardError.ReadToEndAsync();
            if (!p.WaitForExit(300000))
                p.Kill(true);
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, job.Method.Name + " failed:\n" + errors.Result + output.Result);
        }
    }
}
