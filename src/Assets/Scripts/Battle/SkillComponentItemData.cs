/*
 * Wraps a native item component record, constructed from a base record, in a disposable C# object
 * exposing a base-record view and a set of boolean flags. The public constructor passes the base
 * handle to the native constructor, owns the new record, and rethrows a pending native exception.
 * Each property reads or writes one native field per call, and Dispose deletes the record only
 * when owned.
 */
using System;

public class SkillComponentItemData : IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Adopts an existing native pointer; ownership comes from cMemoryOwn, not from how the pointer
  /// was obtained.
  /// </summary>
  internal SkillComponentItemData(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public SkillComponentItemData(SkillComponentBaseData arg0) : this(RPGMCombatSystemPINVOKE.new_SkillComponentItemData(SkillComponentBaseData.getCPtr(arg0)), true) {
    // Any exception recorded by the native constructor is thrown here, after the owning wrapper
    // has been built.
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(SkillComponentItemData obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~SkillComponentItemData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_SkillComponentItemData(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public SkillComponentBaseData BaseData {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentItemData_BaseData_set(swigCPtr, SkillComponentBaseData.getCPtr(value));
    } 
    get {
      global::System.IntPtr cPtr = RPGMCombatSystemPINVOKE.SkillComponentItemData_BaseData_get(swigCPtr);
      // Each read returns a fresh non-owning wrapper, so disposing it frees nothing; a zero native
      // pointer gives null.
      SkillComponentBaseData ret = (cPtr == global::System.IntPtr.Zero) ? null : new SkillComponentBaseData(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The five flags in this class are independent native booleans; setting one does not change any
  /// of the others from this side.
  /// </summary>
  public bool bEnhance {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentItemData_bEnhance_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentItemData_bEnhance_get(swigCPtr);
      return ret;
    } 
  }

  public bool bHexproof {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentItemData_bHexproof_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentItemData_bHexproof_get(swigCPtr);
      return ret;
    } 
  }

  public bool bColdBlood {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentItemData_bColdBlood_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentItemData_bColdBlood_get(swigCPtr);
      return ret;
    } 
  }

  public bool bChance {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentItemData_bChance_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentItemData_bChance_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Every read goes to native memory, so no refresh is needed after the native side changes this
  /// value.
  /// </summary>
  public bool bRampage {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentItemData_bRampage_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentItemData_bRampage_get(swigCPtr);
      return ret;
    } 
  }

}
