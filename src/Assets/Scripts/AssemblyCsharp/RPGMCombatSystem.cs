/// <summary>
/// Exposes the combat system's global native functions as static members. These cover lengths read
/// from the native side, registration of an event observer and logger, loading and unloading of
/// data, template and card or avatar lookups, and running a simulation. Each call goes straight to
/// RPGMCombatSystemPINVOKE. Only RunSimulation, FindCardData and FindAvatarData also rethrow a
/// pending native exception.
/// </summary>
public class RPGMCombatSystem {
  /// <summary>
  /// Each read calls into native code again; nothing is cached on the managed side.
  /// </summary>
  public static int CardCodeLen {
    get {
      int ret = RPGMCombatSystemPINVOKE.CardCodeLen_get();
      return ret;
    } 
  }

  public static int RedCardsLen {
    get {
      int ret = RPGMCombatSystemPINVOKE.RedCardsLen_get();
      return ret;
    } 
  }

  public static int BlueCardsLen {
    get {
      int ret = RPGMCombatSystemPINVOKE.BlueCardsLen_get();
      return ret;
    } 
  }

  /// <summary>
  /// Only the observer's pointer is passed, and a null observer becomes a zero pointer. Nothing
  /// here keeps a reference to the managed EventObserver.
  /// </summary>
  public static void SetEventObserver(EventObserver newObserver) {
    RPGMCombatSystemPINVOKE.SetEventObserver(EventObserver.getCPtr(newObserver));
  }

  public static void SetEventLogger(EventObserver newLogger) {
    RPGMCombatSystemPINVOKE.SetEventLogger(EventObserver.getCPtr(newLogger));
  }

  public static bool LoadTemplete(string szFileName) {
    bool ret = RPGMCombatSystemPINVOKE.LoadTemplete(szFileName);
    return ret;
  }

  /// <summary>
  /// The three wrappers are passed as pointers. The bool result is returned only when no native
  /// exception is pending; otherwise that exception is thrown instead.
  /// </summary>
  public static bool RunSimulation(NativeBattleIn battleIn, NativeBattleOut battleOut, RecordDataTable gRecordDataTable) {
    bool ret = RPGMCombatSystemPINVOKE.RunSimulation(NativeBattleIn.getCPtr(battleIn), NativeBattleOut.getCPtr(battleOut), RecordDataTable.getCPtr(gRecordDataTable));
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// inCardData is passed as a pointer, and a pending native exception replaces the bool result.
  /// </summary>
  public static bool FindCardData(string szCardCode, CardData inCardData) {
    bool ret = RPGMCombatSystemPINVOKE.FindCardData(szCardCode, CardData.getCPtr(inCardData));
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool FindAvatarData(int inCode, AvatarData inAvatarData) {
    bool ret = RPGMCombatSystemPINVOKE.FindAvatarData(inCode, AvatarData.getCPtr(inAvatarData));
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns nothing and makes no pending-exception check, unlike LoadTemplete, which returns a
  /// bool.
  /// </summary>
  public static void LoadXMLData(string szPath) {
    RPGMCombatSystemPINVOKE.LoadXMLData(szPath);
  }

  public static void UnlaodXMLData() {
    RPGMCombatSystemPINVOKE.UnlaodXMLData();
  }

}
