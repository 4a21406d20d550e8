/*
 * Wraps a native card record that exposes only its Brief sub-record and its code string, both
 * reached through RPGMCombatSystemPINVOKE with the stored handle. Ownership and disposal follow
 * cMemoryOwn.
 */
using System;
using System.Runtime.InteropServices;

public class CardData : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CardData(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public CardData() : this(RPGMCombatSystemPINVOKE.new_CardData(), true) {
  }

  internal static HandleRef getCPtr(CardData obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CardData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_CardData(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public CardDataBrief Brief {
    set {
      RPGMCombatSystemPINVOKE.CardData_Brief_set(swigCPtr, CardDataBrief.getCPtr(value));
    } 
    get {
      IntPtr cPtr = RPGMCombatSystemPINVOKE.CardData_Brief_get(swigCPtr);
      // The returned wrapper does not own its memory, so disposing it leaves the native brief in
      // place, and every read makes a new wrapper.
      CardDataBrief ret = (cPtr == IntPtr.Zero) ? null : new CardDataBrief(cPtr, false);
      return ret;
    } 
  }

  public string GetCode() {
    string ret = RPGMCombatSystemPINVOKE.CardData_GetCode(swigCPtr);
    return ret;
  }

}
