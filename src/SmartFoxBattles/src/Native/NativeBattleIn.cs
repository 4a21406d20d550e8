/*
 * Describes a battle setup to the native combat system, using per-side fields for the Red and Blue
 * players plus a few battle-wide ones, all held in an unmanaged record. A caller builds it with
 * the public constructor, then fills it through the properties and through SetRedCardBrief and
 * SetBlueCardBrief, each of which forwards to RPGMCombatSystemPINVOKE at once. Card data moves as
 * NativeCardBrief handles: setters pass a card's handle, and getters wrap the returned address in
 * a non-owning NativeCardBrief. Only the two indexed setters check for a pending native exception
 * and rethrow it.
 */
using System;
using System.Runtime.InteropServices;

public class NativeBattleIn : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for a setup created by the public constructor, and only then does Dispose delete the
  /// native record.
  /// </summary>
  protected bool swigCMemOwn;

  internal NativeBattleIn(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef keeps this wrapper alive through each native call, so the finalizer cannot free
    // the record while a call still uses it.
    swigCPtr = new HandleRef(this, cPtr);
  }

  public NativeBattleIn() : this(RPGMCombatSystemPINVOKE.new_NativeBattleIn(), true) {
  }

  internal static HandleRef getCPtr(NativeBattleIn obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NativeBattleIn() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // A zeroed handle makes repeated Dispose calls do nothing, and SuppressFinalize below stops
      // the finalizer from calling Dispose after a manual Dispose.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_NativeBattleIn(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public bool IsPVE {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_IsPVE_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.NativeBattleIn_IsPVE_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Each Red field has a Blue counterpart with its own native setter and getter, and writing one
  /// side leaves the other side unchanged.
  /// </summary>
  public int RedUserGameID {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_RedUserGameID_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_RedUserGameID_get(swigCPtr);
      return ret;
    } 
  }

  public int BlueUserGameID {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_BlueUserGameID_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_BlueUserGameID_get(swigCPtr);
      return ret;
    } 
  }

  public int RedAvatarCode {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_RedAvatarCode_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_RedAvatarCode_get(swigCPtr);
      return ret;
    } 
  }

  public int RedAvatarDisposition {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_RedAvatarDisposition_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_RedAvatarDisposition_get(swigCPtr);
      return ret;
    } 
  }

  public int BlueAvatrarCode {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_BlueAvatrarCode_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_BlueAvatrarCode_get(swigCPtr);
      return ret;
    } 
  }

  public int BlueavatarDisposition {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_BlueavatarDisposition_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_BlueavatarDisposition_get(swigCPtr);
      return ret;
    } 
  }

  public string RedDeckName {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_RedDeckName_set(swigCPtr, value);
    } 
    get {
      string ret = RPGMCombatSystemPINVOKE.NativeBattleIn_RedDeckName_get(swigCPtr);
      return ret;
    } 
  }

  public string BlueDeckName {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_BlueDeckName_set(swigCPtr, value);
    } 
    get {
      string ret = RPGMCombatSystemPINVOKE.NativeBattleIn_BlueDeckName_get(swigCPtr);
      return ret;
    } 
  }

  public string RedNickName {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_RedNickName_set(swigCPtr, value);
    } 
    get {
      string ret = RPGMCombatSystemPINVOKE.NativeBattleIn_RedNickName_get(swigCPtr);
      return ret;
    } 
  }

  public string BlueNickName {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_BlueNickName_set(swigCPtr, value);
    } 
    get {
      string ret = RPGMCombatSystemPINVOKE.NativeBattleIn_BlueNickName_get(swigCPtr);
      return ret;
    } 
  }

  public bool bRedIsBot {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_bRedIsBot_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.NativeBattleIn_bRedIsBot_get(swigCPtr);
      return ret;
    } 
  }

  public bool bBlueIsBot {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_bBlueIsBot_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.NativeBattleIn_bBlueIsBot_get(swigCPtr);
      return ret;
    } 
  }

  public int RedRating {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_RedRating_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_RedRating_get(swigCPtr);
      return ret;
    } 
  }

  public int BlueRating {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_BlueRating_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_BlueRating_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Only the card's handle is passed to native code, and a null card passes a zero handle; what
  /// the native setter keeps is decided there.
  /// </summary>
  public NativeCardBrief RedCards {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_RedCards_set(swigCPtr, NativeCardBrief.getCPtr(value));
    } 
    get {
      IntPtr cPtr = RPGMCombatSystemPINVOKE.NativeBattleIn_RedCards_get(swigCPtr);
      // Each read creates a new NativeCardBrief with cMemoryOwn false, so disposing it never frees
      // the card data, and a zero address comes back as null.
      NativeCardBrief ret = (cPtr == IntPtr.Zero) ? null : new NativeCardBrief(cPtr, false);
      return ret;
    } 
  }

  public NativeCardBrief BlueCards {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_BlueCards_set(swigCPtr, NativeCardBrief.getCPtr(value));
    } 
    get {
      IntPtr cPtr = RPGMCombatSystemPINVOKE.NativeBattleIn_BlueCards_get(swigCPtr);
      NativeCardBrief ret = (cPtr == IntPtr.Zero) ? null : new NativeCardBrief(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// A plain integer stored beside IsPVE, and the wrapper does not tie the two together.
  /// </summary>
  public int DungeonFloorIndex {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_DungeonFloorIndex_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_DungeonFloorIndex_get(swigCPtr);
      return ret;
    } 
  }

  public int RedUserLeagueID {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_RedUserLeagueID_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_RedUserLeagueID_get(swigCPtr);
      return ret;
    } 
  }

  public int BlueUserLeagueID {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_BlueUserLeagueID_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_BlueUserLeagueID_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// This flag is separate from RedDeckRace, so setting the race does not set the flag, and each
  /// must be written on its own.
  /// </summary>
  public bool bRedDeckRaceEffect {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_bRedDeckRaceEffect_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.NativeBattleIn_bRedDeckRaceEffect_get(swigCPtr);
      return ret;
    } 
  }

  public int RedDeckRace {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_RedDeckRace_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_RedDeckRace_get(swigCPtr);
      return ret;
    } 
  }

  public bool bBlueDeckRaceEffect {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_bBlueDeckRaceEffect_set(swigCPtr, value);
    } 
    get {
      bool ret = RPGMCombatSystemPINVOKE.NativeBattleIn_bBlueDeckRaceEffect_get(swigCPtr);
      return ret;
    } 
  }

  public int BlueDeckRace {
    set {
      RPGMCombatSystemPINVOKE.NativeBattleIn_BlueDeckRace_set(swigCPtr, value);
    } 
    get {
      int ret = RPGMCombatSystemPINVOKE.NativeBattleIn_BlueDeckRace_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Forwards idx and the brief's handle to native code without checking idx on the managed side.
  /// </summary>
  public void SetRedCardBrief(int idx, NativeCardBrief brief) {
    RPGMCombatSystemPINVOKE.NativeBattleIn_SetRedCardBrief(swigCPtr, idx, NativeCardBrief.getCPtr(brief));
    // Native code can leave an exception pending instead of throwing across the boundary. Checking
    // right after the call turns it into a managed exception here, before the caller continues.
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Mirrors SetRedCardBrief for the Blue side, including the pending-exception check after the
  /// call.
  /// </summary>
  public void SetBlueCardBrief(int idx, NativeCardBrief brief) {
    RPGMCombatSystemPINVOKE.NativeBattleIn_SetBlueCardBrief(swigCPtr, idx, NativeCardBrief.getCPtr(brief));
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
  }

}
