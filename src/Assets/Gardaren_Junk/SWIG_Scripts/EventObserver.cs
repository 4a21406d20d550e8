/// <summary>
/// Wraps a native event-observer object so that managed code can receive combat, logging and update
/// callbacks from native code by subclassing it and overriding its virtual methods. The public
/// constructor creates the native object, stores the instance in a static field and registers one
/// static callback for each method the runtime subclass overrides, passing null for the others.
/// Native code calls those static callbacks, which forward to the virtual methods on the stored
/// instance so that the override runs. When managed code calls a virtual method directly, it uses
/// reflection to check for an override and picks one of two native entry points. Dispose or the
/// finalizer releases the native object when this wrapper owns it.
/// </summary>
public class EventObserver : System.IDisposable {
  /// <summary>
  /// Every static callback below forwards to this instance. The public constructor sets it, and all
  /// instances share it, so only the most recently constructed observer receives native callbacks.
  /// The forwarders read it without a null check, so a callback that arrives before any public
  /// construction throws NullReferenceException.
  /// </summary>
  private static EventObserver sInstance;
  /// <summary>
  /// Holds the native object. HandleRef keeps this wrapper reachable for the length of each native
  /// call that receives it. Dispose resets it to a zero handle, and getCPtr returns that zero
  /// handle afterwards.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object. Dispose clears it before the delete, so
  /// the delete runs at most once.
  /// </summary>
  protected bool swigCMemOwn;
  /// <summary>
  /// Holds the delegates passed to native code in SwigDirectorConnect, one per overridable method,
  /// numbered like the type lists below. Keeping them in fields stops the garbage collector from
  /// collecting them while native code holds pointers to them. Each stays null when the subclass
  /// does not override the matching method.
  /// </summary>
  private EventObserver.SwigDelegateEventObserver_0 swigDelegate0;
  private EventObserver.SwigDelegateEventObserver_1 swigDelegate1;
  private EventObserver.SwigDelegateEventObserver_2 swigDelegate2;
  private EventObserver.SwigDelegateEventObserver_3 swigDelegate3;
  private EventObserver.SwigDelegateEventObserver_4 swigDelegate4;
  private EventObserver.SwigDelegateEventObserver_5 swigDelegate5;
  private EventObserver.SwigDelegateEventObserver_6 swigDelegate6;
  private EventObserver.SwigDelegateEventObserver_7 swigDelegate7;
  private EventObserver.SwigDelegateEventObserver_8 swigDelegate8;
  private EventObserver.SwigDelegateEventObserver_9 swigDelegate9;
  private EventObserver.SwigDelegateEventObserver_10 swigDelegate10;
  private EventObserver.SwigDelegateEventObserver_11 swigDelegate11;
  private EventObserver.SwigDelegateEventObserver_12 swigDelegate12;
  private EventObserver.SwigDelegateEventObserver_13 swigDelegate13;
  private EventObserver.SwigDelegateEventObserver_14 swigDelegate14;
  private EventObserver.SwigDelegateEventObserver_15 swigDelegate15;
  private EventObserver.SwigDelegateEventObserver_16 swigDelegate16;
  private EventObserver.SwigDelegateEventObserver_17 swigDelegate17;
  private EventObserver.SwigDelegateEventObserver_18 swigDelegate18;
  private EventObserver.SwigDelegateEventObserver_19 swigDelegate19;
  private EventObserver.SwigDelegateEventObserver_20 swigDelegate20;
  private EventObserver.SwigDelegateEventObserver_21 swigDelegate21;
  private EventObserver.SwigDelegateEventObserver_22 swigDelegate22;

