using System;
using System.Runtime.InteropServices;

// The runtime part of RPGMCombatSystemPINVOKE: the native side reports errors and hands out
// strings through the callbacks registered here when the class is first used.
internal partial class RPGMCombatSystemPINVOKE {

  static RPGMCombatSystemPINVOKE() {
  }

  // Native errors become the exception the next SWIGPendingException check throws.
  protected class SWIGExceptionHelper {
    public delegate void ExceptionDelegate(string message);
    public delegate void ExceptionArgumentDelegate(string message, string paramName);

    static ExceptionDelegate applicationDelegate = OnApplicationError;
    static ExceptionArgumentDelegate argumentNullDelegate = OnArgumentNull;

    [DllImport("RPGMCombatSystem", EntryPoint="SWIGRegisterExceptionCallbacks_RPGMCombatSystem")]
    static extern void RegisterExceptionCallbacks(ExceptionDelegate application);

    [DllImport("RPGMCombatSystem", EntryPoint="SWIGRegisterExceptionArgumentCallbacks_RPGMCombatSystem")]
    static extern void RegisterExceptionArgumentCallbacks(ExceptionArgumentDelegate argumentNull);

    public SWIGExceptionHelper() {
      RegisterExceptionCallbacks(applicationDelegate);
      RegisterExceptionArgumentCallbacks(argumentNullDelegate);
    }

    static void OnApplicationError(string message) {
      SWIGPendingException.Set(new ApplicationException(message));
    }

    static void OnArgumentNull(string message, string paramName) {
      SWIGPendingException.Set(new ArgumentNullException(paramName, message));
    }
  }

  // One exception per thread waits here between the native call and the proxy's check.
  public class SWIGPendingException {
    [ThreadStatic]
    static Exception pending;

    public static bool Pending {
      get { return pending != null; }
    }

    public static void Set(Exception e) {
      pending = (pending == null) ? e : new ApplicationException(e.Message, pending);
    }

    public static Exception Retrieve() {
      Exception e = pending;
      pending = null;
      return e;
    }
  }

  // The native side copies each string it returns through this callback.
  protected class SWIGStringHelper {
    public delegate string SWIGStringDelegate(string message);

    static SWIGStringDelegate stringDelegate = CreateString;

    [DllImport("RPGMCombatSystem", EntryPoint="SWIGRegisterStringCallback_RPGMCombatSystem")]
    static extern void RegisterStringCallback(SWIGStringDelegate callback);

    public SWIGStringHelper() {
      RegisterStringCallback(stringDelegate);
    }

    static string CreateString(string cString) {
      return cString;
    }
  }
}
