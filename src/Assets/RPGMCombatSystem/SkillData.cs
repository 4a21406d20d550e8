/*
 * Holds native skill data. Its one property reads the Brief part through the combat library, and
 * Dispose deletes the native object only when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

public class SkillData : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SkillData(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~SkillData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_SkillData(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Each read builds a new non-owning wrapper, so disposing the returned brief never frees memory
  /// that belongs to this SkillData. It returns null when the native side gives a zero pointer.
  /// </summary>
  public SkillDataBrief Brief {
    get {
      IntPtr cPtr = RPGMCombatSystemPINVOKE.SkillData_Brief_get(swigCPtr);
      SkillDataBrief ret = (cPtr == IntPtr.Zero) ? null : new SkillDataBrief(cPtr, false);
      return ret;
    } 
  }
}
