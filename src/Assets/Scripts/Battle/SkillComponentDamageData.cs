/*
 * Wraps a native damage component record, constructed from a base record, in a disposable C#
 * object with one property per native field. The public constructor hands the base record's handle
 * to the native constructor, takes ownership of the new record, and rethrows any exception the
 * native side left pending. BaseData returns a non-owning view of the base record inside the
 * native object. Every other property is a pass-through that reads or writes native memory on each
 * call, and Dispose deletes the record only when this wrapper owns it.
 */
using System;

public class SkillComponentDamageData : IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Adopts an existing native pointer; cMemoryOwn alone decides whether Dispose will later delete
  /// it.
  /// </summary>
  internal SkillComponentDamageData(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public SkillComponentDamageData(SkillComponentBaseData arg0) : this(RPGMCombatSystemPINVOKE.new_SkillComponentDamageData(SkillComponentBaseData.getCPtr(arg0)), true) {
    // The pending-exception check runs after the native constructor returns, so a failure there
    // becomes a managed exception thrown from this constructor.
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(SkillComponentDamageData obj) {
    // A null wrapper becomes a zero handle rather than a NullReferenceException.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~SkillComponentDamageData() {
    Dispose();
  }

  /// <summary>
  /// Worked case: an owned wrapper deletes the native record and zeroes its handle; a second call
  /// then finds the handle zero, skips the delete, and only suppresses finalization again.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_SkillComponentDamageData(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public SkillComponentBaseData BaseData {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_BaseData_set(swigCPtr, SkillComponentBaseData.getCPtr(value));
    } 
    get {
      global::System.IntPtr cPtr = RPGMCombatSystemPINVOKE.SkillComponentDamageData_BaseData_get(swigCPtr);
      // The wrapper is built with ownership false, so disposing it leaves the native base record
      // alone; a zero pointer returns null instead of a wrapper.
      SkillComponentBaseData ret = (cPtr == global::System.IntPtr.Zero) ? null : new SkillComponentBaseData(cPtr, false);
      return ret;
    } 
  }

  public int DamageType {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_DamageType_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_DamageType_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Boolean fields like this one are written straight through on every set; the wrapper keeps no
  /// copy to compare against.
  /// </summary>
  public bool DisableDamageCancel {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_DisableDamageCancel_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_DisableDamageCancel_get(swigCPtr);
      return ret;
    } 
  }

  public int AtkPowerType1 {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_AtkPowerType1_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_AtkPowerType1_get(swigCPtr);
      return ret;
    } 
  }

  public int AtkPowerType2 {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_AtkPowerType2_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_AtkPowerType2_get(swigCPtr);
      return ret;
    } 
  }

  public int AtkPowerType3 {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_AtkPowerType3_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_AtkPowerType3_get(swigCPtr);
      return ret;
    } 
  }

  public float MultiValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_MultiValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_MultiValue_get(swigCPtr);
      return ret;
    } 
  }

  public float AddValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_AddValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_AddValue_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// bMaxHealthRate and bCurrentHealthRate are separate native fields; nothing in this wrapper
  /// stops both from being true at once.
  /// </summary>
  public bool bMaxHealthRate {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_bMaxHealthRate_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_bMaxHealthRate_get(swigCPtr);
      return ret;
    } 
  }

  public bool bCurrentHealthRate {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_bCurrentHealthRate_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_bCurrentHealthRate_get(swigCPtr);
      return ret;
    } 
  }

  public int AttrType {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_AttrType_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_AttrType_get(swigCPtr);
      return ret;
    } 
  }

  public float DefIgnoreRate {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_DefIgnoreRate_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_DefIgnoreRate_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The setter forwards any int, including zero or a negative value, without range checks on this
  /// side.
  /// </summary>
  public int TickCount {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_TickCount_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_TickCount_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Float fields are sent as-is; no clamping or rounding happens in the wrapper before the native
  /// write.
  /// </summary>
  public float Delay {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_Delay_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_Delay_get(swigCPtr);
      return ret;
    } 
  }

  public float Duration {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_Duration_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_Duration_get(swigCPtr);
      return ret;
    } 
  }

  public bool bAggroRate {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_bAggroRate_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_bAggroRate_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Like the other properties, this one holds no state in the wrapper; a read right after a write
  /// returns whatever the native field now holds.
  /// </summary>
  public bool bPerCoolOnSkill {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentDamageData_bPerCoolOnSkill_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentDamageData_bPerCoolOnSkill_get(swigCPtr);
      return ret;
    } 
  }

}
