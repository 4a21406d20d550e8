/*
 * Wraps one native skill component base record in a disposable C# object whose properties read and
 * write the native fields directly through RPGMCombatSystemPINVOKE. The object holds a handle to
 * the native memory and an ownership flag. The public constructor allocates a new native record
 * and owns it, while the internal constructor adopts an existing pointer with whatever ownership
 * the caller passes. Dispose, reached explicitly or from the finalizer, deletes the record only
 * when owned and then zeroes the handle, so later property calls pass a zero handle.
 */
using System;

public class SkillComponentBaseData : IDisposable {
  /// <summary>
  /// Handle to the native record; HandleRef keeps this wrapper reachable by the garbage collector
  /// until each native call that receives it returns.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native record on disposal; false for wrappers that only
  /// view memory owned elsewhere, such as those the BaseData getters return.
  /// </summary>
  protected bool swigCMemOwn;

  internal SkillComponentBaseData(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public SkillComponentBaseData() : this(RPGMCombatSystemPINVOKE.new_SkillComponentBaseData(), true) {
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(SkillComponentBaseData obj) {
    // A null wrapper maps to a zero handle, so native calls get a null pointer instead of this
    // method throwing.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~SkillComponentBaseData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the delete, so even if the delete call throws, a later
          // Dispose will not try to delete the same record again.
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_SkillComponentBaseData(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public int Type {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBaseData_Type_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBaseData_Type_get(swigCPtr);
      return ret;
    } 
  }

  public int SkillLevelTerm {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBaseData_SkillLevelTerm_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBaseData_SkillLevelTerm_get(swigCPtr);
      return ret;
    } 
  }

  public bool bTriggeredComponent {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBaseData_bTriggeredComponent_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentBaseData_bTriggeredComponent_get(swigCPtr);
      return ret;
    } 
  }

  public int TargetSide {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBaseData_TargetSide_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBaseData_TargetSide_get(swigCPtr);
      return ret;
    } 
  }

  public int TargetState {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBaseData_TargetState_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBaseData_TargetState_get(swigCPtr);
      return ret;
    } 
  }

  public int TargetOrder {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBaseData_TargetOrder_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBaseData_TargetOrder_get(swigCPtr);
      return ret;
    } 
  }

  public int TargetValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBaseData_TargetValue_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBaseData_TargetValue_get(swigCPtr);
      return ret;
    } 
  }

  public bool bTargetExceptionRandom {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBaseData_bTargetExceptionRandom_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentBaseData_bTargetExceptionRandom_get(swigCPtr);
      return ret;
    } 
  }

  public int ComponentIndex {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBaseData_ComponentIndex_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBaseData_ComponentIndex_get(swigCPtr);
      return ret;
    } 
  }

}
