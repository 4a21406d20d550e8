/*
 * Wraps a native combat avatar behind a handle so that C# can query its cards, stats and enemy and
 * advance it by a time step. Every method forwards the handle to a RPGMCombatSystemPINVOKE
 * function. The objects these methods return are fresh wrappers that do not own their native
 * memory. An Avatar made with the public constructor owns its native object and frees it through
 * Dispose or the finalizer.
 */
using System;
using System.Runtime.InteropServices;

public class Avatar : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// cMemoryOwn decides whether Dispose deletes the native object, and the HandleRef keeps this
  /// wrapper from being collected while its pointer is in use in a native call.
  /// </summary>
  internal Avatar(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public Avatar() : this(RPGMCombatSystemPINVOKE.new_Avatar(), true) {
  }

  internal static HandleRef getCPtr(Avatar obj) {
    // A null wrapper maps to a zero handle, so passing null to AddPlayerCard or SetEnemyAvatar
    // sends a null pointer to native code.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Avatar() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before the delete and the handle is zeroed after it, so a second
          // Dispose deletes nothing.
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_Avatar(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public bool AddPlayerCard(PlayerCard pCard) {
    bool ret = RPGMCombatSystemPINVOKE.Avatar_AddPlayerCard(swigCPtr, PlayerCard.getCPtr(pCard));
    return ret;
  }

  public PlayerCard GetPlayerCard(int Index) {
    IntPtr cPtr = RPGMCombatSystemPINVOKE.Avatar_GetPlayerCard(swigCPtr, Index);
    // A zero pointer yields null. Otherwise every call builds a new non-owning wrapper, so two
    // calls for the same card return different objects.
    PlayerCard ret = (cPtr == IntPtr.Zero) ? null : new PlayerCard(cPtr, false);
    return ret;
  }

  public PlayerCard GetPlayerCardByGID(long GID) {
    IntPtr cPtr = RPGMCombatSystemPINVOKE.Avatar_GetPlayerCardByGID(swigCPtr, GID);
    PlayerCard ret = (cPtr == IntPtr.Zero) ? null : new PlayerCard(cPtr, false);
    return ret;
  }

  public PlayerCard GetLastPlayerCard() {
    IntPtr cPtr = RPGMCombatSystemPINVOKE.Avatar_GetLastPlayerCard(swigCPtr);
    PlayerCard ret = (cPtr == IntPtr.Zero) ? null : new PlayerCard(cPtr, false);
    return ret;
  }

  public int GetAlivePlayerCardCount() {
    int ret = RPGMCombatSystemPINVOKE.Avatar_GetAlivePlayerCardCount(swigCPtr);
    return ret;
  }

  public int GetPlayerCardJobGoup(int Index) {
    int ret = RPGMCombatSystemPINVOKE.Avatar_GetPlayerCardJobGoup(swigCPtr, Index);
    return ret;
  }

  public bool Update(float fDelta) {
    bool ret = RPGMCombatSystemPINVOKE.Avatar_Update(swigCPtr, fDelta);
    return ret;
  }

  public bool ProcessByRecord(float fDelta) {
    bool ret = RPGMCombatSystemPINVOKE.Avatar_ProcessByRecord(swigCPtr, fDelta);
    return ret;
  }

  public int GetAvatarCode() {
    int ret = RPGMCombatSystemPINVOKE.Avatar_GetAvatarCode(swigCPtr);
    return ret;
  }

  public Avatar GetEnemyAvatar() {
    IntPtr cPtr = RPGMCombatSystemPINVOKE.Avatar_GetEnemyAvatar(swigCPtr);
    Avatar ret = (cPtr == IntPtr.Zero) ? null : new Avatar(cPtr, false);
    return ret;
  }

  public int GetTeamSide() {
    int ret = RPGMCombatSystemPINVOKE.Avatar_GetTeamSide(swigCPtr);
    return ret;
  }

  public int GetUserGameID() {
    int ret = RPGMCombatSystemPINVOKE.Avatar_GetUserGameID(swigCPtr);
    return ret;
  }

  public string GetDeckName() {
    string ret = RPGMCombatSystemPINVOKE.Avatar_GetDeckName(swigCPtr);
    return ret;
  }

  public string GetNickName() {
    string ret = RPGMCombatSystemPINVOKE.Avatar_GetNickName(swigCPtr);
    return ret;
  }

  public int GetRating() {
    int ret = RPGMCombatSystemPINVOKE.Avatar_GetRating(swigCPtr);
    return ret;
  }

  public bool IsBot() {
    bool ret = RPGMCombatSystemPINVOKE.Avatar_IsBot(swigCPtr);
    return ret;
  }

  public void SetEnemyAvatar(Avatar pEnemyAvatar) {
    RPGMCombatSystemPINVOKE.Avatar_SetEnemyAvatar(swigCPtr, Avatar.getCPtr(pEnemyAvatar));
  }

}
