/*
 * Reads a native skill brief's code, aggressive type and attribute through the combat library.
 * Every property read is a fresh native call, and Dispose deletes the object only when this
 * wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

public class SkillDataBrief : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SkillDataBrief(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~SkillDataBrief() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_SkillDataBrief(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The string is fetched again from native memory on each access. Callers that need it often
  /// should keep a copy.
  /// </summary>
  public string Code {
    get {
      string ret = RPGMCombatSystemPINVOKE.SkillDataBrief_Code_get(swigCPtr);
      return ret;
    } 
  }

  public int AggressiveType {
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillDataBrief_AggressiveType_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The attribute is passed as a plain int, not as an enum.
  /// </summary>
  public int Attr {
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillDataBrief_Attr_get(swigCPtr);
      return ret;
    } 
  }
}
