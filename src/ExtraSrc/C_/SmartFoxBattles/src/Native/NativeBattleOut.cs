/*
 * Holds a native battle-result object that exposes no fields here, so the class only manages
 * lifetime: the public constructor allocates and owns the object, and Dispose or the finalizer
 * frees it once, while wrappers built with cMemoryOwn false never free it.
 */
using System;
using System.Runtime.InteropServices;

public class NativeBattleOut : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal NativeBattleOut(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public NativeBattleOut() : this(RPGMCombatSystemPINVOKE.new_NativeBattleOut(), true) {
  }

  internal static HandleRef getCPtr(NativeBattleOut obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NativeBattleOut() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_NativeBattleOut(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}
