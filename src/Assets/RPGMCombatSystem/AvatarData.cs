/*
 * Wraps a native avatar data record: each property read or write crosses into native code through
 * RPGMCombatSystemPINVOKE using the stored handle, and no value is kept on the managed side.
 * Objects made with the public constructor own the native record and free it in Dispose or the
 * finalizer. Wrappers built with cMemoryOwn false leave the record alive.
 */
using System;
using System.Runtime.InteropServices;

public class AvatarData : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal AvatarData(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public AvatarData() : this(RPGMCombatSystemPINVOKE.new_AvatarData(), true) {
  }

  internal static HandleRef getCPtr(AvatarData obj) {
    // Returns a zero handle for null, so a missing record reaches native code as a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~AvatarData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // Because ownership is cleared before the delete and the handle is zeroed after it, repeated
      // Dispose calls do nothing.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_AvatarData(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Each read or write goes straight to the native record, so reading twice makes two native calls
  /// and sees any change native code made in between.
  /// </summary>
  public int Code {
    set {
      RPGMCombatSystemPINVOKE.AvatarData_Code_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.AvatarData_Code_get(swigCPtr);
      return ret;
    } 
  }

  public int RaceType {
    set {
      RPGMCombatSystemPINVOKE.AvatarData_RaceType_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.AvatarData_RaceType_get(swigCPtr);
      return ret;
    } 
  }

  public int DetectValue {
    set {
      RPGMCombatSystemPINVOKE.AvatarData_DetectValue_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.AvatarData_DetectValue_get(swigCPtr);
      return ret;
    } 
  }

  public int Str {
    set {
      RPGMCombatSystemPINVOKE.AvatarData_Str_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.AvatarData_Str_get(swigCPtr);
      return ret;
    } 
  }

  public int Dex {
    set {
      RPGMCombatSystemPINVOKE.AvatarData_Dex_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.AvatarData_Dex_get(swigCPtr);
      return ret;
    } 
  }

  public int Agi {
    set {
      RPGMCombatSystemPINVOKE.AvatarData_Agi_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.AvatarData_Agi_get(swigCPtr);
      return ret;
    } 
  }

  public int Int {
    set {
      RPGMCombatSystemPINVOKE.AvatarData_Int_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.AvatarData_Int_get(swigCPtr);
      return ret;
    } 
  }

  public int Con {
    set {
      RPGMCombatSystemPINVOKE.AvatarData_Con_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.AvatarData_Con_get(swigCPtr);
      return ret;
    } 
  }

  public int Wis {
    set {
      RPGMCombatSystemPINVOKE.AvatarData_Wis_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.AvatarData_Wis_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The index is passed to native code without any managed range check.
  /// </summary>
  public int GetDisposition(int inIndex) {
    int ret = RPGMCombatSystemPINVOKE.AvatarData_GetDisposition(swigCPtr, inIndex);
    return ret;
  }

  public int GetDeckCaseRaceToFlag(int cardRace) {
    int ret = RPGMCombatSystemPINVOKE.AvatarData_GetDeckCaseRaceToFlag(swigCPtr, cardRace);
    return ret;
  }

  /// <summary>
  /// Takes the same cardRace argument as GetDeckCaseRaceToFlag but returns a bool rather than an
  /// int.
  /// </summary>
  public bool GetDeckCaseRaceToEnum(int cardRace) {
    bool ret = RPGMCombatSystemPINVOKE.AvatarData_GetDeckCaseRaceToEnum(swigCPtr, cardRace);
    return ret;
  }

  public bool GetRaceType(int cardRace) {
    bool ret = RPGMCombatSystemPINVOKE.AvatarData_GetRaceType(swigCPtr, cardRace);
    return ret;
  }

}
