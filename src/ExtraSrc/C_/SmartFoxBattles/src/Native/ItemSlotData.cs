/*
 * Wraps a native item-slot record whose two integer fields live in unmanaged memory. Every
 * property read or write is forwarded through RPGMCombatSystemPINVOKE, and Dispose frees the
 * record only when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

public class ItemSlotData : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for wrappers that allocated their record, and Dispose clears it before deleting, so
  /// the record is freed at most once.
  /// </summary>
  protected bool swigCMemOwn;

  internal ItemSlotData(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef keeps this wrapper reachable for the length of each native call made with it.
    swigCPtr = new HandleRef(this, cPtr);
  }

  public ItemSlotData() : this(RPGMCombatSystemPINVOKE.new_ItemSlotData(), true) {
  }

  internal static HandleRef getCPtr(ItemSlotData obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ItemSlotData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_ItemSlotData(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int WeaponItem {
    set {
      RPGMCombatSystemPINVOKE.ItemSlotData_WeaponItem_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.ItemSlotData_WeaponItem_get(swigCPtr);
      return ret;
    } 
  }

  public int WeaponRandomNumber {
    set {
      RPGMCombatSystemPINVOKE.ItemSlotData_WeaponRandomNumber_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.ItemSlotData_WeaponRandomNumber_get(swigCPtr);
      return ret;
    } 
  }

}
