using BrareTra.RALNOTEC.DBConnectionWizard.Infrastructure;
using BrareTra.RALNOTEC.DBConnectionWizard.Models;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;

namespace BrareTra.RALNOTEC.DBConnectionWizard
{
  public partial class App : Application
  {
    private ErrorEventId ERROR_EVENT_ID;
    private bool _deleteFolderOnExit;

    public static string ProductName => null;

    protected override void OnExit(ExitEventArgs e)
    {
    }

    protected override void OnStartup(StartupEventArgs e)
    {
    }

    private void WriteErrorEvent(DatabaseSettings settings = null)
    {
    }

    private int CheckConnection(
      DatabaseSettings settings)
    {
      return 0;
    }

    private int CheckDatabase(
      DatabaseSettings settings)
    {
      return 0;
    }

    private int CheckSchema(
      DatabaseSettings settings)
    {
      return 0;
    }

    private int CountRunningInstances() => 0;

    private List<string> GetCommandLineArguments()
    {
      return null;
    }

    /// <summary>
    /// The out mode must be assigned on every return path, failures included.
    /// </summary>
    private DatabaseSettings LoadSettings(
      List<string> args,
      out App.StartupMode mode)
    {
      mode = App.StartupMode.Normal;
      return new DatabaseSettings();
    }

    private static class NativeMethods
    {
      /// <summary>
      /// CommandLineToArgvW splits the line with the shell's quoting rules and returns one
      /// allocated block of string pointers. Release that whole block once with LocalFree.
      /// SetLastError lets Marshal.GetLastWin32Error explain a zero return.
      /// </summary>
      [DllImport("shell32.dll", EntryPoint = "CommandLineToArgvW", SetLastError = true)]
      public static extern IntPtr CommandLineToArgvW(
        [MarshalAs(UnmanagedType.LPWStr), In] string commandLine,
        out int argumentCount);

      /// <summary>
      /// LocalFree returns zero on success and the original handle on failure.
      /// </summary>
      [DllImport("kernel32.dll", EntryPoint = "LocalFree")]
      public static extern IntPtr LocalFree([In] IntPtr memory);
    }

    internal enum StartupMode
    {
      /// <summary>
      /// Normal is zero, so an unassigned or default StartupMode reads as Normal.
      /// </summary>
      Normal,
      UpgradeDatabase = 6,
    }
  }
}
