/*
 * Wraps a native record table that the combat library reaches through a HandleRef. The public
 * constructor creates the table natively and owns it, while the internal constructor wraps an
 * existing pointer with the ownership flag it is given. Every method passes the handle and its
 * arguments straight to the combat library and returns its result.
 */
using System;
using System.Runtime.InteropServices;

public class RecordDataTable : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// When cMemoryOwn is false the pointer is only borrowed, and Dispose will not delete it.
  /// </summary>
  internal RecordDataTable(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public RecordDataTable() : this(RPGMCombatSystemPINVOKE.new_RecordDataTable(), true) {
  }

  /// <summary>
  /// A null wrapper becomes a zero handle, so a null object can be passed to native calls.
  /// </summary>
  internal static HandleRef getCPtr(RecordDataTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RecordDataTable() {
    Dispose();
  }

  /// <summary>
  /// The lock and the zero-handle check make a second Dispose do nothing. The native delete runs
  /// only while this wrapper owns the pointer, and SuppressFinalize stops the finalizer from
  /// repeating the work.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_RecordDataTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public bool OpenRecordData(string szFileName) {
    bool ret = RPGMCombatSystemPINVOKE.RecordDataTable_OpenRecordData(swigCPtr, szFileName);
    return ret;
  }

  public bool BeginReadRecordStreamData(bool bResetRecordTable) {
    bool ret = RPGMCombatSystemPINVOKE.RecordDataTable_BeginReadRecordStreamData(swigCPtr, bResetRecordTable);
    return ret;
  }

  public bool ReadRecordStreamData(string szStreamData) {
    bool ret = RPGMCombatSystemPINVOKE.RecordDataTable_ReadRecordStreamData(swigCPtr, szStreamData);
    return ret;
  }

  public bool SetLineUp(Avatar pAvatar) {
    bool ret = RPGMCombatSystemPINVOKE.RecordDataTable_SetLineUp(swigCPtr, Avatar.getCPtr(pAvatar));
    return ret;
  }

  public bool Update(float fDelta) {
    bool ret = RPGMCombatSystemPINVOKE.RecordDataTable_Update(swigCPtr, fDelta);
    return ret;
  }

  public void UpdateForce(float fDelta) {
    RPGMCombatSystemPINVOKE.RecordDataTable_UpdateForce(swigCPtr, fDelta);
  }

  public int GetMaxLine() {
    int ret = RPGMCombatSystemPINVOKE.RecordDataTable_GetMaxLine(swigCPtr);
    return ret;
  }
}
