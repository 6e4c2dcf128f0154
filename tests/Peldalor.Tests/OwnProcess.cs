using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Peldalor.Tests;

/// <summary>
/// MonoGame's DesktopGL can't run a second game in a process that has run one (tearing down the
/// first GL context crashes the next), so each game test runs in a child process of its own: this
/// assembly started again with the name of the test.
/// </summary>
public static class OwnProcess
{
    private static bool _inChild;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Run(Action test)
    {
        if (_inChild)
        {
            test();
            return;
        }

        var caller = new StackFrame(1).GetMethod();
        var start = new ProcessStartInfo("dotnet")
        {
            ArgumentList = { Path.Combine(AppContext.BaseDirectory, "Peldalor.Tests.dll"), caller.DeclaringType.FullName + "." + caller.Name },
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        using var child = Process.Start(start);
        var errors = child.StandardError.ReadToEndAsync();
        var output = child.StandardOutput.ReadToEnd();
        Assert.True(child.WaitForExit(120000), "the test's process is still running");
        Assert.True(child.ExitCode == 0, output + errors.Result);
    }

    public static int Main(string[] args)
    {
        _inChild = true;
        var split = args[0].LastIndexOf('.');
        var type = typeof(OwnProcess).Assembly.GetType(args[0][..split]);
        try
        {
            type.GetMethod(args[0][(split + 1)..]).Invoke(Activator.CreateInstance(type), null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
            return 1;
        }
    }
}
