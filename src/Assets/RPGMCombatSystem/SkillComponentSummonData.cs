using System;
using System.Runtime.InteropServices;

public class SkillComponentSummonData : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SkillComponentSummonData(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SkillComponentSummonData obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SkillComponentSummonData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_SkillComponentSummonData(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public SkillComponentBaseData BaseData {
    get {
      IntPtr cPtr = RPGMCombatSystemPINVOKE.SkillComponentSummonData_BaseData_get(swigCPtr);
      SkillComponentBaseData ret = (cPtr == IntPtr.Zero) ? null : new SkillComponentBaseData(cPtr, false);
      return ret;
    } 
  }
}
