/*
 * Wraps a native card record that holds identity, level, skill levels, stat bonuses, an embedded
 * item slot and slot counts in unmanaged memory. Each field is read or written one call at a time
 * through RPGMCombatSystemPINVOKE, and nothing is cached on the managed side. Instances built by
 * the public constructor own and free their record. Instances returned by NativeBattleIn.RedCards
 * and BlueCards are built with cMemoryOwn false and never free it. CardItemData hands out
 * non-owning ItemSlotData views in the same way.
 */
using System;
using System.Runtime.InteropServices;

public class NativeCardBrief : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose calls delete_NativeCardBrief. It is false for views handed out by a
  /// parent's getter, so disposing such a view only clears its handle.
  /// </summary>
  protected bool swigCMemOwn;

  internal NativeCardBrief(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // Tying the pointer to this wrapper stops the garbage collector from finalizing it, and so
    // freeing the record, while a native call that received the handle is still running.
    swigCPtr = new HandleRef(this, cPtr);
  }

  public NativeCardBrief() : this(RPGMCombatSystemPINVOKE.new_NativeCardBrief(), true) {
  }

  internal static HandleRef getCPtr(NativeCardBrief obj) {
    // A null card maps to a zero handle, and that zero handle is what setters such as
    // NativeBattleIn.RedCards pass to native code when they are given null.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NativeCardBrief() {
    Dispose();
  }

  public virtual void Dispose() {
    // Zeroing the handle below makes any later Dispose skip the delete, and SuppressFinalize stops
    // the finalizer from running Dispose again.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_NativeCardBrief(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The value is kept only in the native record, so reading it back after a set goes through the
  /// native getter again.
  /// </summary>
  public long UniqueID {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_UniqueID_set(swigCPtr, value);
    } 
    get {
      long ret = RPGMCombatSystemPINVOKE.NativeCardBrief_UniqueID_get(swigCPtr);
      return ret;
    } 
  }

  public string CardCode {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_CardCode_set(swigCPtr, value);
    } 
    get {
      string ret = RPGMCombatSystemPINVOKE.NativeCardBrief_CardCode_get(swigCPtr);
      return ret;
    } 
  }

  public int CardLevel {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_CardLevel_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_CardLevel_get(swigCPtr);
      return ret;
    } 
  }

  public int SkillLevel_1 {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_SkillLevel_1_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_SkillLevel_1_get(swigCPtr);
      return ret;
    } 
  }

  public int SkillLevel_2 {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_SkillLevel_2_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_SkillLevel_2_get(swigCPtr);
      return ret;
    } 
  }

  public int SkillLevel_3 {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_SkillLevel_3_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_SkillLevel_3_get(swigCPtr);
      return ret;
    } 
  }

  public int SkillLevel_4 {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_SkillLevel_4_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_SkillLevel_4_get(swigCPtr);
      return ret;
    } 
  }

  public int RandomSkill {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_RandomSkill_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_RandomSkill_get(swigCPtr);
      return ret;
    } 
  }

  public int RandomSkill_Level {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_RandomSkill_Level_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_RandomSkill_Level_get(swigCPtr);
      return ret;
    } 
  }

  public int UltiSkillLevel {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_UltiSkillLevel_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_UltiSkillLevel_get(swigCPtr);
      return ret;
    } 
  }

  public int AddStr {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_AddStr_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_AddStr_get(swigCPtr);
      return ret;
    } 
  }

  public int AddDex {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_AddDex_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_AddDex_get(swigCPtr);
      return ret;
    } 
  }

  public int AddAgi {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_AddAgi_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_AddAgi_get(swigCPtr);
      return ret;
    } 
  }

  public int AddInt {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_AddInt_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_AddInt_get(swigCPtr);
      return ret;
    } 
  }

  public int AddWis {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_AddWis_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_AddWis_get(swigCPtr);
      return ret;
    } 
  }

  public int AddCon {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_AddCon_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_AddCon_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Only the slot's native handle is passed, and nothing is copied on the managed side, so what
  /// gets stored is decided by the native setter.
  /// </summary>
  public ItemSlotData CardItemData {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_CardItemData_set(swigCPtr, ItemSlotData.getCPtr(value));
    } 
    get {
      IntPtr cPtr = RPGMCombatSystemPINVOKE.NativeCardBrief_CardItemData_get(swigCPtr);
      // Each get wraps the returned address in a new non-owning ItemSlotData, so two reads give
      // distinct objects for the same native slot and disposing either one never frees it. A zero
      // address yields null.
      ItemSlotData ret = (cPtr == IntPtr.Zero) ? null : new ItemSlotData(cPtr, false);
      return ret;
    } 
  }

  public int ItemSlotNumber {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_ItemSlotNumber_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_ItemSlotNumber_get(swigCPtr);
      return ret;
    } 
  }

  public int ItemSlotExpansionCount {
    set {
      RPGMCombatSystemPINVOKE.NativeCardBrief_ItemSlotExpansionCount_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeCardBrief_ItemSlotExpansionCount_get(swigCPtr);
      return ret;
    } 
  }

}
