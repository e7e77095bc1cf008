/*
 * Wraps a Windows identity to answer privilege questions: whether it holds the built-in
 * Administrators role, and whether the PowerDesk key under HKEY_LOCAL_MACHINE opens for writing.
 * EnvironmentEx.CurrentUser builds a new User from the current process identity on each call.
 */
namespace Matrox.PowerDesk
{
  using System;
  using System.Security.Principal;
  using Microsoft.Win32;

  public class User
  {
    public User(WindowsIdentity user)
    {
      mUser = user;
    }

    public bool IsAdministrator
    {
      get 
      {
        WindowsPrincipal wp = new WindowsPrincipal(mUser);

        bool isAdministrator = wp.IsInRole(WindowsBuiltInRole.Administrator);

        System.Version wp_current = new System.Version(6, 0);

        if (System.Environment.OSVersion.Version >= wp_current)
        {
          return isAdministrator;
        }
        else
        {
          return isAdministrator;
        }
      }
    }

    public bool DoesUserHaveHKLMWriteAccess
    {
      get
      {
        bool result = false;
        try
        {
          // Opening for writing throws when access is denied and returns null when the key is
          // absent. Both give false, so true means the key exists and was opened writable.
          using (RegistryKey VersionOfPDInLocalMachineBelongingToCurrentUser = Registry.LocalMachine.OpenSubKey(@"Software\Matrox\PowerDesk\Version8", true))
          {
            result = VersionOfPDInLocalMachineBelongingToCurrentUser != null;
          }
        }
        catch (System.UnauthorizedAccessException)
        {
          return result;
        }
        catch (System.Security.SecurityException)
        {
          return result;
        }

        return result;
      }
    }

    private WindowsIdentity mUser;
  }

  public class EnvironmentEx
  {
    public static User CurrentUser
    {
      get
      {
        WindowsIdentity identity = WindowsIdentity.GetCurrent();
        return new User(identity);
      }
    }
  }
}
