/*
 * Wraps a native combat card so managed code can read and change it through
 * RPGMCombatSystemPINVOKE. Each instance holds a HandleRef to the native object and a flag saying
 * whether this wrapper must delete it. The public constructor creates and owns a new native card,
 * while the internal constructor can wrap a pointer without taking ownership. Every other method
 * passes swigCPtr and its arguments to one native entry point and returns the result, wrapping any
 * returned pointer in another wrapper object. Dispose, whether called directly or by the
 * finalizer, deletes an owned native card once and then zeroes the handle.
 */
using System;
using System.Runtime.InteropServices;

public class PlayerCard : IDisposable {
  /// <summary>
  /// Native pointer paired with this wrapper. HandleRef keeps the wrapper reachable for the length
  /// of each P/Invoke call, so the finalizer cannot delete the native card while a call is still
  /// using it. The handle is zero after Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper is responsible for deleting the native card. Dispose clears it
  /// before deleting, so the delete runs at most once.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer, and cMemoryOwn decides whether Dispose will delete it.
  /// Because this constructor is internal, other code in the assembly can pass false to wrap a card
  /// pointer without taking ownership.
  /// </summary>
  internal PlayerCard(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Creates a new native card from the brief and card data, and this wrapper owns it. Null
  /// arguments reach the native side as zero pointers through getCPtr.
  /// </summary>
  public PlayerCard(NativeCardBrief refBrief, CardData refCardData) : this(RPGMCombatSystemPINVOKE.new_PlayerCard(NativeCardBrief.getCPtr(refBrief), CardData.getCPtr(refCardData)), true) {
    // The native side reports an error by leaving a pending exception instead of throwing across
    // the interop boundary. Retrieving it here rethrows it as a managed exception from the
    // constructor.
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A null card becomes a zero handle. For example, PlayHit with a null pInstigatedBy sends a null
  /// pointer to the native side instead of throwing in managed code.
  /// </summary>
  internal static HandleRef getCPtr(PlayerCard obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~PlayerCard() {
    Dispose();
  }

  public virtual void Dispose() {
    // Locking on the instance stops two concurrent Dispose calls from both seeing a non-zero
    // handle and deleting the native card twice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // A borrowed wrapper (cMemoryOwn false) skips the delete and only drops its handle.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          RPGMCombatSystemPINVOKE.delete_PlayerCard(swigCPtr);
        }
        // Zeroing the handle turns a second Dispose into a no-op. Methods called after this point
        // pass the zero handle to the native side.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Runs even when the handle was already zero, so a card that was disposed directly never
      // reaches the finalizer.
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// A null table is sent as a zero pointer. Like most methods here, this one does not check for a
  /// pending native exception afterwards.
  /// </summary>
  public void Build(RecordDataTable inRecordDataTable) {
    RPGMCombatSystemPINVOKE.PlayerCard_Build(swigCPtr, RecordDataTable.getCPtr(inRecordDataTable));
  }

  /// <summary>
  /// The avatar code is forwarded as a plain int, with no check on the managed side.
  /// </summary>
  public void BuildStatwithAvatar(int inAvatarCode) {
    RPGMCombatSystemPINVOKE.PlayerCard_BuildStatwithAvatar(swigCPtr, inAvatarCode);
  }

  public void RefreshCardPP() {
    RPGMCombatSystemPINVOKE.PlayerCard_RefreshCardPP(swigCPtr);
  }

  public int GetHealth() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetHealth(swigCPtr);
    return ret;
  }

  public int GetMaxHealth() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetMaxHealth(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The value is written through unchanged; no clamping against GetMaxHealth happens on the
  /// managed side.
  /// </summary>
  public void SetHealth(int NewHealth) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetHealth(swigCPtr, NewHealth);
  }

  /// <summary>
  /// amount is forwarded as given, including negative values, and no overflow check happens here.
  /// </summary>
  public void AddHealth(int amount) {
    RPGMCombatSystemPINVOKE.PlayerCard_AddHealth(swigCPtr, amount);
  }

  public int GetStrenth() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetStrenth(swigCPtr);
    return ret;
  }

  public int GetDexterity() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetDexterity(swigCPtr);
    return ret;
  }

