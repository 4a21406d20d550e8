/*
 * Wraps a native status component record, constructed from a base record, in a disposable C#
 * object with one property per native field. The public constructor hands the base record's handle
 * to the native constructor, takes ownership, and rethrows any pending native exception. BaseData
 * gives a non-owning view of the base record, and the remaining properties fall into groups, each
 * led by a boolean flag followed by its companion int and float fields. Every property reads or
 * writes native memory on each call, and Dispose deletes the record only when this wrapper owns
 * it.
 */
using System;

public class SkillComponentStatusData : IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Adopts an existing native pointer; cMemoryOwn decides whether Dispose will delete it.
  /// </summary>
  internal SkillComponentStatusData(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public SkillComponentStatusData(SkillComponentBaseData arg0) : this(RPGMCombatSystemPINVOKE.new_SkillComponentStatusData(SkillComponentBaseData.getCPtr(arg0)), true) {
    // A failure recorded by the native constructor surfaces only at this check, after the owning
    // wrapper already exists.
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(SkillComponentStatusData obj) {
    // A null wrapper maps to a zero handle, so callers can pass null through without a managed
    // exception here.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~SkillComponentStatusData() {
    Dispose();
  }

  public virtual void Dispose() {
    // Worked case: a wrapper from a BaseData getter has swigCMemOwn false, so Dispose skips the
    // delete, zeroes the handle and suppresses finalization.
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_SkillComponentStatusData(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public SkillComponentBaseData BaseData {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_BaseData_set(swigCPtr, SkillComponentBaseData.getCPtr(value));
    } 
    get {
      global::System.IntPtr cPtr = RPGMCombatSystemPINVOKE.SkillComponentStatusData_BaseData_get(swigCPtr);
      // Each read builds a new wrapper with ownership false; disposing it frees nothing, and a
      // zero native pointer gives null.
      SkillComponentBaseData ret = (cPtr == global::System.IntPtr.Zero) ? null : new SkillComponentBaseData(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The stun group starts here: a flag, then attr, pow type and a multiplier and add float pair.
  /// The wrapper keeps no link between the flag and its companions, so each must be set on its own.
  /// </summary>
  public bool bStunAttack {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_bStunAttack_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_bStunAttack_get(swigCPtr);
      return ret;
    } 
  }

  public int StunAttackAttr {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunAttackAttr_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunAttackAttr_get(swigCPtr);
      return ret;
    } 
  }

  public int StunAtkPowType {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunAtkPowType_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunAtkPowType_get(swigCPtr);
      return ret;
    } 
  }

  public float StunMultiValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunMultiValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunMultiValue_get(swigCPtr);
      return ret;
    } 
  }

  public float StunAddValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunAddValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunAddValue_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Cancel settings are stored apart from the stun flag above; setting this flag does not touch
  /// bStunAttack.
  /// </summary>
  public bool bStunCancelByDamage {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_bStunCancelByDamage_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_bStunCancelByDamage_get(swigCPtr);
      return ret;
    } 
  }

  public int StunCancelAttr {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunCancelAttr_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunCancelAttr_get(swigCPtr);
      return ret;
    } 
  }

  public int StunCancelType {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunCancelType_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunCancelType_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// A second flag and its own pow type and float pair follow; they are separate native fields from
  /// the stun values above.
  /// </summary>
  public bool bStunRelease {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_bStunRelease_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_bStunRelease_get(swigCPtr);
      return ret;
    } 
  }

  public int StunResistAtkPowType {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunResistAtkPowType_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunResistAtkPowType_get(swigCPtr);
      return ret;
    } 
  }

  public float StunResistMultiValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunResistMultiValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunResistMultiValue_get(swigCPtr);
      return ret;
    } 
  }

  public float StunResistAddValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunResistAddValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_StunResistAddValue_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The release groups from here on each pair one flag with one int attr field; the int is
  /// forwarded unchecked whatever the flag holds.
  /// </summary>
  public bool bDamageRelease {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_bDamageRelease_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_bDamageRelease_get(swigCPtr);
      return ret;
    } 
  }

  public int DamageReleaseAttr {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_DamageReleaseAttr_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_DamageReleaseAttr_get(swigCPtr);
      return ret;
    } 
  }

  public bool bDebuffRelease {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_bDebuffRelease_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_bDebuffRelease_get(swigCPtr);
      return ret;
    } 
  }

  public int DebuffReleaseAttr {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_DebuffReleaseAttr_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_DebuffReleaseAttr_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Same flag-and-attr pattern as the release groups above; writing BuffReleaseAttr does not set
  /// bBuffRelease.
  /// </summary>
  public bool bBuffRelease {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_bBuffRelease_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_bBuffRelease_get(swigCPtr);
      return ret;
    } 
  }

  public int BuffReleaseAttr {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_BuffReleaseAttr_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_BuffReleaseAttr_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The aggro group repeats the pow type, multiplier and add layout used by the stun group, as
  /// separate native fields.
  /// </summary>
  public bool bAggroGain {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_bAggroGain_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_bAggroGain_get(swigCPtr);
      return ret;
    } 
  }

  public int AggroAtkPowType {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_AggroAtkPowType_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_AggroAtkPowType_get(swigCPtr);
      return ret;
    } 
  }

  public float AggroMultiValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_AggroMultiValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_AggroMultiValue_get(swigCPtr);
      return ret;
    } 
  }

  public float AggroAddValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_AggroAddValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_AggroAddValue_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The CD group has the most companions: attr, phase, pow type, a float pair, and the reset flag
  /// at the end.
  /// </summary>
  public bool bCDChange {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_bCDChange_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_bCDChange_get(swigCPtr);
      return ret;
    } 
  }

  public int CDAttr {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDAttr_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDAttr_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Any int value, including zero or a negative value, reaches the native field; no range check
  /// happens in this wrapper.
  /// </summary>
  public int CDPhase {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDPhase_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDPhase_get(swigCPtr);
      return ret;
    } 
  }

  public int CDAtkPowType {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDAtkPowType_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDAtkPowType_get(swigCPtr);
      return ret;
    } 
  }

  public float CDMultiValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDMultiValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDMultiValue_get(swigCPtr);
      return ret;
    } 
  }

  public float CDAddValue {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDAddValue_set(swigCPtr, value);
    } 
    get {
      float ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_CDAddValue_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Read and written straight through like every other property; its value is independent of
  /// bCDChange.
  /// </summary>
  public bool bCDReset {
    set {
      RPGMCombatSystemPINVOKE.SkillComponentStatusData_bCDReset_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.SkillComponentStatusData_bCDReset_get(swigCPtr);
      return ret;
    } 
  }

}
