/*
 * Wraps a native buff component record, which is constructed from a base record and adds duration
 * and buff fields, in a disposable C# object. The public constructor passes the base record's
 * handle to the native constructor, owns the result, and rethrows any exception the native side
 * left pending. BaseData exposes the base record held by the native object as a non-owning
 * wrapper, and the other properties each read or write one native field per call with no caching.
 * Disposal follows the same delete-if-owned-then-zero sequence as SkillComponentBaseData.
 */
using System;

public class SkillComponentBuffData : IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SkillComponentBuffData(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public SkillComponentBuffData(SkillComponentBaseData arg0) : this(RPGMCombatSystemPINVOKE.new_SkillComponentBuffData(SkillComponentBaseData.getCPtr(arg0)), true) {
    // Native failures are stored as a pending exception and surface only at this check; by then
    // the wrapper already exists and owns whatever pointer came back.
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(SkillComponentBuffData obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~SkillComponentBuffData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_SkillComponentBuffData(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public SkillComponentBaseData BaseData {
    set {
      // A null value is passed as a zero handle through getCPtr.
      RPGMCombatSystemPINVOKE.SkillComponentBuffData_BaseData_set(swigCPtr, SkillComponentBaseData.getCPtr(value));
    } 
    get {
      global::System.IntPtr cPtr = RPGMCombatSystemPINVOKE.SkillComponentBuffData_BaseData_get(swigCPtr);
      // Each read builds a new wrapper with ownership false, so disposing it frees nothing; a zero
      // pointer yields null. Two reads give two distinct C# objects over the same native address.
      SkillComponentBaseData ret = (cPtr == global::System.IntPtr.Zero) ? null : new SkillComponentBaseData(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Getters go to native memory on every read, so a value changed on the native side shows up at
  /// the next read without any refresh here.
  /// </summary>
  public int DurationAtkPowType1 {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationAtkPowType1_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationAtkPowType1_get(swigCPtr);
      return ret;
    } 
  }

  public int DurationAtkPowType2 {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationAtkPowType2_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationAtkPowType2_get(swigCPtr);
      return ret;
    } 
  }

  public int DurationAtkPowType3 {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationAtkPowType3_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationAtkPowType3_get(swigCPtr);
      return ret;
    } 
  }

  public float DurationMultiValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationMultiValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationMultiValue_get(swigCPtr);
      return ret;
    } 
  }

  public float DurationAddValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationAddValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentBuffData_DurationAddValue_get(swigCPtr);
      return ret;
    } 
  }

  public int BuffAttr {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBuffData_BuffAttr_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentBuffData_BuffAttr_get(swigCPtr);
      return ret;
    } 
  }

  public bool bNoClear {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentBuffData_bNoClear_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentBuffData_bNoClear_get(swigCPtr);
      return ret;
    } 
  }

}