  public int GetAgility() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAgility(swigCPtr);
    return ret;
  }

  public int GetIntelligence() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetIntelligence(swigCPtr);
    return ret;
  }

  public int GetConstitution() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetConstitution(swigCPtr);
    return ret;
  }

  public int GetWisdom() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetWisdom(swigCPtr);
    return ret;
  }

  public int GetJobGroup() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetJobGroup(swigCPtr);
    return ret;
  }

  public int GetAtkPower() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAtkPower(swigCPtr);
    return ret;
  }

  public int GetMagicAtkPower() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetMagicAtkPower(swigCPtr);
    return ret;
  }

  public float GetASRate() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetASRate(swigCPtr);
    return ret;
  }

  public float GetCDRate() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetCDRate(swigCPtr);
    return ret;
  }

  public float GetHitRecoveryRate() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetHitRecoveryRate(swigCPtr);
    return ret;
  }

  public float GetDodgeRating() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetDodgeRating(swigCPtr);
    return ret;
  }

  public float GetAccuracyRating() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAccuracyRating(swigCPtr);
    return ret;
  }

  public int GetCoolOnSkillCount() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetCoolOnSkillCount(swigCPtr);
    return ret;
  }

  public float GetDefence() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetDefence(swigCPtr);
    return ret;
  }

  /// <summary>
  /// inAttr is an int code forwarded unchanged, and the managed side does not check its range.
  /// </summary>
  public float GetMagicResist(int inAttr) {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetMagicResist(swigCPtr, inAttr);
    return ret;
  }

  /// <summary>
  /// The codes go in the order inBuffStat, inAttr. Both are int, so swapping them still compiles.
  /// </summary>
  public float GetDefenceIgnoreRateByBuff(int inBuffStat, int inAttr) {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetDefenceIgnoreRateByBuff(swigCPtr, inBuffStat, inAttr);
    return ret;
  }

  public float GetAggro() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAggro(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The aggro value comes from the caller rather than from this card, and the float is forwarded
  /// unchanged.
  /// </summary>
  public float GetAggroByBuff(float inAggro) {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAggroByBuff(swigCPtr, inAggro);
    return ret;
  }

  public bool IsBusy() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsBusy(swigCPtr);
    return ret;
  }

  public bool IsStunned() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsStunned(swigCPtr);
    return ret;
  }

  public bool IsStatusStunned() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsStatusStunned(swigCPtr);
    return ret;
  }

  public bool IsAbleTarget() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsAbleTarget(swigCPtr);
    return ret;
  }

  public bool IsGotBuff(int inAttr) {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsGotBuff(swigCPtr, inAttr);
    return ret;
  }

  public bool IsGotDebuff(int inAttr) {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsGotDebuff(swigCPtr, inAttr);
    return ret;
  }

  public bool IsInvincible() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsInvincible(swigCPtr);
    return ret;
  }

  public void SetStatusCastingEnd() {
    RPGMCombatSystemPINVOKE.PlayerCard_SetStatusCastingEnd(swigCPtr);
  }

  public void SetCardStatus(int inStatus) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetCardStatus(swigCPtr, inStatus);
  }

  public void SetAggroRanking(int inRanking) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetAggroRanking(swigCPtr, inRanking);
  }

  public bool IsDead() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsDead(swigCPtr);
    return ret;
  }

  public bool IsDying() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsDying(swigCPtr);
    return ret;
  }

  public void SetDead() {
    RPGMCombatSystemPINVOKE.PlayerCard_SetDead(swigCPtr);
  }

  public void SetDeadByRecord(float inDeadTime) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetDeadByRecord(swigCPtr, inDeadTime);
  }

  /// <summary>
  /// pInstigatedBy may be null, in which case getCPtr sends a zero pointer.
  /// </summary>
  public void PlayHeal(int inHeal, PlayerCard pInstigatedBy, int inAttr) {
    RPGMCombatSystemPINVOKE.PlayerCard_PlayHeal(swigCPtr, inHeal, PlayerCard.getCPtr(pInstigatedBy), inAttr);
  }

  /// <summary>
  /// Arguments go in the order damage, instigator, attribute, damage type. The two trailing ints
  /// are easy to swap by mistake.
  /// </summary>
  public void PlayHit(int inDamage, PlayerCard pInstigatedBy, int inAttr, int inDamageType) {
    RPGMCombatSystemPINVOKE.PlayerCard_PlayHit(swigCPtr, inDamage, PlayerCard.getCPtr(pInstigatedBy), inAttr, inDamageType);
  }

  /// <summary>
  /// Takes the same values as PlayHit but no instigator card.
  /// </summary>
  public void PlayGlobalHit(int inDamage, int inAttr, int inDamageType) {
    RPGMCombatSystemPINVOKE.PlayerCard_PlayGlobalHit(swigCPtr, inDamage, inAttr, inDamageType);
  }

  /// <summary>
  /// The order here is damage type first, then attribute, which is the reverse of the trailing pair
  /// in PlayHit.
  /// </summary>
  public void ReleaseStunByDamage(int inDamageType, int inAttr) {
    RPGMCombatSystemPINVOKE.PlayerCard_ReleaseStunByDamage(swigCPtr, inDamageType, inAttr);
  }

  public void PlayStun(float inDuration) {
    RPGMCombatSystemPINVOKE.PlayerCard_PlayStun(swigCPtr, inDuration);
  }

  public void PlayStunByRecord() {
    RPGMCombatSystemPINVOKE.PlayerCard_PlayStunByRecord(swigCPtr);
  }

  public void RemoveAllCoolDown() {
    RPGMCombatSystemPINVOKE.PlayerCard_RemoveAllCoolDown(swigCPtr);
  }

  public long GetUniqueID() {
    long ret = RPGMCombatSystemPINVOKE.PlayerCard_GetUniqueID(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns null when the native pointer is zero. Otherwise the wrapper is created with ownership
  /// false, so disposing it does not free the avatar.
  /// </summary>
  public Avatar GetAvatar() {
    IntPtr cPtr = RPGMCombatSystemPINVOKE.PlayerCard_GetAvatar(swigCPtr);
    Avatar ret = (cPtr == IntPtr.Zero) ? null : new Avatar(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Unlike GetAvatar, there is no zero check, so a non-null wrapper always comes back even if the
  /// native pointer is zero. Ownership is false, so the brief is not freed through this wrapper.
  /// </summary>
  public NativeCardBrief GetBrief() {
    NativeCardBrief ret = new NativeCardBrief(RPGMCombatSystemPINVOKE.PlayerCard_GetBrief(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Uses the same unchecked, non-owning wrapping as GetBrief.
  /// </summary>
  public NativeItemBrief GetItemBrief() {
    NativeItemBrief ret = new NativeItemBrief(RPGMCombatSystemPINVOKE.PlayerCard_GetItemBrief(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Uses the same unchecked, non-owning wrapping as GetBrief, so a CardData wrapper is returned
  /// even for a zero pointer.
  /// </summary>
  public CardData GetData() {
    CardData ret = new CardData(RPGMCombatSystemPINVOKE.PlayerCard_GetData(swigCPtr), false);
    return ret;
  }

  public int GetCurrentPhase() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetCurrentPhase(swigCPtr);
    return ret;
  }

  public float GetPreHPRate() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetPreHPRate(swigCPtr);
    return ret;
  }

  public float GetActiveAS() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetActiveAS(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns null when no pointer comes back, and otherwise a non-owning Skill wrapper.
  /// </summary>
  public Skill GetCastingSkill() {
    IntPtr cPtr = RPGMCombatSystemPINVOKE.PlayerCard_GetCastingSkill(swigCPtr);
    Skill ret = (cPtr == IntPtr.Zero) ? null : new Skill(cPtr, false);
    return ret;
  }

  public float GetPowerPoint(int inPhase) {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetPowerPoint(swigCPtr, inPhase);
    return ret;
  }

  /// <summary>
  /// A null avatar crosses as a zero pointer; only the pointer is passed, not the managed wrapper.
  /// </summary>
  public void SetAvatar(Avatar pAvatar) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetAvatar(swigCPtr, Avatar.getCPtr(pAvatar));
  }

  public void SetCastingStunImmune(bool bImmune) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetCastingStunImmune(swigCPtr, bImmune);
  }

  /// <summary>
  /// A null skill is sent as a zero pointer through Skill.getCPtr.
  /// </summary>
  public void SetCastingSkill(Skill pSkill) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetCastingSkill(swigCPtr, Skill.getCPtr(pSkill));
  }

  public void SetActiveAS(float inAS) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetActiveAS(swigCPtr, inAS);
  }

  public void AddInvincibleTime(float inDuration) {
    RPGMCombatSystemPINVOKE.PlayerCard_AddInvincibleTime(swigCPtr, inDuration);
  }

  public bool IsSimulation() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsSimulation(swigCPtr);
    return ret;
  }

  public string GetRaceAbilSkillCode() {
    string ret = RPGMCombatSystemPINVOKE.PlayerCard_GetRaceAbilSkillCode(swigCPtr);
    return ret;
  }

  public string GetJokerCardTypeCode() {
    string ret = RPGMCombatSystemPINVOKE.PlayerCard_GetJokerCardTypeCode(swigCPtr);
    return ret;
  }

  public void CalcMaxHealth() {
    RPGMCombatSystemPINVOKE.PlayerCard_CalcMaxHealth(swigCPtr);
  }

  public void SetLevel(int inLevel) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetLevel(swigCPtr, inLevel);
  }

  /// <summary>
  /// The level to look up is supplied by the caller instead of being read from this card.
  /// </summary>
  public int FindLeveltoExp(int inLevel) {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_FindLeveltoExp(swigCPtr, inLevel);
    return ret;
  }

  /// <summary>
  /// Both arguments are ints, index first and level second, so swapping them still compiles.
  /// </summary>
  public void SetSkillLevel(int inIndex, int inLevel) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetSkillLevel(swigCPtr, inIndex, inLevel);
  }

  public void SetRandomSkillIndex(int inIndex) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetRandomSkillIndex(swigCPtr, inIndex);
  }

  public void AddExp(int inExp) {
    RPGMCombatSystemPINVOKE.PlayerCard_AddExp(swigCPtr, inExp);
  }

  /// <summary>
  /// Wraps any returned skill without ownership, or returns null for a zero pointer. The
  /// pending-exception check runs after wrapping, so on a native error the wrapper is dropped and
  /// the exception propagates instead of a result.
  /// </summary>
  public Skill SetSkillCastingByRecord(VectorString inDatas, int inCastType) {
    IntPtr cPtr = RPGMCombatSystemPINVOKE.PlayerCard_SetSkillCastingByRecord(swigCPtr, VectorString.getCPtr(inDatas), inCastType);
    Skill ret = (cPtr == IntPtr.Zero) ? null : new Skill(cPtr, false);
    if (RPGMCombatSystemPINVOKE.SWIGPendingException.Pending) throw RPGMCombatSystemPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// inRandomNumber is supplied by the caller, and no randomness is drawn in managed code. The same
  /// three values always produce the same native call.
  /// </summary>
  public void SetWeaponItem(int inSlotIndex, int inWeaponIndex, int inRandomNumber) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetWeaponItem(swigCPtr, inSlotIndex, inWeaponIndex, inRandomNumber);
  }

  public void UseWeaponItem(int inIndex) {
    RPGMCombatSystemPINVOKE.PlayerCard_UseWeaponItem(swigCPtr, inIndex);
  }

  /// <summary>
  /// The random number comes from the caller and is forwarded unchanged.
  /// </summary>
  public void SetItemSlotNumber(int inRandomNumber) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetItemSlotNumber(swigCPtr, inRandomNumber);
  }

  public void SetItemSlotExpansionCount(int inItemSlotCount) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetItemSlotExpansionCount(swigCPtr, inItemSlotCount);
  }

  public void SetPotionItem(int inIndex) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetPotionItem(swigCPtr, inIndex);
  }

  public string GetCode() {
    string ret = RPGMCombatSystemPINVOKE.PlayerCard_GetCode(swigCPtr);
    return ret;
  }

  public int GetRace() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetRace(swigCPtr);
    return ret;
  }

  public int GetRarity() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetRarity(swigCPtr);
    return ret;
  }

  public int GetBaseStr() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetBaseStr(swigCPtr);
    return ret;
  }

  public int GetBaseDex() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetBaseDex(swigCPtr);
    return ret;
  }

  public int GetBaseAgi() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetBaseAgi(swigCPtr);
    return ret;
  }

  public int GetBaseInt() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetBaseInt(swigCPtr);
    return ret;
  }

  public int GetBaseWis() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetBaseWis(swigCPtr);
    return ret;
  }

  public int GetBaseCon() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetBaseCon(swigCPtr);
    return ret;
  }

  public int GetRandomSkillAttr() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetRandomSkillAttr(swigCPtr);
    return ret;
  }

  public int GetRandomSkillIndex() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetRandomSkillIndex(swigCPtr);
    return ret;
  }

  public int GetSkillLevel(int inIndex) {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetSkillLevel(swigCPtr, inIndex);
    return ret;
  }

  public string GetSkillCode(int inIndex) {
    string ret = RPGMCombatSystemPINVOKE.PlayerCard_GetSkillCode(swigCPtr, inIndex);
    return ret;
  }

  public int GetTeamSide() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetTeamSide(swigCPtr);
    return ret;
  }

  public float GetHealthRate() {
    float ret = RPGMCombatSystemPINVOKE.PlayerCard_GetHealthRate(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns null for a zero pointer, and otherwise a non-owning SkillData wrapper. The key here is
  /// a skill type, while GetRandomSkillData takes an index.
  /// </summary>
  public SkillData GetSkillData(int inSkillType) {
    IntPtr cPtr = RPGMCombatSystemPINVOKE.PlayerCard_GetSkillData(swigCPtr, inSkillType);
    SkillData ret = (cPtr == IntPtr.Zero) ? null : new SkillData(cPtr, false);
    return ret;
  }

  public SkillData GetRandomSkillData(int inIndex) {
    IntPtr cPtr = RPGMCombatSystemPINVOKE.PlayerCard_GetRandomSkillData(swigCPtr, inIndex);
    SkillData ret = (cPtr == IntPtr.Zero) ? null : new SkillData(cPtr, false);
    return ret;
  }

  public int GetRequestMana(int inIndex) {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetRequestMana(swigCPtr, inIndex);
    return ret;
  }

  public string GetRewardCode() {
    string ret = RPGMCombatSystemPINVOKE.PlayerCard_GetRewardCode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// This getter passes true as the ownership flag, unlike every other wrapped return in this
  /// class, and makes no zero check. The returned ItemSlotData wrapper is therefore marked as owner
  /// of its native object.
  /// </summary>
  public ItemSlotData GetWeaponItem(int inSlotIndex) {
    ItemSlotData ret = new ItemSlotData(RPGMCombatSystemPINVOKE.PlayerCard_GetWeaponItem(swigCPtr, inSlotIndex), true);
    return ret;
  }

  public int GetItemSlotNumber() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetItemSlotNumber(swigCPtr);
    return ret;
  }

  public int GetItemSlotExpansionCount() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetItemSlotExpansionCount(swigCPtr);
    return ret;
  }

  public int GetPotionItem() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetPotionItem(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each SetAdd setter here pairs with a GetAdd getter further down. Values pass through with no
  /// range check.
  /// </summary>
  public void SetAddStr(int inStr) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetAddStr(swigCPtr, inStr);
  }

  public void SetAddDex(int inDex) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetAddDex(swigCPtr, inDex);
  }

  public void SetAddAgi(int inAgi) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetAddAgi(swigCPtr, inAgi);
  }

  public void SetAddInt(int inInt) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetAddInt(swigCPtr, inInt);
  }

  public void SetAddWis(int inWis) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetAddWis(swigCPtr, inWis);
  }

  public void SetAddCon(int inCon) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetAddCon(swigCPtr, inCon);
  }

  public void SetExp(int inExp) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetExp(swigCPtr, inExp);
  }

  public void SetSkillPoint(int inPoint) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetSkillPoint(swigCPtr, inPoint);
  }

  /// <summary>
  /// The deck id goes first and the slot index second; both are forwarded as given.
  /// </summary>
  public void SetUsedinDeck(int nDeckID, int inSlotIndex) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetUsedinDeck(swigCPtr, nDeckID, inSlotIndex);
  }

  public int GetAddStr() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAddStr(swigCPtr);
    return ret;
  }

  public int GetAddDex() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAddDex(swigCPtr);
    return ret;
  }

  public int GetAddAgi() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAddAgi(swigCPtr);
    return ret;
  }

  public int GetAddInt() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAddInt(swigCPtr);
    return ret;
  }

  public int GetAddWis() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAddWis(swigCPtr);
    return ret;
  }

  public int GetAddCon() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAddCon(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The avatar stat getters are separate native calls from the base and added stat getters. The
  /// managed side does not add them together.
  /// </summary>
  public int GetAvatarStr() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAvatarStr(swigCPtr);
    return ret;
  }

  public int GetAvatarDex() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAvatarDex(swigCPtr);
    return ret;
  }

  public int GetAvatarAgi() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAvatarAgi(swigCPtr);
    return ret;
  }

  public int GetAvatarInt() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAvatarInt(swigCPtr);
    return ret;
  }

  public int GetAvatarWis() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAvatarWis(swigCPtr);
    return ret;
  }

  public int GetAvatarCon() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAvatarCon(swigCPtr);
    return ret;
  }

  public int GetLevel() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetLevel(swigCPtr);
    return ret;
  }

  public int GetExp() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetExp(swigCPtr);
    return ret;
  }

  public int GetNextLevelExp() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetNextLevelExp(swigCPtr);
    return ret;
  }

  public int GetSkillPoint() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetSkillPoint(swigCPtr);
    return ret;
  }

  public int GetAggroRanking() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetAggroRanking(swigCPtr);
    return ret;
  }

  public int GetCastingPhase() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetCastingPhase(swigCPtr);
    return ret;
  }

  public int GetDeckID() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetDeckID(swigCPtr);
    return ret;
  }

  public bool IsUsedinDeck(int nId) {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsUsedinDeck(swigCPtr, nId);
    return ret;
  }

  public int GetSlotIndexInDeck() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetSlotIndexInDeck(swigCPtr);
    return ret;
  }

  public int GetCategory() {
    int ret = RPGMCombatSystemPINVOKE.PlayerCard_GetCategory(swigCPtr);
    return ret;
  }

  public bool IsBossMonster() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsBossMonster(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The flag is forwarded as is, and IsExpBoost reads it back through its own native call.
  /// </summary>
  public void SetExpBoost(bool bBoost) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetExpBoost(swigCPtr, bBoost);
  }

  public bool IsExpBoost() {
    bool ret = RPGMCombatSystemPINVOKE.PlayerCard_IsExpBoost(swigCPtr);
    return ret;
  }

  /// <summary>
  /// nTime is passed through unchanged as a 64-bit value.
  /// </summary>
  public void SetLevel11Date(long nTime) {
    RPGMCombatSystemPINVOKE.PlayerCard_SetLevel11Date(swigCPtr, nTime);
  }

  public long GetLevel11Date() {
    long ret = RPGMCombatSystemPINVOKE.PlayerCard_GetLevel11Date(swigCPtr);
    return ret;
  }

}
