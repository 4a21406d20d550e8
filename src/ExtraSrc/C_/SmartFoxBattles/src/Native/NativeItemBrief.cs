/*
 * Wraps a native item record made of integer stat fields plus one string skill code, all stored in
 * unmanaged memory and read or written one field per call through RPGMCombatSystemPINVOKE. The
 * public constructor allocates and owns the record. The internal constructor can wrap a record
 * owned elsewhere and then never frees it. Dispose, called directly or from the finalizer,
 * releases an owned record once and leaves the handle zeroed.
 */
using System;
using System.Runtime.InteropServices;

public class NativeItemBrief : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// When false, Dispose only drops the handle and leaves the native record to whatever owns it.
  /// </summary>
  protected bool swigCMemOwn;

  internal NativeItemBrief(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef keeps this wrapper alive until each native call using the handle returns, so the
    // finalizer cannot delete the record mid-call.
    swigCPtr = new HandleRef(this, cPtr);
  }

  public NativeItemBrief() : this(RPGMCombatSystemPINVOKE.new_NativeItemBrief(), true) {
  }

  internal static HandleRef getCPtr(NativeItemBrief obj) {
    // A null item becomes a zero handle, so callers passing null hand native code a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NativeItemBrief() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // A zero handle means the wrapper is already disposed or never had a record, so nothing is
      // deleted.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before delete_NativeItemBrief is called, so if the delete throws,
          // a later Dispose finds the flag false and does not delete a second time.
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_NativeItemBrief(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // This runs even when nothing was freed, so once Dispose has run, the finalizer will not
      // call it again.
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The wrapper caches nothing, so each get returns the native field's current value.
  /// </summary>
  public int Str {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Str_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Str_get(swigCPtr);
      return ret;
    } 
  }

  public int Dex {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Dex_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Dex_get(swigCPtr);
      return ret;
    } 
  }

  public int Agi {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Agi_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Agi_get(swigCPtr);
      return ret;
    } 
  }

  public int Int {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Int_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Int_get(swigCPtr);
      return ret;
    } 
  }

  public int Wis {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Wis_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Wis_get(swigCPtr);
      return ret;
    } 
  }

  public int Con {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Con_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Con_get(swigCPtr);
      return ret;
    } 
  }

  public int Atk {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Atk_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Atk_get(swigCPtr);
      return ret;
    } 
  }

  public int MPow {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_MPow_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_MPow_get(swigCPtr);
      return ret;
    } 
  }

  public int HP {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_HP_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_HP_get(swigCPtr);
      return ret;
    } 
  }

  public int Def {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Def_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Def_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// AllRes and the R-prefixed fields are separate native fields, and the wrapper does not derive
  /// one from another; each is set and read on its own.
  /// </summary>
  public int AllRes {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_AllRes_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_AllRes_get(swigCPtr);
      return ret;
    } 
  }

  public int RFire {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_RFire_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_RFire_get(swigCPtr);
      return ret;
    } 
  }

  public int RCold {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_RCold_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_RCold_get(swigCPtr);
      return ret;
    } 
  }

  public int RHoly {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_RHoly_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_RHoly_get(swigCPtr);
      return ret;
    } 
  }

  public int RDark {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_RDark_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_RDark_get(swigCPtr);
      return ret;
    } 
  }

  public int RArcane {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_RArcane_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_RArcane_get(swigCPtr);
      return ret;
    } 
  }

  public int RNature {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_RNature_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_RNature_get(swigCPtr);
      return ret;
    } 
  }

  public int CS {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_CS_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_CS_get(swigCPtr);
      return ret;
    } 
  }

  public int AS {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_AS_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_AS_get(swigCPtr);
      return ret;
    } 
  }

  public int AR {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_AR_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_AR_get(swigCPtr);
      return ret;
    } 
  }

  public int Dodge {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Dodge_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Dodge_get(swigCPtr);
      return ret;
    } 
  }

  public int Mentality {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_Mentality_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeItemBrief_Mentality_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// This is the only string field here, and both set and get call into native code while the
  /// wrapper keeps no copy.
  /// </summary>
  public string ItemSkillCode {
    set {
      RPGMCombatSystemPINVOKE.NativeItemBrief_ItemSkillCode_set(swigCPtr, value);
    } 
    get {
      string ret = RPGMCombatSystemPINVOKE.NativeItemBrief_ItemSkillCode_get(swigCPtr);
      return ret;
    } 
  }

}
