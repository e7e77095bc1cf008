namespace Matrox.PowerDesk
{
  using System;
  using System.Diagnostics;
  using Microsoft.Win32;

  public class Log
  {
    public static void WriteLine(string s)
    {
      string l = Environment.NewLine + "[" + DateTime.Now + "] "+ s;
      Trace.WriteLine(l);
    }

    /// <summary>
    /// WriteException will write to our logging file
    /// with time, stack trace and the Exception passed
    /// as arguments.
    /// </summary>
    public static void WriteException(Exception e)
    {
      // Write the data... Keep the exception trace if we are in verbose... dump the trace if not
      string s = "[" + DateTime.Now + "]" + Environment.NewLine + e.ToString(); ;

      // Are we verbose or not
      bool found = false;
      bool verbose = false;

      RegistryKey currentLocation = Registry.CurrentUser.OpenSubKey(@"Software\Matrox\PowerDesk\Version8\CurrentSettings", false);
      if (currentLocation != null)
      {
        try
        {
          object o = currentLocation.GetValue("Log.Verbose");
          if (o != null)
          {
            verbose = ((int)o == 0) ? false : true;
            found = true;
          }
        }
        catch
        {
        }

        currentLocation.Close();
      }

      // If the value couldnt be found
      if (found == false)
      {
        currentLocation = Registry.LocalMachine.OpenSubKey(@"Software\Matrox\PowerDesk\Version8\CurrentSettings", false);
        if (currentLocation != null)
        {
          try
          {
            int i = (int)currentLocation.GetValue("Log.Verbose", 0);
            verbose = ((i == 0) ? false : true);
          }
          catch
          {
          }

          currentLocation.Close();
        }
      }

      // Only save the stack information if we are verbose
      if (verbose)
      {
        s += Environment.NewLine + Environment.StackTrace;
      }

      // Write it
      Log.WriteLine(s);
    }
  }
}
