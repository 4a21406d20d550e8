/*
 * Holds a native skill pointer for the combat library. Dispose deletes it natively only when this
 * wrapper owns it, and getCPtr turns a null Skill into a zero handle.
 */
using System;
using System.Runtime.InteropServices;

public class Skill : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal Skill(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Skill obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Skill() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before the delete, so the delete runs at most once.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_Skill(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
}