  /// <summary>
  /// Wraps an existing native pointer without registering callbacks and without touching sInstance.
  /// cMemoryOwn decides whether Dispose deletes the native object.
  /// </summary>
  internal EventObserver(System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Chains to the internal constructor first, so swigCPtr is set before SwigDirectorConnect passes
  /// it to native code. This wrapper owns the new native object.
  /// </summary>
  public EventObserver() : this(RPGMCombatSystemPINVOKE.new_EventObserver(), true) {
    // Set before registration, so any callback native code makes once the delegates are connected
    // finds this instance. Constructing a second observer redirects all callbacks to the new one.
    sInstance = this;
    // Runs while the base constructor is executing, yet GetType already reports the subclass, so
    // reflection sees the overrides of the type being constructed.
    SwigDirectorConnect();
  }

  /// <summary>
  /// Parameter type lists used to find each virtual method by exact signature; list n belongs to
  /// the method registered through delegate n. Each list must match its method's parameters
  /// exactly, or GetMethod returns null and SwigDerivedClassHasMethod throws. For example, list 5
  /// holds int, long, int, int, int, float, int, long, which are the eight parameters of
  /// onEvent_PlayHit.
  /// </summary>
  private static System.Type[] swigMethodTypes0 = new System.Type[] { typeof(int), typeof(string) };
  private static System.Type[] swigMethodTypes1 = new System.Type[] { typeof(string) };
  private static System.Type[] swigMethodTypes2 = new System.Type[] { typeof(int), typeof(long), typeof(string) };
  private static System.Type[] swigMethodTypes3 = new System.Type[] { typeof(int), typeof(long), typeof(string), typeof(int), typeof(int) };
  private static System.Type[] swigMethodTypes4 = new System.Type[] { typeof(int), typeof(long), typeof(float) };
  private static System.Type[] swigMethodTypes5 = new System.Type[] { typeof(int), typeof(long), typeof(int), typeof(int), typeof(int), typeof(float), typeof(int), typeof(long) };
  private static System.Type[] swigMethodTypes6 = new System.Type[] { typeof(int), typeof(long), typeof(int), typeof(int), typeof(int), typeof(float), typeof(int), typeof(long) };
  private static System.Type[] swigMethodTypes7 = new System.Type[] { typeof(int), typeof(long), typeof(float) };
  private static System.Type[] swigMethodTypes8 = new System.Type[] { typeof(int), typeof(long) };
  private static System.Type[] swigMethodTypes9 = new System.Type[] { typeof(int), typeof(long), typeof(int) };
  private static System.Type[] swigMethodTypes10 = new System.Type[] { typeof(int), typeof(long), typeof(int) };
  private static System.Type[] swigMethodTypes11 = new System.Type[] { typeof(int), typeof(long), typeof(int) };
  private static System.Type[] swigMethodTypes12 = new System.Type[] { typeof(int), typeof(long), typeof(int) };
  private static System.Type[] swigMethodTypes13 = new System.Type[] { typeof(int), typeof(long), typeof(int) };
  private static System.Type[] swigMethodTypes14 = new System.Type[] { typeof(int), typeof(long), typeof(long), typeof(int), typeof(int) };
  private static System.Type[] swigMethodTypes15 = new System.Type[] { typeof(int), typeof(long) };
  private static System.Type[] swigMethodTypes16 = new System.Type[] { typeof(int), typeof(long), typeof(long), typeof(int), typeof(int), typeof(int) };
  private static System.Type[] swigMethodTypes17 = new System.Type[] { typeof(int), typeof(long), typeof(float) };
  private static System.Type[] swigMethodTypes18 = new System.Type[] { typeof(int) };
  private static System.Type[] swigMethodTypes19 = new System.Type[] { typeof(int), typeof(long), typeof(int), typeof(int) };
  /// <summary>
  /// This list selects the parameterless onEvent_UpdateForceEnd. GetMethod needs an empty array
  /// here, not null, to match a method with no parameters.
  /// </summary>
  private static System.Type[] swigMethodTypes20 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes21 = new System.Type[] { typeof(float) };
  private static System.Type[] swigMethodTypes22 = new System.Type[] { typeof(int), typeof(long) };

  /// <summary>
  /// Lets other code pass this object to native calls. A null observer becomes a zero handle
  /// instead of throwing.
  /// </summary>
  internal static System.Runtime.InteropServices.HandleRef getCPtr(EventObserver obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only for wrappers that were never disposed, because Dispose suppresses finalization.
  /// </summary>
  ~EventObserver() {
    Dispose();
  }

  /// <summary>
  /// A second call finds a zero handle and only suppresses finalization again.
  /// </summary>
  public virtual void Dispose() {
    // Serialises Dispose calls on the same instance, so the ownership check and the delete do not
    // interleave.
    lock(this) {
      // A zero handle means the native side was already released, so nothing is deleted.
      if (swigCPtr.Handle != System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // Cleared before the delete, so a later Dispose cannot delete the same native object
          // twice.
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_EventObserver(swigCPtr);
        }
        // Cleared even when this wrapper does not own the object, so the wrapper stops referring
        // to native memory after Dispose.
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      // Runs on every path, including repeat calls, after which the finalizer will not run.
      System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Every virtual method below follows this pattern. When the runtime type overrides the method,
  /// for example an override calling base, the SwigExplicitEventObserver entry is used; otherwise
  /// the plain entry is used. The explicit entry reaches the native implementation without being
  /// dispatched back through the registered callback into the same override. Each call runs a
  /// reflection lookup first.
  /// </summary>
  public virtual void LogOut(int logLevel, string szText) {
    if (SwigDerivedClassHasMethod("LogOut", swigMethodTypes0))
      RPGMCombatSystemPINVOKE.EventObserver_LogOutSwigExplicitEventObserver(swigCPtr, logLevel, szText);
    else
      RPGMCombatSystemPINVOKE.EventObserver_LogOut(swigCPtr, logLevel, szText);
  }

  /// <summary>
  /// swigMethodTypes1 holds only string, so a subclass method with different parameters counts as
  /// an overload, not an override, and the plain entry is used.
  /// </summary>
  public virtual void LogErrorOut(string szText) {
    if (SwigDerivedClassHasMethod("LogErrorOut", swigMethodTypes1))
      RPGMCombatSystemPINVOKE.EventObserver_LogErrorOutSwigExplicitEventObserver(swigCPtr, szText);
    else
      RPGMCombatSystemPINVOKE.EventObserver_LogErrorOut(swigCPtr, szText);
  }

  /// <summary>
  /// Data is forwarded as is. A null string is passed through to the native call as it stands.
  /// </summary>
  public virtual void onEvent_Debug(int TeamSide, long GID, string Data) {
    if (SwigDerivedClassHasMethod("onEvent_Debug", swigMethodTypes2))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_DebugSwigExplicitEventObserver(swigCPtr, TeamSide, GID, Data);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_Debug(swigCPtr, TeamSide, GID, Data);
  }

  /// <summary>
  /// The five arguments are forwarded unchanged and in order. Any change to this signature must
  /// also be made in swigMethodTypes3, SwigDelegateEventObserver_3 and
  /// SwigDirectoronEvent_SkillCasting, which must all agree.
  /// </summary>
  public virtual void onEvent_SkillCasting(int TeamSide, long GID, string SkillName, int Phase, int Type) {
    if (SwigDerivedClassHasMethod("onEvent_SkillCasting", swigMethodTypes3))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_SkillCastingSwigExplicitEventObserver(swigCPtr, TeamSide, GID, SkillName, Phase, Type);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_SkillCasting(swigCPtr, TeamSide, GID, SkillName, Phase, Type);
  }

  /// <summary>
  /// Takes the same parameter shape as onEvent_PlayStun and onEvent_Dead but uses its own type
  /// list, so overriding one of them does not register the others.
  /// </summary>
  public virtual void onEvent_SkillCastingProcess(int TeamSide, long GID, float fProcess) {
    if (SwigDerivedClassHasMethod("onEvent_SkillCastingProcess", swigMethodTypes4))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_SkillCastingProcessSwigExplicitEventObserver(swigCPtr, TeamSide, GID, fProcess);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_SkillCastingProcess(swigCPtr, TeamSide, GID, fProcess);
  }

  /// <summary>
  /// byTeamSide and byGID come after HealthRate, in the same order as in swigMethodTypes5 and
  /// delegate 5. Reordering any one of these breaks the reflection match or the native call.
  /// </summary>
  public virtual void onEvent_PlayHit(int TeamSide, long GID, int Damage, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID) {
    if (SwigDerivedClassHasMethod("onEvent_PlayHit", swigMethodTypes5))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_PlayHitSwigExplicitEventObserver(swigCPtr, TeamSide, GID, Damage, Attr, Phase, HealthRate, byTeamSide, byGID);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_PlayHit(swigCPtr, TeamSide, GID, Damage, Attr, Phase, HealthRate, byTeamSide, byGID);
  }

  /// <summary>
  /// Has the same eight-parameter layout as onEvent_PlayHit, with Heal in the third position. The
  /// two use separate type lists and delegates, so each can be overridden on its own.
  /// </summary>
  public virtual void onEvent_PlayHeal(int TeamSide, long GID, int Heal, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID) {
    if (SwigDerivedClassHasMethod("onEvent_PlayHeal", swigMethodTypes6))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_PlayHealSwigExplicitEventObserver(swigCPtr, TeamSide, GID, Heal, Attr, Phase, HealthRate, byTeamSide, byGID);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_PlayHeal(swigCPtr, TeamSide, GID, Heal, Attr, Phase, HealthRate, byTeamSide, byGID);
  }

  public virtual void onEvent_PlayStun(int TeamSide, long GID, float fDuration) {
    if (SwigDerivedClassHasMethod("onEvent_PlayStun", swigMethodTypes7))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_PlayStunSwigExplicitEventObserver(swigCPtr, TeamSide, GID, fDuration);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_PlayStun(swigCPtr, TeamSide, GID, fDuration);
  }

  /// <summary>
  /// onEvent_EndStun, onEvent_CastingDone and onEvent_Summon each take only TeamSide and GID, yet
  /// each is checked and registered separately.
  /// </summary>
  public virtual void onEvent_EndStun(int TeamSide, long GID) {
    if (SwigDerivedClassHasMethod("onEvent_EndStun", swigMethodTypes8))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_EndStunSwigExplicitEventObserver(swigCPtr, TeamSide, GID);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_EndStun(swigCPtr, TeamSide, GID);
  }

  /// <summary>
  /// onEvent_AddBuff, onEvent_RemoveBuff, onEvent_AddDeBuff, onEvent_RemoveDeBuff and
  /// onEvent_AggroRanking all take int, long, int. They keep separate type lists and delegates, so
  /// a subclass can override any subset and only those get registered.
  /// </summary>
  public virtual void onEvent_AddBuff(int TeamSide, long GID, int Attr) {
    if (SwigDerivedClassHasMethod("onEvent_AddBuff", swigMethodTypes9))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_AddBuffSwigExplicitEventObserver(swigCPtr, TeamSide, GID, Attr);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_AddBuff(swigCPtr, TeamSide, GID, Attr);
  }

  public virtual void onEvent_RemoveBuff(int TeamSide, long GID, int Attr) {
    if (SwigDerivedClassHasMethod("onEvent_RemoveBuff", swigMethodTypes10))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_RemoveBuffSwigExplicitEventObserver(swigCPtr, TeamSide, GID, Attr);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_RemoveBuff(swigCPtr, TeamSide, GID, Attr);
  }

  public virtual void onEvent_AddDeBuff(int TeamSide, long GID, int Attr) {
    if (SwigDerivedClassHasMethod("onEvent_AddDeBuff", swigMethodTypes11))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_AddDeBuffSwigExplicitEventObserver(swigCPtr, TeamSide, GID, Attr);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_AddDeBuff(swigCPtr, TeamSide, GID, Attr);
  }

  public virtual void onEvent_RemoveDeBuff(int TeamSide, long GID, int Attr) {
    if (SwigDerivedClassHasMethod("onEvent_RemoveDeBuff", swigMethodTypes12))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_RemoveDeBuffSwigExplicitEventObserver(swigCPtr, TeamSide, GID, Attr);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_RemoveDeBuff(swigCPtr, TeamSide, GID, Attr);
  }

  public virtual void onEvent_AggroRanking(int TeamSide, long GID, int Ranking) {
    if (SwigDerivedClassHasMethod("onEvent_AggroRanking", swigMethodTypes13))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_AggroRankingSwigExplicitEventObserver(swigCPtr, TeamSide, GID, Ranking);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_AggroRanking(swigCPtr, TeamSide, GID, Ranking);
  }

  /// <summary>
  /// Takes two long values, Source and Target, where most events take a single GID.
  /// </summary>
  public virtual void onEvent_ComponentArrow(int TeamSide, long Source, long Target, int Attr, int Mana) {
    if (SwigDerivedClassHasMethod("onEvent_ComponentArrow", swigMethodTypes14))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_ComponentArrowSwigExplicitEventObserver(swigCPtr, TeamSide, Source, Target, Attr, Mana);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_ComponentArrow(swigCPtr, TeamSide, Source, Target, Attr, Mana);
  }

  public virtual void onEvent_CastingDone(int TeamSide, long GID) {
    if (SwigDerivedClassHasMethod("onEvent_CastingDone", swigMethodTypes15))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_CastingDoneSwigExplicitEventObserver(swigCPtr, TeamSide, GID);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_CastingDone(swigCPtr, TeamSide, GID);
  }

  /// <summary>
  /// Adds DodgeType between Target and Attr. swigMethodTypes16 holds six entries in that same
  /// order.
  /// </summary>
  public virtual void onEvent_Dodge(int TeamSide, long Source, long Target, int DodgeType, int Attr, int Mana) {
    if (SwigDerivedClassHasMethod("onEvent_Dodge", swigMethodTypes16))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_DodgeSwigExplicitEventObserver(swigCPtr, TeamSide, Source, Target, DodgeType, Attr, Mana);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_Dodge(swigCPtr, TeamSide, Source, Target, DodgeType, Attr, Mana);
  }

  public virtual void onEvent_Dead(int TeamSide, long GID, float inTime) {
    if (SwigDerivedClassHasMethod("onEvent_Dead", swigMethodTypes17))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_DeadSwigExplicitEventObserver(swigCPtr, TeamSide, GID, inTime);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_Dead(swigCPtr, TeamSide, GID, inTime);
  }

  /// <summary>
  /// Passes only TeamSide; swigMethodTypes18 lists a single int.
  /// </summary>
  public virtual void onEvent_EndBattle(int TeamSide) {
    if (SwigDerivedClassHasMethod("onEvent_EndBattle", swigMethodTypes18))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_EndBattleSwigExplicitEventObserver(swigCPtr, TeamSide);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_EndBattle(swigCPtr, TeamSide);
  }

  /// <summary>
  /// CustomEffect and Value are forwarded unchanged in that order, matching swigMethodTypes19.
  /// </summary>
  public virtual void onEvent_PlayCustomEffect(int TeamSide, long GID, int CustomEffect, int Value) {
    if (SwigDerivedClassHasMethod("onEvent_PlayCustomEffect", swigMethodTypes19))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_PlayCustomEffectSwigExplicitEventObserver(swigCPtr, TeamSide, GID, CustomEffect, Value);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_PlayCustomEffect(swigCPtr, TeamSide, GID, CustomEffect, Value);
  }

  /// <summary>
  /// Takes no arguments besides the native handle, and its type list is empty.
  /// </summary>
  public virtual void onEvent_UpdateForceEnd() {
    if (SwigDerivedClassHasMethod("onEvent_UpdateForceEnd", swigMethodTypes20))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_UpdateForceEndSwigExplicitEventObserver(swigCPtr);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_UpdateForceEnd(swigCPtr);
  }

  /// <summary>
  /// The only event whose single argument is a float. It matches swigMethodTypes21 and no other
  /// list.
  /// </summary>
  public virtual void onEvent_UpdateForce(float fDelta) {
    if (SwigDerivedClassHasMethod("onEvent_UpdateForce", swigMethodTypes21))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_UpdateForceSwigExplicitEventObserver(swigCPtr, fDelta);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_UpdateForce(swigCPtr, fDelta);
  }

  public virtual void onEvent_Summon(int TeamSide, long GID) {
    if (SwigDerivedClassHasMethod("onEvent_Summon", swigMethodTypes22))
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_SummonSwigExplicitEventObserver(swigCPtr, TeamSide, GID);
    else
      RPGMCombatSystemPINVOKE.EventObserver_onEvent_Summon(swigCPtr, TeamSide, GID);
  }

  /// <summary>
  /// Registers callbacks only for overridden methods. Each check uses the same name and type list
  /// as the matching virtual method, so both places make the same decision. For example, a subclass
  /// that overrides only onEvent_Dead sets swigDelegate17, and the other 22 delegate arguments
  /// reach native code as null.
  /// </summary>
  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("LogOut", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateEventObserver_0(SwigDirectorLogOut);
    if (SwigDerivedClassHasMethod("LogErrorOut", swigMethodTypes1))
      swigDelegate1 = new SwigDelegateEventObserver_1(SwigDirectorLogErrorOut);
    if (SwigDerivedClassHasMethod("onEvent_Debug", swigMethodTypes2))
      swigDelegate2 = new SwigDelegateEventObserver_2(SwigDirectoronEvent_Debug);
    if (SwigDerivedClassHasMethod("onEvent_SkillCasting", swigMethodTypes3))
      swigDelegate3 = new SwigDelegateEventObserver_3(SwigDirectoronEvent_SkillCasting);
    if (SwigDerivedClassHasMethod("onEvent_SkillCastingProcess", swigMethodTypes4))
      swigDelegate4 = new SwigDelegateEventObserver_4(SwigDirectoronEvent_SkillCastingProcess);
    if (SwigDerivedClassHasMethod("onEvent_PlayHit", swigMethodTypes5))
      swigDelegate5 = new SwigDelegateEventObserver_5(SwigDirectoronEvent_PlayHit);
    if (SwigDerivedClassHasMethod("onEvent_PlayHeal", swigMethodTypes6))
      swigDelegate6 = new SwigDelegateEventObserver_6(SwigDirectoronEvent_PlayHeal);
    if (SwigDerivedClassHasMethod("onEvent_PlayStun", swigMethodTypes7))
      swigDelegate7 = new SwigDelegateEventObserver_7(SwigDirectoronEvent_PlayStun);
    if (SwigDerivedClassHasMethod("onEvent_EndStun", swigMethodTypes8))
      swigDelegate8 = new SwigDelegateEventObserver_8(SwigDirectoronEvent_EndStun);
    if (SwigDerivedClassHasMethod("onEvent_AddBuff", swigMethodTypes9))
      swigDelegate9 = new SwigDelegateEventObserver_9(SwigDirectoronEvent_AddBuff);
    if (SwigDerivedClassHasMethod("onEvent_RemoveBuff", swigMethodTypes10))
      swigDelegate10 = new SwigDelegateEventObserver_10(SwigDirectoronEvent_RemoveBuff);
    if (SwigDerivedClassHasMethod("onEvent_AddDeBuff", swigMethodTypes11))
      swigDelegate11 = new SwigDelegateEventObserver_11(SwigDirectoronEvent_AddDeBuff);
    if (SwigDerivedClassHasMethod("onEvent_RemoveDeBuff", swigMethodTypes12))
      swigDelegate12 = new SwigDelegateEventObserver_12(SwigDirectoronEvent_RemoveDeBuff);
    if (SwigDerivedClassHasMethod("onEvent_AggroRanking", swigMethodTypes13))
      swigDelegate13 = new SwigDelegateEventObserver_13(SwigDirectoronEvent_AggroRanking);
    if (SwigDerivedClassHasMethod("onEvent_ComponentArrow", swigMethodTypes14))
      swigDelegate14 = new SwigDelegateEventObserver_14(SwigDirectoronEvent_ComponentArrow);
    if (SwigDerivedClassHasMethod("onEvent_CastingDone", swigMethodTypes15))
      swigDelegate15 = new SwigDelegateEventObserver_15(SwigDirectoronEvent_CastingDone);
    if (SwigDerivedClassHasMethod("onEvent_Dodge", swigMethodTypes16))
      swigDelegate16 = new SwigDelegateEventObserver_16(SwigDirectoronEvent_Dodge);
    if (SwigDerivedClassHasMethod("onEvent_Dead", swigMethodTypes17))
      swigDelegate17 = new SwigDelegateEventObserver_17(SwigDirectoronEvent_Dead);
    if (SwigDerivedClassHasMethod("onEvent_EndBattle", swigMethodTypes18))
      swigDelegate18 = new SwigDelegateEventObserver_18(SwigDirectoronEvent_EndBattle);
    if (SwigDerivedClassHasMethod("onEvent_PlayCustomEffect", swigMethodTypes19))
      swigDelegate19 = new SwigDelegateEventObserver_19(SwigDirectoronEvent_PlayCustomEffect);
    if (SwigDerivedClassHasMethod("onEvent_UpdateForceEnd", swigMethodTypes20))
      swigDelegate20 = new SwigDelegateEventObserver_20(SwigDirectoronEvent_UpdateForceEnd);
    if (SwigDerivedClassHasMethod("onEvent_UpdateForce", swigMethodTypes21))
      swigDelegate21 = new SwigDelegateEventObserver_21(SwigDirectoronEvent_UpdateForce);
    if (SwigDerivedClassHasMethod("onEvent_Summon", swigMethodTypes22))
      swigDelegate22 = new SwigDelegateEventObserver_22(SwigDirectoronEvent_Summon);
    // The argument order must follow the delegate numbering 0 through 22, because native code ties
    // each position to one method.
    RPGMCombatSystemPINVOKE.EventObserver_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7, swigDelegate8, swigDelegate9, swigDelegate10, swigDelegate11, swigDelegate12, swigDelegate13, swigDelegate14, swigDelegate15, swigDelegate16, swigDelegate17, swigDelegate18, swigDelegate19, swigDelegate20, swigDelegate21, swigDelegate22);
  }

  /// <summary>
  /// Reports whether the runtime type, or a class between it and EventObserver, declares the method
  /// with exactly these parameter types. For class A : EventObserver overriding onEvent_Dead,
  /// GetMethod returns A's override, DeclaringType is A, and A.IsSubclassOf(EventObserver) is true.
  /// For a plain EventObserver, DeclaringType is EventObserver itself, and IsSubclassOf returns
  /// false for the same type.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, System.Type[] methodTypes) {
    // Searches public and non-public instance methods of the runtime type, so inherited overrides
    // from intermediate classes are found too.
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    // There is no null check: if no method matches the name and types, methodInfo is null and this
    // line throws NullReferenceException.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(EventObserver));
    return hasDerivedMethod;
  }

  /// <summary>
  /// The attribute marks this static method as a target native code can call in ahead-of-time
  /// compiled Mono builds, where such callbacks must be static. That is why the instance is reached
  /// through sInstance. Every forwarder below follows this shape.
  /// </summary>
  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_0))]
  private static void SwigDirectorLogOut(int logLevel, string szText) {
    // A virtual call, so the subclass override runs rather than the base method, which would only
    // call into native code.
    sInstance.LogOut(logLevel, szText);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_1))]
  private static void SwigDirectorLogErrorOut(string szText) {
    sInstance.LogErrorOut(szText);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_2))]
  private static void SwigDirectoronEvent_Debug(int TeamSide, long GID, string Data) {
    sInstance.onEvent_Debug(TeamSide, GID, Data);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_3))]
  private static void SwigDirectoronEvent_SkillCasting(int TeamSide, long GID, string SkillName, int Phase, int Type) {
    sInstance.onEvent_SkillCasting(TeamSide, GID, SkillName, Phase, Type);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_4))]
  private static void SwigDirectoronEvent_SkillCastingProcess(int TeamSide, long GID, float fProcess) {
    sInstance.onEvent_SkillCastingProcess(TeamSide, GID, fProcess);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_5))]
  private static void SwigDirectoronEvent_PlayHit(int TeamSide, long GID, int Damage, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID) {
    // Forwards all eight arguments in the order of delegate 5. A mismatch with the native caller
    // would shift values between parameters.
    sInstance.onEvent_PlayHit(TeamSide, GID, Damage, Attr, Phase, HealthRate, byTeamSide, byGID);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_6))]
  private static void SwigDirectoronEvent_PlayHeal(int TeamSide, long GID, int Heal, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID) {
    sInstance.onEvent_PlayHeal(TeamSide, GID, Heal, Attr, Phase, HealthRate, byTeamSide, byGID);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_7))]
  private static void SwigDirectoronEvent_PlayStun(int TeamSide, long GID, float fDuration) {
    sInstance.onEvent_PlayStun(TeamSide, GID, fDuration);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_8))]
  private static void SwigDirectoronEvent_EndStun(int TeamSide, long GID) {
    sInstance.onEvent_EndStun(TeamSide, GID);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_9))]
  private static void SwigDirectoronEvent_AddBuff(int TeamSide, long GID, int Attr) {
    sInstance.onEvent_AddBuff(TeamSide, GID, Attr);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_10))]
  private static void SwigDirectoronEvent_RemoveBuff(int TeamSide, long GID, int Attr) {
    sInstance.onEvent_RemoveBuff(TeamSide, GID, Attr);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_11))]
  private static void SwigDirectoronEvent_AddDeBuff(int TeamSide, long GID, int Attr) {
    sInstance.onEvent_AddDeBuff(TeamSide, GID, Attr);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_12))]
  private static void SwigDirectoronEvent_RemoveDeBuff(int TeamSide, long GID, int Attr) {
    sInstance.onEvent_RemoveDeBuff(TeamSide, GID, Attr);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_13))]
  private static void SwigDirectoronEvent_AggroRanking(int TeamSide, long GID, int Ranking) {
    sInstance.onEvent_AggroRanking(TeamSide, GID, Ranking);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_14))]
  private static void SwigDirectoronEvent_ComponentArrow(int TeamSide, long Source, long Target, int Attr, int Mana) {
    sInstance.onEvent_ComponentArrow(TeamSide, Source, Target, Attr, Mana);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_15))]
  private static void SwigDirectoronEvent_CastingDone(int TeamSide, long GID) {
    sInstance.onEvent_CastingDone(TeamSide, GID);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_16))]
  private static void SwigDirectoronEvent_Dodge(int TeamSide, long Source, long Target, int DodgeType, int Attr, int Mana) {
    // Source and Target arrive as separate long values and are forwarded in the order of delegate
    // 16.
    sInstance.onEvent_Dodge(TeamSide, Source, Target, DodgeType, Attr, Mana);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_17))]
  private static void SwigDirectoronEvent_Dead(int TeamSide, long GID, float inTime) {
    sInstance.onEvent_Dead(TeamSide, GID, inTime);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_18))]
  private static void SwigDirectoronEvent_EndBattle(int TeamSide) {
    sInstance.onEvent_EndBattle(TeamSide);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_19))]
  private static void SwigDirectoronEvent_PlayCustomEffect(int TeamSide, long GID, int CustomEffect, int Value) {
    sInstance.onEvent_PlayCustomEffect(TeamSide, GID, CustomEffect, Value);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_20))]
  private static void SwigDirectoronEvent_UpdateForceEnd() {
    // Has no arguments to forward; it only reaches the override on sInstance.
    sInstance.onEvent_UpdateForceEnd();
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_21))]
  private static void SwigDirectoronEvent_UpdateForce(float fDelta) {
    sInstance.onEvent_UpdateForce(fDelta);
  }

  [AOT.MonoPInvokeCallback (typeof(SwigDelegateEventObserver_22))]
  private static void SwigDirectoronEvent_Summon(int TeamSide, long GID) {
    // Like every forwarder, it routes to whichever observer was constructed last, whichever native
    // object raised the event.
    sInstance.onEvent_Summon(TeamSide, GID);
  }

  /// <summary>
  /// Callback signatures passed to native code. Their parameter order and types must match both the
  /// native side and the type lists above. Delegates 9 through 12 share one shape but remain
  /// distinct types, because each MonoPInvokeCallback attribute names its own delegate.
  /// </summary>
  public delegate void SwigDelegateEventObserver_0(int logLevel, string szText);
  public delegate void SwigDelegateEventObserver_1(string szText);
  public delegate void SwigDelegateEventObserver_2(int TeamSide, long GID, string Data);
  public delegate void SwigDelegateEventObserver_3(int TeamSide, long GID, string SkillName, int Phase, int Type);
  public delegate void SwigDelegateEventObserver_4(int TeamSide, long GID, float fProcess);
  public delegate void SwigDelegateEventObserver_5(int TeamSide, long GID, int Damage, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID);
  public delegate void SwigDelegateEventObserver_6(int TeamSide, long GID, int Heal, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID);
  public delegate void SwigDelegateEventObserver_7(int TeamSide, long GID, float fDuration);
  public delegate void SwigDelegateEventObserver_8(int TeamSide, long GID);
  public delegate void SwigDelegateEventObserver_9(int TeamSide, long GID, int Attr);
  public delegate void SwigDelegateEventObserver_10(int TeamSide, long GID, int Attr);
  public delegate void SwigDelegateEventObserver_11(int TeamSide, long GID, int Attr);
  public delegate void SwigDelegateEventObserver_12(int TeamSide, long GID, int Attr);
  public delegate void SwigDelegateEventObserver_13(int TeamSide, long GID, int Ranking);
  public delegate void SwigDelegateEventObserver_14(int TeamSide, long Source, long Target, int Attr, int Mana);
  public delegate void SwigDelegateEventObserver_15(int TeamSide, long GID);
  public delegate void SwigDelegateEventObserver_16(int TeamSide, long Source, long Target, int DodgeType, int Attr, int Mana);
  public delegate void SwigDelegateEventObserver_17(int TeamSide, long GID, float inTime);
  public delegate void SwigDelegateEventObserver_18(int TeamSide);
  public delegate void SwigDelegateEventObserver_19(int TeamSide, long GID, int CustomEffect, int Value);
  /// <summary>
  /// Parameterless callback for onEvent_UpdateForceEnd, called by native code with no data.
  /// </summary>
  public delegate void SwigDelegateEventObserver_20();
  public delegate void SwigDelegateEventObserver_21(float fDelta);
  /// <summary>
  /// Callback for onEvent_Summon. It has the same shape as delegates 8 and 15 but is a separate
  /// type bound to its own forwarder.
  /// </summary>
  public delegate void SwigDelegateEventObserver_22(int TeamSide, long GID);
}
