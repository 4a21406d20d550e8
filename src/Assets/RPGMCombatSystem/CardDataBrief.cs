/*
 * Exposes a native card summary record as read-write properties for its code, name, race, job,
 * category, rarity, reward code, base stats and card values. Every accessor calls a
 * RPGMCombatSystemPINVOKE function with the stored handle and keeps nothing on the managed side.
 * String accessors also check for a pending native exception after the call and rethrow it in C#,
 * while integer accessors do no such check. A wrapper obtained from CardData.Brief does not own
 * the record, while one made with the public constructor owns it and frees it on Dispose.
 */
using System;
using System.Runtime.InteropServices;

public class CardDataBrief : IDisposable {
  /// <summary>
  /// This handle is passed to every accessor, and Dispose replaces it with a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for records this wrapper must delete; Dispose clears it before the delete so that
  /// the record is freed at most once.
  /// </summary>
  protected bool swigCMemOwn;

  internal CardDataBrief(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public CardDataBrief() : this(RPGMCombatSystemPINVOKE.new_CardDataBrief(), true) {
  }

  internal static HandleRef getCPtr(CardDataBrief obj) {
    // Null maps to a zero handle, which is how the CardData.Brief setter sends a null brief.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CardDataBrief() {
    // Dispose suppresses finalization, so this runs only for wrappers that were never disposed.
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_CardDataBrief(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public string Code {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_Code_set(swigCPtr, value);
      // Checking Pending right after the call rethrows any exception that native code left
      // pending, so the failure surfaces from this setter.
      if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = RPGMCombatSystemPINVOKE.CardDataBrief_Code_get(swigCPtr);
      // The value is read first and any pending native exception is then rethrown, in which case
      // the returned string is discarded.
      if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int Race {
    set {
      // Integer setters pass the value straight through, with no range check and no
      // pending-exception check, unlike the string properties.
      RPGMCombatSystemPINVOKE.CardDataBrief_Race_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_Race_get(swigCPtr);
      return ret;
    } 
  }

  public int JobGroup {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_JobGroup_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_JobGroup_get(swigCPtr);
      return ret;
    } 
  }

  public int JobCode {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_JobCode_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_JobCode_get(swigCPtr);
      return ret;
    } 
  }

  public int Category {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_Category_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_Category_get(swigCPtr);
      return ret;
    } 
  }

  public string Name {
    set {
      // Uses the same pending-exception check as Code, so a failing write throws from this setter.
      RPGMCombatSystemPINVOKE.CardDataBrief_Name_set(swigCPtr, value);
      if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = RPGMCombatSystemPINVOKE.CardDataBrief_Name_get(swigCPtr);
      if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int Rarity {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_Rarity_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_Rarity_get(swigCPtr);
      return ret;
    } 
  }

  public string RewardCode {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_RewardCode_set(swigCPtr, value);
      if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = RPGMCombatSystemPINVOKE.CardDataBrief_RewardCode_get(swigCPtr);
      if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int BaseStr {
    // Each Base stat property reads and writes one native field directly, so reading a value twice
    // costs two native calls.
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_BaseStr_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_BaseStr_get(swigCPtr);
      return ret;
    } 
  }

  public int BaseDex {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_BaseDex_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_BaseDex_get(swigCPtr);
      return ret;
    } 
  }

  public int BaseAgi {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_BaseAgi_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_BaseAgi_get(swigCPtr);
      return ret;
    } 
  }

  public int BaseInt {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_BaseInt_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_BaseInt_get(swigCPtr);
      return ret;
    } 
  }

  public int BaseWis {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_BaseWis_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_BaseWis_get(swigCPtr);
      return ret;
    } 
  }

  public int BaseCon {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_BaseCon_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_BaseCon_get(swigCPtr);
      return ret;
    } 
  }

  public int CardAtk {
    // The card values from here to the end follow the same pattern: one native getter and one
    // native setter per field, with no managed checks.
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardAtk_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardAtk_get(swigCPtr);
      return ret;
    } 
  }

  public int CardMPow {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardMPow_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardMPow_get(swigCPtr);
      return ret;
    } 
  }

  public int CardHP {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardHP_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardHP_get(swigCPtr);
      return ret;
    } 
  }

  public int CardRFire {
    // CardRFire, CardRCold, CardRHoly, CardRDark, CardRArcane and CardRNature are six separate
    // fields, and setting one never touches the others on the managed side.
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardRFire_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardRFire_get(swigCPtr);
      return ret;
    } 
  }

  public int CardRCold {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardRCold_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardRCold_get(swigCPtr);
      return ret;
    } 
  }

  public int CardRHoly {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardRHoly_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardRHoly_get(swigCPtr);
      return ret;
    } 
  }

  public int CardRDark {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardRDark_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardRDark_get(swigCPtr);
      return ret;
    } 
  }

  public int CardRArcane {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardRArcane_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardRArcane_get(swigCPtr);
      return ret;
    } 
  }

  public int CardRNature {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardRNature_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardRNature_get(swigCPtr);
      return ret;
    } 
  }

  public int CardCS {
    // A value set through one wrapper is visible through every other wrapper of the same native
    // record, since no copy is held here.
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardCS_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardCS_get(swigCPtr);
      return ret;
    } 
  }

  public int CardAS {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardAS_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardAS_get(swigCPtr);
      return ret;
    } 
  }

  public int CardAR {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardAR_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardAR_get(swigCPtr);
      return ret;
    } 
  }

  public int CardDef {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardDef_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardDef_get(swigCPtr);
      return ret;
    } 
  }

  public int CardDodge {
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardDodge_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardDodge_get(swigCPtr);
      return ret;
    } 
  }

  public int CardMentality {
    // This is the last field of the record; adding a new field needs matching
    // RPGMCombatSystemPINVOKE get and set functions before a property like this can wrap it.
    set {
      RPGMCombatSystemPINVOKE.CardDataBrief_CardMentality_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.CardDataBrief_CardMentality_get(swigCPtr);
      return ret;
    } 
  }

}
