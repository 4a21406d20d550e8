/*
 * Binds the game's managed code to the native RPGMCombatSystem library through static extern
 * P/Invoke declarations, each naming its CSharp_-prefixed export in EntryPoint. Native objects
 * come out of native code as IntPtr, from new_ constructors and from getters that return other
 * objects. They go back in as HandleRef, which ties each pointer to the managed wrapper that holds
 * it. Struct fields are reached through one _set/_get pair per field, and objects are released
 * through their delete_ entry. EventObserver_director_connect registers delegates that let native
 * code call back into managed code.
 */
using System;
using System.Runtime.InteropServices;

internal partial class RPGMCombatSystemPINVOKE {
  /// <summary>
  /// Kept in a static field, so the helper is built once as part of the class's static
  /// initialization and stays reachable for as long as the class is loaded. None of the extern
  /// declarations below refer to it by name. Removing the field also removes that construction, so
  /// keep the field and its initializer together when editing.
  /// </summary>
  protected static SWIGExceptionHelper swigExceptionHelper = new SWIGExceptionHelper();

  /// <summary>
  /// Set up the same way as the exception helper: one static instance created with the class's
  /// static state. Many imports below return string. The default marshaler turns each returned
  /// native character pointer into a fresh managed string, so callers get independent copies that
  /// stay valid after the native object is deleted.
  /// </summary>
  protected static SWIGStringHelper swigStringHelper = new SWIGStringHelper();

  /// <summary>
  /// Every import in this class names the same library, RPGMCombatSystem, with no extension. The
  /// runtime adds the platform's prefix and suffix when it probes for the library, for example
  /// RPGMCombatSystem.dll on Windows or libRPGMCombatSystem.so on Linux. The HandleRef keeps the
  /// managed vector wrapper reachable until Clear returns, so a finalizer cannot delete the native
  /// vector while native code is still using it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_Clear")]
  public static extern void VectorString_Clear(HandleRef jarg1);

  /// <summary>
  /// Appends one string. The marshaler converts the managed string into a temporary native
  /// character buffer and releases it as soon as the call returns, so anything the native side
  /// keeps must be its own copy. A null string reaches native code as a null pointer, and native
  /// code decides what happens then.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_Add")]
  public static extern void VectorString_Add(HandleRef jarg1, string jarg2);

  /// <summary>
  /// Size comes back as uint, while every index parameter in the VectorString imports is int. A
  /// loop such as for (int i = 0; i &lt; size; i++) therefore needs a cast. A vector longer than
  /// int.MaxValue elements could be reported by size but not addressed by getitem or setitem.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_size")]
  public static extern uint VectorString_size(HandleRef jarg1);

  /// <summary>
  /// Capacity is also returned as uint, so comparing it with int values needs the same cast. Size
  /// and capacity are separate native calls, so reading both costs two boundary crossings.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_capacity")]
  public static extern uint VectorString_capacity(HandleRef jarg1);

  /// <summary>
  /// Takes the requested capacity as uint. A negative int cast to uint becomes a very large
  /// request: (uint)(-1) is 4294967295. Check the value on the managed side before the cast,
  /// because nothing here rejects it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_reserve")]
  public static extern void VectorString_reserve(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// The __SWIG_0, __SWIG_1 and __SWIG_2 suffixes give three constructor overloads separate
  /// exports, because flat C entry points cannot share a name. This one takes no argument. Each
  /// overload returns a new native object as IntPtr. Whoever wraps that pointer owns it and must
  /// release it exactly once through delete_VectorString.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_VectorString__SWIG_0")]
  public static extern IntPtr new_VectorString__SWIG_0();

  /// <summary>
  /// Overload that takes another vector's handle; the HandleRef keeps that wrapper alive during the
  /// call. The returned IntPtr is a new object rather than the one passed in. The result and the
  /// argument each need their own wrapper and their own eventual delete_VectorString.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_VectorString__SWIG_1")]
  public static extern IntPtr new_VectorString__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// Overload that takes a single int and no vector handle. The int is passed by value with no
  /// managed-side check, so a negative value reaches native code unchanged.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_VectorString__SWIG_2")]
  public static extern IntPtr new_VectorString__SWIG_2(int jarg1);

  /// <summary>
  /// Reads the element at an int index and returns it as a string. At this layer each call produces
  /// a new managed string. Changing that string does not touch the stored element; use setitem to
  /// replace it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_getitemcopy")]
  public static extern string VectorString_getitemcopy(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Has the same parameters and return type as getitemcopy, and its result is again a separate
  /// managed string. Switching a caller between the two changes only which native export runs.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_getitem")]
  public static extern string VectorString_getitem(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Replaces the element at the given index. The index is forwarded as is, so any range check
  /// happens on the native side. The string buffer lasts only for the call, as with Add.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_setitem")]
  public static extern void VectorString_setitem(HandleRef jarg1, int jarg2, string jarg3);

  /// <summary>
  /// Appends the elements of the second vector to the first. Both arguments are HandleRefs, so both
  /// wrappers stay reachable until the call returns. The second vector keeps its own wrapper and
  /// still needs its own delete_VectorString.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_AddRange")]
  public static extern void VectorString_AddRange(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes an index and then a count, in the order List&lt;T&gt; uses, and returns a new native
  /// vector as IntPtr. For a vector holding a, b, c, d, index 1 and count 2 would give a new vector
  /// holding b and c. The result is a separate object that needs its own wrapper and its own
  /// delete_VectorString.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_GetRange")]
  public static extern IntPtr VectorString_GetRange(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// Inserts one string before the given index. The int goes to native code without a managed-side
  /// range check, and the string buffer exists only during the call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_Insert")]
  public static extern void VectorString_Insert(HandleRef jarg1, int jarg2, string jarg3);

  /// <summary>
  /// Inserts the elements of the third argument at the given index. Its wrapper is protected by the
  /// HandleRef only while this call runs, and it keeps its own wrapper afterwards.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_InsertRange")]
  public static extern void VectorString_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

  /// <summary>
  /// Removes one element by index. A caller that removes while walking forward through the vector
  /// should not advance its index after a removal, because the following elements move down by one
  /// place.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_RemoveAt")]
  public static extern void VectorString_RemoveAt(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Removes a run of elements given as index then count. On a five-element vector, index 3 and
  /// count 2 covers the last two elements. Index 3 and count 3 would reach one past the end.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_RemoveRange")]
  public static extern void VectorString_RemoveRange(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// Takes a string and a count but no vector handle, and returns a new vector as IntPtr. A value
  /// of "x" with a count of 3 would yield a vector of three "x" strings. The caller must wrap that
  /// vector and later delete it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_Repeat")]
  public static extern IntPtr VectorString_Repeat(string jarg1, int jarg2);

  /// <summary>
  /// Reverses the whole vector in place. The __SWIG_1 overload below takes an index and a count so
  /// that only part of the vector is reversed.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_Reverse__SWIG_0")]
  public static extern void VectorString_Reverse__SWIG_0(HandleRef jarg1);

  /// <summary>
  /// Reverses count elements starting at index. With a, b, c, d, e, index 1 and count 3 would give
  /// a, d, c, b, e, leaving the first and last elements where they were.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_Reverse__SWIG_1")]
  public static extern void VectorString_Reverse__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// Overwrites elements starting at the given index with the elements of the third argument.
  /// Unlike InsertRange, it writes over existing positions rather than making room.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_SetRange")]
  public static extern void VectorString_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

  /// <summary>
  /// Contains, IndexOf, LastIndexOf and Remove all search by string value, with the probe string
  /// marshaled into a temporary buffer for each call. Each search is its own native call. Calling
  /// Contains and then IndexOf therefore searches twice, while IndexOf alone with a check for a
  /// negative result answers both questions in one crossing.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_Contains")]
  public static extern bool VectorString_Contains(HandleRef jarg1, string jarg2);

  /// <summary>
  /// Returns the position of the first match as an int, while LastIndexOf returns the last. For a,
  /// b, a, IndexOf(a) is 0 and LastIndexOf(a) is 2.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_IndexOf")]
  public static extern int VectorString_IndexOf(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_LastIndexOf")]
  public static extern int VectorString_LastIndexOf(HandleRef jarg1, string jarg2);

  /// <summary>
  /// Returns bool. No bool import in this class has a MarshalAs attribute, so each is marshaled by
  /// default as a four-byte integer, and the native export must return a value of that width.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_VectorString_Remove")]
  public static extern bool VectorString_Remove(HandleRef jarg1, string jarg2);

  /// <summary>
  /// Frees the native vector. After this call the pointer inside the HandleRef is dangling, so the
  /// wrapper must forget it and pass it to no other import. Calling this twice with the same
  /// pointer would free the same memory twice.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_VectorString")]
  public static extern void delete_VectorString(HandleRef jarg1);

  /// <summary>
  /// Reads a native global and takes no arguments. Each call crosses into native code, so code that
  /// needs the value many times can read it once and keep it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardCodeLen_get")]
  public static extern int CardCodeLen_get();

  /// <summary>
  /// From here to new_NativeItemBrief, each NativeItemBrief field gets a _set and _get pair that
  /// takes the struct's handle first. Every stat field through Mentality is an int, and
  /// ItemSkillCode is the only string. Copying a whole brief from managed code therefore takes one
  /// native call per field.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Str_set")]
  public static extern void NativeItemBrief_Str_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Str_get")]
  public static extern int NativeItemBrief_Str_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Dex_set")]
  public static extern void NativeItemBrief_Dex_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Dex_get")]
  public static extern int NativeItemBrief_Dex_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Agi_set")]
  public static extern void NativeItemBrief_Agi_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Agi_get")]
  public static extern int NativeItemBrief_Agi_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Int_set")]
  public static extern void NativeItemBrief_Int_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Int_get")]
  public static extern int NativeItemBrief_Int_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Wis_set")]
  public static extern void NativeItemBrief_Wis_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Wis_get")]
  public static extern int NativeItemBrief_Wis_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Con_set")]
  public static extern void NativeItemBrief_Con_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Con_get")]
  public static extern int NativeItemBrief_Con_get(HandleRef jarg1);

  /// <summary>
  /// Atk, MPow, HP and Def are plain ints, like the attribute stats above. This layer does not
  /// connect HP here with the health values read through the PlayerCard imports.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Atk_set")]
  public static extern void NativeItemBrief_Atk_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Atk_get")]
  public static extern int NativeItemBrief_Atk_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_MPow_set")]
  public static extern void NativeItemBrief_MPow_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_MPow_get")]
  public static extern int NativeItemBrief_MPow_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_HP_set")]
  public static extern void NativeItemBrief_HP_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_HP_get")]
  public static extern int NativeItemBrief_HP_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Def_set")]
  public static extern void NativeItemBrief_Def_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Def_get")]
  public static extern int NativeItemBrief_Def_get(HandleRef jarg1);

  /// <summary>
  /// AllRes is a field of its own, separate from the six elemental fields that follow: RFire,
  /// RCold, RHoly, RDark, RArcane and RNature. Nothing in these accessors combines them, so a
  /// caller that wants every resistance must read each field.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_AllRes_set")]
  public static extern void NativeItemBrief_AllRes_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_AllRes_get")]
  public static extern int NativeItemBrief_AllRes_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RFire_set")]
  public static extern void NativeItemBrief_RFire_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RFire_get")]
  public static extern int NativeItemBrief_RFire_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RCold_set")]
  public static extern void NativeItemBrief_RCold_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RCold_get")]
  public static extern int NativeItemBrief_RCold_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RHoly_set")]
  public static extern void NativeItemBrief_RHoly_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RHoly_get")]
  public static extern int NativeItemBrief_RHoly_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RDark_set")]
  public static extern void NativeItemBrief_RDark_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RDark_get")]
  public static extern int NativeItemBrief_RDark_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RArcane_set")]
  public static extern void NativeItemBrief_RArcane_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RArcane_get")]
  public static extern int NativeItemBrief_RArcane_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RNature_set")]
  public static extern void NativeItemBrief_RNature_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_RNature_get")]
  public static extern int NativeItemBrief_RNature_get(HandleRef jarg1);

  /// <summary>
  /// CS, AS and AR keep these short names on both sides. Each is an int passed through unchanged by
  /// its accessor pair.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_CS_set")]
  public static extern void NativeItemBrief_CS_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_CS_get")]
  public static extern int NativeItemBrief_CS_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_AS_set")]
  public static extern void NativeItemBrief_AS_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_AS_get")]
  public static extern int NativeItemBrief_AS_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_AR_set")]
  public static extern void NativeItemBrief_AR_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_AR_get")]
  public static extern int NativeItemBrief_AR_get(HandleRef jarg1);

  /// <summary>
  /// Dodge and Mentality close the int stats of the item brief. Their CardDataBrief counterparts
  /// further down carry a Card prefix and belong to a different native struct.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Dodge_set")]
  public static extern void NativeItemBrief_Dodge_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Dodge_get")]
  public static extern int NativeItemBrief_Dodge_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Mentality_set")]
  public static extern void NativeItemBrief_Mentality_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_Mentality_get")]
  public static extern int NativeItemBrief_Mentality_get(HandleRef jarg1);

  /// <summary>
  /// ItemSkillCode is the only string member of NativeItemBrief. The setter's buffer is released
  /// when the call returns. The getter returns a new managed string on each call, so two reads give
  /// equal but separate string objects.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_ItemSkillCode_set")]
  public static extern void NativeItemBrief_ItemSkillCode_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeItemBrief_ItemSkillCode_get")]
  public static extern string NativeItemBrief_ItemSkillCode_get(HandleRef jarg1);

  /// <summary>
  /// Creates a native NativeItemBrief and returns its address. Its fields hold whatever the native
  /// constructor leaves in them until each _set is called. Release the object once through
  /// delete_NativeItemBrief.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_NativeItemBrief")]
  public static extern IntPtr new_NativeItemBrief();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_NativeItemBrief")]
  public static extern void delete_NativeItemBrief(HandleRef jarg1);

  /// <summary>
  /// ItemSlotData has two int fields, WeaponItem and WeaponRandomNumber, each with its own
  /// _set/_get pair, followed by the usual new_ and delete_ entries.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_ItemSlotData_WeaponItem_set")]
  public static extern void ItemSlotData_WeaponItem_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_ItemSlotData_WeaponItem_get")]
  public static extern int ItemSlotData_WeaponItem_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_ItemSlotData_WeaponRandomNumber_set")]
  public static extern void ItemSlotData_WeaponRandomNumber_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_ItemSlotData_WeaponRandomNumber_get")]
  public static extern int ItemSlotData_WeaponRandomNumber_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_ItemSlotData")]
  public static extern IntPtr new_ItemSlotData();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_ItemSlotData")]
  public static extern void delete_ItemSlotData(HandleRef jarg1);

  /// <summary>
  /// UniqueID is the only long member of NativeCardBrief, so it crosses as a 64-bit value, and the
  /// native field must be 64 bits wide as well. A narrower native type would read only part of the
  /// argument. The same long width appears in PlayerCard_GetUniqueID and Avatar_GetPlayerCardByGID.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_UniqueID_set")]
  public static extern void NativeCardBrief_UniqueID_set(HandleRef jarg1, long jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_UniqueID_get")]
  public static extern long NativeCardBrief_UniqueID_get(HandleRef jarg1);

  /// <summary>
  /// CardCode is marshaled as a string. CardCodeLen_get reads a native value whose name links it to
  /// card codes, but no length check happens on this side before the setter sends the string.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_CardCode_set")]
  public static extern void NativeCardBrief_CardCode_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_CardCode_get")]
  public static extern string NativeCardBrief_CardCode_get(HandleRef jarg1);

  /// <summary>
  /// CardLevel and the four numbered skill levels, SkillLevel_1 to SkillLevel_4, are separate int
  /// fields. RandomSkill, RandomSkill_Level and UltiSkillLevel below are separate int fields too.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_CardLevel_set")]
  public static extern void NativeCardBrief_CardLevel_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_CardLevel_get")]
  public static extern int NativeCardBrief_CardLevel_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_SkillLevel_1_set")]
  public static extern void NativeCardBrief_SkillLevel_1_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_SkillLevel_1_get")]
  public static extern int NativeCardBrief_SkillLevel_1_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_SkillLevel_2_set")]
  public static extern void NativeCardBrief_SkillLevel_2_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_SkillLevel_2_get")]
  public static extern int NativeCardBrief_SkillLevel_2_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_SkillLevel_3_set")]
  public static extern void NativeCardBrief_SkillLevel_3_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_SkillLevel_3_get")]
  public static extern int NativeCardBrief_SkillLevel_3_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_SkillLevel_4_set")]
  public static extern void NativeCardBrief_SkillLevel_4_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_SkillLevel_4_get")]
  public static extern int NativeCardBrief_SkillLevel_4_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_RandomSkill_set")]
  public static extern void NativeCardBrief_RandomSkill_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_RandomSkill_get")]
  public static extern int NativeCardBrief_RandomSkill_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_RandomSkill_Level_set")]
  public static extern void NativeCardBrief_RandomSkill_Level_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_RandomSkill_Level_get")]
  public static extern int NativeCardBrief_RandomSkill_Level_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_UltiSkillLevel_set")]
  public static extern void NativeCardBrief_UltiSkillLevel_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_UltiSkillLevel_get")]
  public static extern int NativeCardBrief_UltiSkillLevel_get(HandleRef jarg1);

  /// <summary>
  /// AddStr through AddCon are six int fields in the order Str, Dex, Agi, Int, Wis, Con. The
  /// PlayerCard SetAdd and GetAdd imports further down use the same order.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddStr_set")]
  public static extern void NativeCardBrief_AddStr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddStr_get")]
  public static extern int NativeCardBrief_AddStr_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddDex_set")]
  public static extern void NativeCardBrief_AddDex_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddDex_get")]
  public static extern int NativeCardBrief_AddDex_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddAgi_set")]
  public static extern void NativeCardBrief_AddAgi_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddAgi_get")]
  public static extern int NativeCardBrief_AddAgi_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddInt_set")]
  public static extern void NativeCardBrief_AddInt_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddInt_get")]
  public static extern int NativeCardBrief_AddInt_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddWis_set")]
  public static extern void NativeCardBrief_AddWis_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddWis_get")]
  public static extern int NativeCardBrief_AddWis_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddCon_set")]
  public static extern void NativeCardBrief_AddCon_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_AddCon_get")]
  public static extern int NativeCardBrief_AddCon_get(HandleRef jarg1);

  /// <summary>
  /// CardItemData is an object rather than a number. The setter takes a second HandleRef and the
  /// getter returns a raw IntPtr. A zero pointer means there is no object. This declaration does
  /// not hand the caller ownership of the returned pointer, so the call alone is no reason to free
  /// it through a delete_ entry.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_CardItemData_set")]
  public static extern void NativeCardBrief_CardItemData_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_CardItemData_get")]
  public static extern IntPtr NativeCardBrief_CardItemData_get(HandleRef jarg1);

  /// <summary>
  /// ItemSlotNumber and ItemSlotExpansionCount are ints. PlayerCard has its own SetItemSlotNumber
  /// and SetItemSlotExpansionCount imports further down, which act on a different native object.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_ItemSlotNumber_set")]
  public static extern void NativeCardBrief_ItemSlotNumber_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_ItemSlotNumber_get")]
  public static extern int NativeCardBrief_ItemSlotNumber_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_ItemSlotExpansionCount_set")]
  public static extern void NativeCardBrief_ItemSlotExpansionCount_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeCardBrief_ItemSlotExpansionCount_get")]
  public static extern int NativeCardBrief_ItemSlotExpansionCount_get(HandleRef jarg1);

  /// <summary>
  /// Creates a native NativeCardBrief. Pair the returned pointer with exactly one
  /// delete_NativeCardBrief once its wrapper is finished with it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_NativeCardBrief")]
  public static extern IntPtr new_NativeCardBrief();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_NativeCardBrief")]
  public static extern void delete_NativeCardBrief(HandleRef jarg1);

  /// <summary>
  /// RedCardsLen_get and BlueCardsLen_get read two native globals, one per side, and take no
  /// arguments. No import here checks them against the int position passed to
  /// NativeBattleIn_SetRedCardBrief or SetBlueCardBrief, so any bounds check is the caller's job.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RedCardsLen_get")]
  public static extern int RedCardsLen_get();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_BlueCardsLen_get")]
  public static extern int BlueCardsLen_get();

  /// <summary>
  /// IsPVE is the first of several bool members of NativeBattleIn. Each bool is marshaled by
  /// default as a four-byte integer, so the native accessor must use the same width.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_IsPVE_set")]
  public static extern void NativeBattleIn_IsPVE_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_IsPVE_get")]
  public static extern bool NativeBattleIn_IsPVE_get(HandleRef jarg1);

  /// <summary>
  /// The battle input stores Red and Blue values in mirrored pairs: user game ID, avatar code,
  /// avatar disposition, deck name, nickname, bot flag, rating, cards, league ID and deck race
  /// settings. Each value is its own native field, so filling one side never fills the other.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedUserGameID_set")]
  public static extern void NativeBattleIn_RedUserGameID_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedUserGameID_get")]
  public static extern int NativeBattleIn_RedUserGameID_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueUserGameID_set")]
  public static extern void NativeBattleIn_BlueUserGameID_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueUserGameID_get")]
  public static extern int NativeBattleIn_BlueUserGameID_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedAvatarCode_set")]
  public static extern void NativeBattleIn_RedAvatarCode_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedAvatarCode_get")]
  public static extern int NativeBattleIn_RedAvatarCode_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedAvatarDisposition_set")]
  public static extern void NativeBattleIn_RedAvatarDisposition_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedAvatarDisposition_get")]
  public static extern int NativeBattleIn_RedAvatarDisposition_get(HandleRef jarg1);

  /// <summary>
  /// The Blue counterparts of RedAvatarCode and RedAvatarDisposition are exported as
  /// BlueAvatrarCode and BlueavatarDisposition. When pairing Red and Blue entries, match the
  /// EntryPoint strings character for character rather than assuming symmetric spelling.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueAvatrarCode_set")]
  public static extern void NativeBattleIn_BlueAvatrarCode_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueAvatrarCode_get")]
  public static extern int NativeBattleIn_BlueAvatrarCode_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueavatarDisposition_set")]
  public static extern void NativeBattleIn_BlueavatarDisposition_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueavatarDisposition_get")]
  public static extern int NativeBattleIn_BlueavatarDisposition_get(HandleRef jarg1);

  /// <summary>
  /// Deck names and nicknames are strings. Each setter copies into a temporary buffer that lasts
  /// only for the call, and each getter builds a new managed string.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedDeckName_set")]
  public static extern void NativeBattleIn_RedDeckName_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedDeckName_get")]
  public static extern string NativeBattleIn_RedDeckName_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueDeckName_set")]
  public static extern void NativeBattleIn_BlueDeckName_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueDeckName_get")]
  public static extern string NativeBattleIn_BlueDeckName_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedNickName_set")]
  public static extern void NativeBattleIn_RedNickName_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedNickName_get")]
  public static extern string NativeBattleIn_RedNickName_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueNickName_set")]
  public static extern void NativeBattleIn_BlueNickName_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueNickName_get")]
  public static extern string NativeBattleIn_BlueNickName_get(HandleRef jarg1);

  /// <summary>
  /// bRedIsBot and bBlueIsBot are bools with the default four-byte marshaling. Avatar_IsBot further
  /// down is a separate call on an Avatar object, not a read of these fields.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_bRedIsBot_set")]
  public static extern void NativeBattleIn_bRedIsBot_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_bRedIsBot_get")]
  public static extern bool NativeBattleIn_bRedIsBot_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_bBlueIsBot_set")]
  public static extern void NativeBattleIn_bBlueIsBot_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_bBlueIsBot_get")]
  public static extern bool NativeBattleIn_bBlueIsBot_get(HandleRef jarg1);

  /// <summary>
  /// RedRating and BlueRating are plain ints. Avatar_GetRating reads a rating from an Avatar object
  /// through its own export.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedRating_set")]
  public static extern void NativeBattleIn_RedRating_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedRating_get")]
  public static extern int NativeBattleIn_RedRating_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueRating_set")]
  public static extern void NativeBattleIn_BlueRating_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueRating_get")]
  public static extern int NativeBattleIn_BlueRating_get(HandleRef jarg1);

  /// <summary>
  /// RedCards is written through a HandleRef and read back as an IntPtr, so at this layer it is an
  /// object reference rather than a value. The getter's result is a bare pointer that must be
  /// wrapped before use, and zero means no object.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedCards_set")]
  public static extern void NativeBattleIn_RedCards_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedCards_get")]
  public static extern IntPtr NativeBattleIn_RedCards_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueCards_set")]
  public static extern void NativeBattleIn_BlueCards_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueCards_get")]
  public static extern IntPtr NativeBattleIn_BlueCards_get(HandleRef jarg1);

  /// <summary>
  /// DungeonFloorIndex is a single int for the whole battle input. It has no Red and Blue pair,
  /// unlike most members around it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_DungeonFloorIndex_set")]
  public static extern void NativeBattleIn_DungeonFloorIndex_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_DungeonFloorIndex_get")]
  public static extern int NativeBattleIn_DungeonFloorIndex_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedUserLeagueID_set")]
  public static extern void NativeBattleIn_RedUserLeagueID_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedUserLeagueID_get")]
  public static extern int NativeBattleIn_RedUserLeagueID_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueUserLeagueID_set")]
  public static extern void NativeBattleIn_BlueUserLeagueID_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueUserLeagueID_get")]
  public static extern int NativeBattleIn_BlueUserLeagueID_get(HandleRef jarg1);

  /// <summary>
  /// bRedDeckRaceEffect and RedDeckRace, and their Blue mirrors below, are stored separately.
  /// Setting the flag does not set the race, and the race can be written while the flag is false.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_bRedDeckRaceEffect_set")]
  public static extern void NativeBattleIn_bRedDeckRaceEffect_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_bRedDeckRaceEffect_get")]
  public static extern bool NativeBattleIn_bRedDeckRaceEffect_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedDeckRace_set")]
  public static extern void NativeBattleIn_RedDeckRace_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_RedDeckRace_get")]
  public static extern int NativeBattleIn_RedDeckRace_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_bBlueDeckRaceEffect_set")]
  public static extern void NativeBattleIn_bBlueDeckRaceEffect_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_bBlueDeckRaceEffect_get")]
  public static extern bool NativeBattleIn_bBlueDeckRaceEffect_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueDeckRace_set")]
  public static extern void NativeBattleIn_BlueDeckRace_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_BlueDeckRace_get")]
  public static extern int NativeBattleIn_BlueDeckRace_get(HandleRef jarg1);

  /// <summary>
  /// Writes a card brief into one side's card set at an int position. The brief is passed by
  /// HandleRef, which protects its wrapper only for this call. The signature does not show whether
  /// native code copies the brief or keeps its pointer, so keep the brief alive while the battle
  /// input is in use.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_SetRedCardBrief")]
  public static extern void NativeBattleIn_SetRedCardBrief(HandleRef jarg1, int jarg2, HandleRef jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_NativeBattleIn_SetBlueCardBrief")]
  public static extern void NativeBattleIn_SetBlueCardBrief(HandleRef jarg1, int jarg2, HandleRef jarg3);

  /// <summary>
  /// Creates a native NativeBattleIn. Each new_ call gives a separate object with its own fields,
  /// to be released once through delete_NativeBattleIn.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_NativeBattleIn")]
  public static extern IntPtr new_NativeBattleIn();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_NativeBattleIn")]
  public static extern void delete_NativeBattleIn(HandleRef jarg1);

  /// <summary>
  /// NativeBattleOut has construction and deletion here but no field accessors. Its contents are
  /// reached, if at all, through calls that take its handle.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_NativeBattleOut")]
  public static extern IntPtr new_NativeBattleOut();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_NativeBattleOut")]
  public static extern void delete_NativeBattleOut(HandleRef jarg1);

  /// <summary>
  /// Frees the native observer. If native code still holds its pointer for callbacks, deleting it
  /// first would leave native code calling through freed memory, so replace the registered observer
  /// before deleting this one.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_EventObserver")]
  public static extern void delete_EventObserver(HandleRef jarg1);

  /// <summary>
  /// From here on, each observer method has two exports. The plain one dispatches through the
  /// native virtual call, which reaches managed overrides once directors are connected. The
  /// SwigExplicitEventObserver one calls the native base implementation directly, so a managed
  /// override that calls its base does not loop back into itself.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_LogOut")]
  public static extern void EventObserver_LogOut(HandleRef jarg1, int jarg2, string jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_LogOutSwigExplicitEventObserver")]
  public static extern void EventObserver_LogOutSwigExplicitEventObserver(HandleRef jarg1, int jarg2, string jarg3);

  /// <summary>
  /// LogErrorOut takes only a string after the handle, while LogOut also takes a leading int. Both
  /// strings are temporary buffers that last only for the call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_LogErrorOut")]
  public static extern void EventObserver_LogErrorOut(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_LogErrorOutSwigExplicitEventObserver")]
  public static extern void EventObserver_LogErrorOutSwigExplicitEventObserver(HandleRef jarg1, string jarg2);

  /// <summary>
  /// onEvent_Debug takes an int, a long and a string. The long has the same 64-bit width as the
  /// card unique IDs used elsewhere in this class, so the native parameter must be 64 bits wide.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_Debug")]
  public static extern void EventObserver_onEvent_Debug(HandleRef jarg1, int jarg2, long jarg3, string jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_DebugSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_DebugSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, string jarg4);

  /// <summary>
  /// onEvent_SkillCasting takes int, long and string, followed by two more ints. Its explicit
  /// variant below has exactly the same list, and the two must change together.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_SkillCasting")]
  public static extern void EventObserver_onEvent_SkillCasting(HandleRef jarg1, int jarg2, long jarg3, string jarg4, int jarg5, int jarg6);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_SkillCastingSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_SkillCastingSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, string jarg4, int jarg5, int jarg6);

  /// <summary>
  /// SkillCastingProcess, PlayStun and Dead share the shape int, long, float. The float is a
  /// four-byte single, so the native parameter must be float rather than double or every later
  /// argument would be misread.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_SkillCastingProcess")]
  public static extern void EventObserver_onEvent_SkillCastingProcess(HandleRef jarg1, int jarg2, long jarg3, float jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_SkillCastingProcessSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_SkillCastingProcessSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, float jarg4);

  /// <summary>
  /// PlayHit and PlayHeal take the same list: int, long, int, int, int, float, int, long, eight
  /// values after the handle. The declarations are independent, so a change to one native signature
  /// must be copied to its own import and its explicit variant.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_PlayHit")]
  public static extern void EventObserver_onEvent_PlayHit(HandleRef jarg1, int jarg2, long jarg3, int jarg4, int jarg5, int jarg6, float jarg7, int jarg8, long jarg9);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_PlayHitSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_PlayHitSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, int jarg4, int jarg5, int jarg6, float jarg7, int jarg8, long jarg9);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_PlayHeal")]
  public static extern void EventObserver_onEvent_PlayHeal(HandleRef jarg1, int jarg2, long jarg3, int jarg4, int jarg5, int jarg6, float jarg7, int jarg8, long jarg9);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_PlayHealSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_PlayHealSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, int jarg4, int jarg5, int jarg6, float jarg7, int jarg8, long jarg9);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_PlayStun")]
  public static extern void EventObserver_onEvent_PlayStun(HandleRef jarg1, int jarg2, long jarg3, float jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_PlayStunSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_PlayStunSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, float jarg4);

  /// <summary>
  /// EndStun takes only the leading int and long, as do CastingDone and Summon further down.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_EndStun")]
  public static extern void EventObserver_onEvent_EndStun(HandleRef jarg1, int jarg2, long jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_EndStunSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_EndStunSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3);

  /// <summary>
  /// AddBuff, RemoveBuff, AddDeBuff, RemoveDeBuff and AggroRanking all take int, long, int. With
  /// identical shapes, a wrong EntryPoint among them would still bind and run without a marshaling
  /// error, so the EntryPoint string alone picks the right native function.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_AddBuff")]
  public static extern void EventObserver_onEvent_AddBuff(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_AddBuffSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_AddBuffSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_RemoveBuff")]
  public static extern void EventObserver_onEvent_RemoveBuff(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_RemoveBuffSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_RemoveBuffSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_AddDeBuff")]
  public static extern void EventObserver_onEvent_AddDeBuff(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_AddDeBuffSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_AddDeBuffSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_RemoveDeBuff")]
  public static extern void EventObserver_onEvent_RemoveDeBuff(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_RemoveDeBuffSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_RemoveDeBuffSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_AggroRanking")]
  public static extern void EventObserver_onEvent_AggroRanking(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_AggroRankingSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_AggroRankingSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, int jarg4);

  /// <summary>
  /// ComponentArrow and Dodge take two long values in a row after the leading int. ComponentArrow
  /// then adds two ints, and Dodge adds three.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_ComponentArrow")]
  public static extern void EventObserver_onEvent_ComponentArrow(HandleRef jarg1, int jarg2, long jarg3, long jarg4, int jarg5, int jarg6);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_ComponentArrowSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_ComponentArrowSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, long jarg4, int jarg5, int jarg6);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_CastingDone")]
  public static extern void EventObserver_onEvent_CastingDone(HandleRef jarg1, int jarg2, long jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_CastingDoneSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_CastingDoneSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_Dodge")]
  public static extern void EventObserver_onEvent_Dodge(HandleRef jarg1, int jarg2, long jarg3, long jarg4, int jarg5, int jarg6, int jarg7);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_DodgeSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_DodgeSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, long jarg4, int jarg5, int jarg6, int jarg7);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_Dead")]
  public static extern void EventObserver_onEvent_Dead(HandleRef jarg1, int jarg2, long jarg3, float jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_DeadSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_DeadSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, float jarg4);

  /// <summary>
  /// EndBattle takes one int and no long, unlike the per-card events above.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_EndBattle")]
  public static extern void EventObserver_onEvent_EndBattle(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_EndBattleSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_EndBattleSwigExplicitEventObserver(HandleRef jarg1, int jarg2);

  /// <summary>
  /// PlayCustomEffect takes the int and long pair followed by two ints, a shape that no other
  /// observer method here shares.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_PlayCustomEffect")]
  public static extern void EventObserver_onEvent_PlayCustomEffect(HandleRef jarg1, int jarg2, long jarg3, int jarg4, int jarg5);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_PlayCustomEffectSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_PlayCustomEffectSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3, int jarg4, int jarg5);

  /// <summary>
  /// UpdateForceEnd takes only the observer handle, and UpdateForce adds one float. Neither starts
  /// with the int and long pair that the other events begin with.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_UpdateForceEnd")]
  public static extern void EventObserver_onEvent_UpdateForceEnd(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_UpdateForceEndSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_UpdateForceEndSwigExplicitEventObserver(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_UpdateForce")]
  public static extern void EventObserver_onEvent_UpdateForce(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_UpdateForceSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_UpdateForceSwigExplicitEventObserver(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_Summon")]
  public static extern void EventObserver_onEvent_Summon(HandleRef jarg1, int jarg2, long jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_onEvent_SummonSwigExplicitEventObserver")]
  public static extern void EventObserver_onEvent_SummonSwigExplicitEventObserver(HandleRef jarg1, int jarg2, long jarg3);

  /// <summary>
  /// Creates the native half of an observer. Managed overrides take effect only after
  /// EventObserver_director_connect has given it the delegates. Until then, calls through the
  /// object reach the native implementations.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_EventObserver")]
  public static extern IntPtr new_EventObserver();

  /// <summary>
  /// Passes 23 delegates, delegate0 through delegate22, the same number as the observer methods
  /// above that have a SwigExplicitEventObserver variant. The marshaler turns each delegate into a
  /// native function pointer but keeps it alive only for this call. The managed side must keep all
  /// 23 referenced while native code may call them, or a collected delegate would leave native code
  /// calling a dead pointer.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_EventObserver_director_connect")]
  public static extern void EventObserver_director_connect(HandleRef jarg1, EventObserver.SwigDelegateEventObserver_0 delegate0, EventObserver.SwigDelegateEventObserver_1 delegate1, EventObserver.SwigDelegateEventObserver_2 delegate2, EventObserver.SwigDelegateEventObserver_3 delegate3, EventObserver.SwigDelegateEventObserver_4 delegate4, EventObserver.SwigDelegateEventObserver_5 delegate5, EventObserver.SwigDelegateEventObserver_6 delegate6, EventObserver.SwigDelegateEventObserver_7 delegate7, EventObserver.SwigDelegateEventObserver_8 delegate8, EventObserver.SwigDelegateEventObserver_9 delegate9, EventObserver.SwigDelegateEventObserver_10 delegate10, EventObserver.SwigDelegateEventObserver_11 delegate11, EventObserver.SwigDelegateEventObserver_12 delegate12, EventObserver.SwigDelegateEventObserver_13 delegate13, EventObserver.SwigDelegateEventObserver_14 delegate14, EventObserver.SwigDelegateEventObserver_15 delegate15, EventObserver.SwigDelegateEventObserver_16 delegate16, EventObserver.SwigDelegateEventObserver_17 delegate17, EventObserver.SwigDelegateEventObserver_18 delegate18, EventObserver.SwigDelegateEventObserver_19 delegate19, EventObserver.SwigDelegateEventObserver_20 delegate20, EventObserver.SwigDelegateEventObserver_21 delegate21, EventObserver.SwigDelegateEventObserver_22 delegate22);

  /// <summary>
  /// Passes an observer by HandleRef, which protects it only while this call runs. If native code
  /// keeps the pointer for later callbacks, the managed wrapper and its delegates must stay
  /// referenced until another observer replaces it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SetEventObserver")]
  public static extern void SetEventObserver(HandleRef jarg1);

  /// <summary>
  /// SetEventLogger has the same shape as SetEventObserver and the same lifetime rule. The wrapper
  /// is guarded only during the call, so anything kept for later use must stay alive on the managed
  /// side.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SetEventLogger")]
  public static extern void SetEventLogger(HandleRef jarg1);

  /// <summary>
  /// Takes a string and returns a four-byte bool. The string buffer is released when the call
  /// returns, so the native side must copy any part of it that it keeps.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_LoadTemplete")]
  public static extern bool LoadTemplete(string jarg1);

  /// <summary>
  /// Takes three handles and returns bool. All three wrappers are kept alive for the call only. The
  /// bool is the only result the signature itself carries, so check it before relying on anything
  /// native code may have written through the handles.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RunSimulation")]
  public static extern bool RunSimulation(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);

  /// <summary>
  /// FindCardData looks up by a string key and FindAvatarData by an int key. Each returns bool and
  /// takes one object handle besides the key.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_FindCardData")]
  public static extern bool FindCardData(string jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_FindAvatarData")]
  public static extern bool FindAvatarData(int jarg1, HandleRef jarg2);

  /// <summary>
  /// LoadXMLData returns void, so unlike LoadTemplete it reports no success or failure through its
  /// signature. UnlaodXMLData below takes no arguments at all.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_LoadXMLData")]
  public static extern void LoadXMLData(string jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_UnlaodXMLData")]
  public static extern void UnlaodXMLData();

  /// <summary>
  /// CardDataBrief has three string members, Code, Name and RewardCode; every other member is an
  /// int. The Base stats come first, then the Card-prefixed combat values.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Code_set")]
  public static extern void CardDataBrief_Code_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Code_get")]
  public static extern string CardDataBrief_Code_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Race_set")]
  public static extern void CardDataBrief_Race_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Race_get")]
  public static extern int CardDataBrief_Race_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_JobGroup_set")]
  public static extern void CardDataBrief_JobGroup_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_JobGroup_get")]
  public static extern int CardDataBrief_JobGroup_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_JobCode_set")]
  public static extern void CardDataBrief_JobCode_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_JobCode_get")]
  public static extern int CardDataBrief_JobCode_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Category_set")]
  public static extern void CardDataBrief_Category_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Category_get")]
  public static extern int CardDataBrief_Category_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Name_set")]
  public static extern void CardDataBrief_Name_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Name_get")]
  public static extern string CardDataBrief_Name_get(HandleRef jarg1);

  /// <summary>
  /// Rarity and Category are ints. PlayerCard_GetRarity and PlayerCard_GetCategory read values
  /// through a PlayerCard handle instead, with their own exports.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Rarity_set")]
  public static extern void CardDataBrief_Rarity_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_Rarity_get")]
  public static extern int CardDataBrief_Rarity_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_RewardCode_set")]
  public static extern void CardDataBrief_RewardCode_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_RewardCode_get")]
  public static extern string CardDataBrief_RewardCode_get(HandleRef jarg1);

  /// <summary>
  /// BaseStr through BaseCon use the Str, Dex, Agi, Int, Wis, Con order. PlayerCard_GetBaseStr and
  /// its siblings read through a different export and object.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseStr_set")]
  public static extern void CardDataBrief_BaseStr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseStr_get")]
  public static extern int CardDataBrief_BaseStr_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseDex_set")]
  public static extern void CardDataBrief_BaseDex_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseDex_get")]
  public static extern int CardDataBrief_BaseDex_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseAgi_set")]
  public static extern void CardDataBrief_BaseAgi_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseAgi_get")]
  public static extern int CardDataBrief_BaseAgi_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseInt_set")]
  public static extern void CardDataBrief_BaseInt_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseInt_get")]
  public static extern int CardDataBrief_BaseInt_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseWis_set")]
  public static extern void CardDataBrief_BaseWis_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseWis_get")]
  public static extern int CardDataBrief_BaseWis_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseCon_set")]
  public static extern void CardDataBrief_BaseCon_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_BaseCon_get")]
  public static extern int CardDataBrief_BaseCon_get(HandleRef jarg1);

  /// <summary>
  /// CardAtk through CardMentality repeat stat names found in NativeItemBrief, with a Card prefix.
  /// They are fields of a separate native struct, so writing one never changes the other.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardAtk_set")]
  public static extern void CardDataBrief_CardAtk_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardAtk_get")]
  public static extern int CardDataBrief_CardAtk_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardMPow_set")]
  public static extern void CardDataBrief_CardMPow_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardMPow_get")]
  public static extern int CardDataBrief_CardMPow_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardHP_set")]
  public static extern void CardDataBrief_CardHP_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardHP_get")]
  public static extern int CardDataBrief_CardHP_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRFire_set")]
  public static extern void CardDataBrief_CardRFire_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRFire_get")]
  public static extern int CardDataBrief_CardRFire_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRCold_set")]
  public static extern void CardDataBrief_CardRCold_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRCold_get")]
  public static extern int CardDataBrief_CardRCold_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRHoly_set")]
  public static extern void CardDataBrief_CardRHoly_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRHoly_get")]
  public static extern int CardDataBrief_CardRHoly_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRDark_set")]
  public static extern void CardDataBrief_CardRDark_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRDark_get")]
  public static extern int CardDataBrief_CardRDark_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRArcane_set")]
  public static extern void CardDataBrief_CardRArcane_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRArcane_get")]
  public static extern int CardDataBrief_CardRArcane_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRNature_set")]
  public static extern void CardDataBrief_CardRNature_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardRNature_get")]
  public static extern int CardDataBrief_CardRNature_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardCS_set")]
  public static extern void CardDataBrief_CardCS_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardCS_get")]
  public static extern int CardDataBrief_CardCS_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardAS_set")]
  public static extern void CardDataBrief_CardAS_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardAS_get")]
  public static extern int CardDataBrief_CardAS_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardAR_set")]
  public static extern void CardDataBrief_CardAR_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardAR_get")]
  public static extern int CardDataBrief_CardAR_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardDef_set")]
  public static extern void CardDataBrief_CardDef_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardDef_get")]
  public static extern int CardDataBrief_CardDef_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardDodge_set")]
  public static extern void CardDataBrief_CardDodge_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardDodge_get")]
  public static extern int CardDataBrief_CardDodge_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardMentality_set")]
  public static extern void CardDataBrief_CardMentality_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardDataBrief_CardMentality_get")]
  public static extern int CardDataBrief_CardMentality_get(HandleRef jarg1);

  /// <summary>
  /// Creates a native CardDataBrief and returns its address. Release it once through
  /// delete_CardDataBrief.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_CardDataBrief")]
  public static extern IntPtr new_CardDataBrief();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_CardDataBrief")]
  public static extern void delete_CardDataBrief(HandleRef jarg1);

  /// <summary>
  /// CardData contains a brief reached through Brief_set and Brief_get. The setter takes the
  /// brief's HandleRef, and the getter returns a bare IntPtr that must be wrapped before use.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardData_Brief_set")]
  public static extern void CardData_Brief_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardData_Brief_get")]
  public static extern IntPtr CardData_Brief_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_CardData")]
  public static extern IntPtr new_CardData();

  /// <summary>
  /// CardData_GetCode is a method rather than a field accessor. It returns a new managed string on
  /// each call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_CardData_GetCode")]
  public static extern string CardData_GetCode(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_CardData")]
  public static extern void delete_CardData(HandleRef jarg1);

  /// <summary>
  /// Base record for skill components. Type, SkillLevelTerm, TargetSide, TargetState, TargetOrder,
  /// TargetValue and ComponentIndex are ints, while bTriggeredComponent and bTargetExceptionRandom
  /// are bools with the default four-byte marshaling.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_Type_set")]
  public static extern void SkillComponentBaseData_Type_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_Type_get")]
  public static extern int SkillComponentBaseData_Type_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_SkillLevelTerm_set")]
  public static extern void SkillComponentBaseData_SkillLevelTerm_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_SkillLevelTerm_get")]
  public static extern int SkillComponentBaseData_SkillLevelTerm_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_bTriggeredComponent_set")]
  public static extern void SkillComponentBaseData_bTriggeredComponent_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_bTriggeredComponent_get")]
  public static extern bool SkillComponentBaseData_bTriggeredComponent_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_TargetSide_set")]
  public static extern void SkillComponentBaseData_TargetSide_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_TargetSide_get")]
  public static extern int SkillComponentBaseData_TargetSide_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_TargetState_set")]
  public static extern void SkillComponentBaseData_TargetState_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_TargetState_get")]
  public static extern int SkillComponentBaseData_TargetState_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_TargetOrder_set")]
  public static extern void SkillComponentBaseData_TargetOrder_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_TargetOrder_get")]
  public static extern int SkillComponentBaseData_TargetOrder_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_TargetValue_set")]
  public static extern void SkillComponentBaseData_TargetValue_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_TargetValue_get")]
  public static extern int SkillComponentBaseData_TargetValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_bTargetExceptionRandom_set")]
  public static extern void SkillComponentBaseData_bTargetExceptionRandom_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_bTargetExceptionRandom_get")]
  public static extern bool SkillComponentBaseData_bTargetExceptionRandom_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_ComponentIndex_set")]
  public static extern void SkillComponentBaseData_ComponentIndex_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBaseData_ComponentIndex_get")]
  public static extern int SkillComponentBaseData_ComponentIndex_get(HandleRef jarg1);

  /// <summary>
  /// Creates a standalone base record. The component constructors below each take a HandleRef as
  /// their only argument.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_SkillComponentBaseData")]
  public static extern IntPtr new_SkillComponentBaseData();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_SkillComponentBaseData")]
  public static extern void delete_SkillComponentBaseData(HandleRef jarg1);

  /// <summary>
  /// Five component kinds follow: Damage, Buff, Status, Item and Summon. Each exposes its base
  /// record through BaseData_set and BaseData_get and has a constructor that takes one HandleRef,
  /// unlike the parameterless new_ entries elsewhere. The handle must refer to a live object,
  /// because its wrapper is protected only during construction.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_BaseData_set")]
  public static extern void SkillComponentDamageData_BaseData_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_BaseData_get")]
  public static extern IntPtr SkillComponentDamageData_BaseData_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_SkillComponentDamageData")]
  public static extern IntPtr new_SkillComponentDamageData(HandleRef jarg1);

  /// <summary>
  /// DamageType is an int and DisableDamageCancel is a bool. Each has its own accessor pair, so
  /// writing the type leaves the flag as it was.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_DamageType_set")]
  public static extern void SkillComponentDamageData_DamageType_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_DamageType_get")]
  public static extern int SkillComponentDamageData_DamageType_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_DisableDamageCancel_set")]
  public static extern void SkillComponentDamageData_DisableDamageCancel_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_DisableDamageCancel_get")]
  public static extern bool SkillComponentDamageData_DisableDamageCancel_get(HandleRef jarg1);

  /// <summary>
  /// AtkPowerType1, AtkPowerType2 and AtkPowerType3 are three independent int slots, followed by
  /// MultiValue and AddValue as four-byte floats. These accessors do not combine them into a
  /// figure.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AtkPowerType1_set")]
  public static extern void SkillComponentDamageData_AtkPowerType1_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AtkPowerType1_get")]
  public static extern int SkillComponentDamageData_AtkPowerType1_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AtkPowerType2_set")]
  public static extern void SkillComponentDamageData_AtkPowerType2_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AtkPowerType2_get")]
  public static extern int SkillComponentDamageData_AtkPowerType2_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AtkPowerType3_set")]
  public static extern void SkillComponentDamageData_AtkPowerType3_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AtkPowerType3_get")]
  public static extern int SkillComponentDamageData_AtkPowerType3_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_MultiValue_set")]
  public static extern void SkillComponentDamageData_MultiValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_MultiValue_get")]
  public static extern float SkillComponentDamageData_MultiValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AddValue_set")]
  public static extern void SkillComponentDamageData_AddValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AddValue_get")]
  public static extern float SkillComponentDamageData_AddValue_get(HandleRef jarg1);

  /// <summary>
  /// bMaxHealthRate and bCurrentHealthRate are separate bools, and nothing at this layer stops both
  /// from being set at once. Any rule about which one wins lives in native code.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_bMaxHealthRate_set")]
  public static extern void SkillComponentDamageData_bMaxHealthRate_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_bMaxHealthRate_get")]
  public static extern bool SkillComponentDamageData_bMaxHealthRate_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_bCurrentHealthRate_set")]
  public static extern void SkillComponentDamageData_bCurrentHealthRate_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_bCurrentHealthRate_get")]
  public static extern bool SkillComponentDamageData_bCurrentHealthRate_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AttrType_set")]
  public static extern void SkillComponentDamageData_AttrType_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_AttrType_get")]
  public static extern int SkillComponentDamageData_AttrType_get(HandleRef jarg1);

  /// <summary>
  /// DefIgnoreRate is a float, while AttrType just above is an int. Both values pass through
  /// unchanged.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_DefIgnoreRate_set")]
  public static extern void SkillComponentDamageData_DefIgnoreRate_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_DefIgnoreRate_get")]
  public static extern float SkillComponentDamageData_DefIgnoreRate_get(HandleRef jarg1);

  /// <summary>
  /// TickCount is an int, while Delay and Duration are floats. Each has its own accessor pair, so
  /// setting Duration does not change TickCount.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_TickCount_set")]
  public static extern void SkillComponentDamageData_TickCount_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_TickCount_get")]
  public static extern int SkillComponentDamageData_TickCount_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_Delay_set")]
  public static extern void SkillComponentDamageData_Delay_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_Delay_get")]
  public static extern float SkillComponentDamageData_Delay_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_Duration_set")]
  public static extern void SkillComponentDamageData_Duration_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_Duration_get")]
  public static extern float SkillComponentDamageData_Duration_get(HandleRef jarg1);

  /// <summary>
  /// bAggroRate and bPerCoolOnSkill are the last two flags of the damage component. Both use the
  /// default four-byte bool width.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_bAggroRate_set")]
  public static extern void SkillComponentDamageData_bAggroRate_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_bAggroRate_get")]
  public static extern bool SkillComponentDamageData_bAggroRate_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_bPerCoolOnSkill_set")]
  public static extern void SkillComponentDamageData_bPerCoolOnSkill_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentDamageData_bPerCoolOnSkill_get")]
  public static extern bool SkillComponentDamageData_bPerCoolOnSkill_get(HandleRef jarg1);

  /// <summary>
  /// Frees a damage component. The base record passed to its constructor keeps its own wrapper, so
  /// whether it also needs releasing depends on how it was created.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_SkillComponentDamageData")]
  public static extern void delete_SkillComponentDamageData(HandleRef jarg1);

  /// <summary>
  /// The buff component takes the damage component's power setup under Duration-prefixed names:
  /// three int power types, then a float multiplier and a float addend. BuffAttr and the bNoClear
  /// flag follow.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_BaseData_set")]
  public static extern void SkillComponentBuffData_BaseData_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_BaseData_get")]
  public static extern IntPtr SkillComponentBuffData_BaseData_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationAtkPowType1_set")]
  public static extern void SkillComponentBuffData_DurationAtkPowType1_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationAtkPowType1_get")]
  public static extern int SkillComponentBuffData_DurationAtkPowType1_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationAtkPowType2_set")]
  public static extern void SkillComponentBuffData_DurationAtkPowType2_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationAtkPowType2_get")]
  public static extern int SkillComponentBuffData_DurationAtkPowType2_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationAtkPowType3_set")]
  public static extern void SkillComponentBuffData_DurationAtkPowType3_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationAtkPowType3_get")]
  public static extern int SkillComponentBuffData_DurationAtkPowType3_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationMultiValue_set")]
  public static extern void SkillComponentBuffData_DurationMultiValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationMultiValue_get")]
  public static extern float SkillComponentBuffData_DurationMultiValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationAddValue_set")]
  public static extern void SkillComponentBuffData_DurationAddValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_DurationAddValue_get")]
  public static extern float SkillComponentBuffData_DurationAddValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_BuffAttr_set")]
  public static extern void SkillComponentBuffData_BuffAttr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_BuffAttr_get")]
  public static extern int SkillComponentBuffData_BuffAttr_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_bNoClear_set")]
  public static extern void SkillComponentBuffData_bNoClear_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentBuffData_bNoClear_get")]
  public static extern bool SkillComponentBuffData_bNoClear_get(HandleRef jarg1);

  /// <summary>
  /// The buff constructor takes one HandleRef, like the other component constructors, and returns a
  /// new object to be freed through delete_SkillComponentBuffData.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_SkillComponentBuffData")]
  public static extern IntPtr new_SkillComponentBuffData(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_SkillComponentBuffData")]
  public static extern void delete_SkillComponentBuffData(HandleRef jarg1);

  /// <summary>
  /// The status component exposes its base record through the same BaseData_set and BaseData_get
  /// pair as the other component kinds.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_BaseData_set")]
  public static extern void SkillComponentStatusData_BaseData_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_BaseData_get")]
  public static extern IntPtr SkillComponentStatusData_BaseData_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_SkillComponentStatusData")]
  public static extern IntPtr new_SkillComponentStatusData(HandleRef jarg1);

  /// <summary>
  /// The status component is laid out as switches with their settings. bStunAttack goes with
  /// StunAttackAttr, StunAtkPowType, StunMultiValue and StunAddValue, and bStunCancelByDamage goes
  /// with StunCancelAttr and StunCancelType. Each switch and each setting has its own call, so
  /// setting a value does not turn its switch on.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bStunAttack_set")]
  public static extern void SkillComponentStatusData_bStunAttack_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bStunAttack_get")]
  public static extern bool SkillComponentStatusData_bStunAttack_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunAttackAttr_set")]
  public static extern void SkillComponentStatusData_StunAttackAttr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunAttackAttr_get")]
  public static extern int SkillComponentStatusData_StunAttackAttr_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunAtkPowType_set")]
  public static extern void SkillComponentStatusData_StunAtkPowType_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunAtkPowType_get")]
  public static extern int SkillComponentStatusData_StunAtkPowType_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunMultiValue_set")]
  public static extern void SkillComponentStatusData_StunMultiValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunMultiValue_get")]
  public static extern float SkillComponentStatusData_StunMultiValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunAddValue_set")]
  public static extern void SkillComponentStatusData_StunAddValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunAddValue_get")]
  public static extern float SkillComponentStatusData_StunAddValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bStunCancelByDamage_set")]
  public static extern void SkillComponentStatusData_bStunCancelByDamage_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bStunCancelByDamage_get")]
  public static extern bool SkillComponentStatusData_bStunCancelByDamage_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunCancelAttr_set")]
  public static extern void SkillComponentStatusData_StunCancelAttr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunCancelAttr_get")]
  public static extern int SkillComponentStatusData_StunCancelAttr_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunCancelType_set")]
  public static extern void SkillComponentStatusData_StunCancelType_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunCancelType_get")]
  public static extern int SkillComponentStatusData_StunCancelType_get(HandleRef jarg1);

  /// <summary>
  /// bStunRelease is a flag on its own. The StunResist group that follows has an int power type and
  /// two floats but no switch of its own.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bStunRelease_set")]
  public static extern void SkillComponentStatusData_bStunRelease_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bStunRelease_get")]
  public static extern bool SkillComponentStatusData_bStunRelease_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunResistAtkPowType_set")]
  public static extern void SkillComponentStatusData_StunResistAtkPowType_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunResistAtkPowType_get")]
  public static extern int SkillComponentStatusData_StunResistAtkPowType_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunResistMultiValue_set")]
  public static extern void SkillComponentStatusData_StunResistMultiValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunResistMultiValue_get")]
  public static extern float SkillComponentStatusData_StunResistMultiValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunResistAddValue_set")]
  public static extern void SkillComponentStatusData_StunResistAddValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_StunResistAddValue_get")]
  public static extern float SkillComponentStatusData_StunResistAddValue_get(HandleRef jarg1);

  /// <summary>
  /// bDamageRelease, bDebuffRelease and bBuffRelease each pair with an int attribute field of the
  /// same prefix. The flag and the attribute are written by separate calls.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bDamageRelease_set")]
  public static extern void SkillComponentStatusData_bDamageRelease_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bDamageRelease_get")]
  public static extern bool SkillComponentStatusData_bDamageRelease_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_DamageReleaseAttr_set")]
  public static extern void SkillComponentStatusData_DamageReleaseAttr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_DamageReleaseAttr_get")]
  public static extern int SkillComponentStatusData_DamageReleaseAttr_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bDebuffRelease_set")]
  public static extern void SkillComponentStatusData_bDebuffRelease_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bDebuffRelease_get")]
  public static extern bool SkillComponentStatusData_bDebuffRelease_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_DebuffReleaseAttr_set")]
  public static extern void SkillComponentStatusData_DebuffReleaseAttr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_DebuffReleaseAttr_get")]
  public static extern int SkillComponentStatusData_DebuffReleaseAttr_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bBuffRelease_set")]
  public static extern void SkillComponentStatusData_bBuffRelease_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bBuffRelease_get")]
  public static extern bool SkillComponentStatusData_bBuffRelease_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_BuffReleaseAttr_set")]
  public static extern void SkillComponentStatusData_BuffReleaseAttr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_BuffReleaseAttr_get")]
  public static extern int SkillComponentStatusData_BuffReleaseAttr_get(HandleRef jarg1);

  /// <summary>
  /// bAggroGain switches an aggro group made of an int power type, a float multiplier and a float
  /// addend.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bAggroGain_set")]
  public static extern void SkillComponentStatusData_bAggroGain_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bAggroGain_get")]
  public static extern bool SkillComponentStatusData_bAggroGain_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_AggroAtkPowType_set")]
  public static extern void SkillComponentStatusData_AggroAtkPowType_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_AggroAtkPowType_get")]
  public static extern int SkillComponentStatusData_AggroAtkPowType_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_AggroMultiValue_set")]
  public static extern void SkillComponentStatusData_AggroMultiValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_AggroMultiValue_get")]
  public static extern float SkillComponentStatusData_AggroMultiValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_AggroAddValue_set")]
  public static extern void SkillComponentStatusData_AggroAddValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_AggroAddValue_get")]
  public static extern float SkillComponentStatusData_AggroAddValue_get(HandleRef jarg1);

  /// <summary>
  /// The cooldown group has the most members: bCDChange, CDAttr, CDPhase, CDAtkPowType,
  /// CDMultiValue and CDAddValue. A separate bCDReset flag follows them.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bCDChange_set")]
  public static extern void SkillComponentStatusData_bCDChange_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bCDChange_get")]
  public static extern bool SkillComponentStatusData_bCDChange_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDAttr_set")]
  public static extern void SkillComponentStatusData_CDAttr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDAttr_get")]
  public static extern int SkillComponentStatusData_CDAttr_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDPhase_set")]
  public static extern void SkillComponentStatusData_CDPhase_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDPhase_get")]
  public static extern int SkillComponentStatusData_CDPhase_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDAtkPowType_set")]
  public static extern void SkillComponentStatusData_CDAtkPowType_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDAtkPowType_get")]
  public static extern int SkillComponentStatusData_CDAtkPowType_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDMultiValue_set")]
  public static extern void SkillComponentStatusData_CDMultiValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDMultiValue_get")]
  public static extern float SkillComponentStatusData_CDMultiValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDAddValue_set")]
  public static extern void SkillComponentStatusData_CDAddValue_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_CDAddValue_get")]
  public static extern float SkillComponentStatusData_CDAddValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bCDReset_set")]
  public static extern void SkillComponentStatusData_bCDReset_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentStatusData_bCDReset_get")]
  public static extern bool SkillComponentStatusData_bCDReset_get(HandleRef jarg1);

  /// <summary>
  /// Frees a status component; each component kind has its own delete_ export.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_SkillComponentStatusData")]
  public static extern void delete_SkillComponentStatusData(HandleRef jarg1);

  /// <summary>
  /// The item component adds only bools: bEnhance, bHexproof, bColdBlood, bChance and bRampage,
  /// five flags that each have an accessor pair.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_BaseData_set")]
  public static extern void SkillComponentItemData_BaseData_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_BaseData_get")]
  public static extern IntPtr SkillComponentItemData_BaseData_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_SkillComponentItemData")]
  public static extern IntPtr new_SkillComponentItemData(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bEnhance_set")]
  public static extern void SkillComponentItemData_bEnhance_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bEnhance_get")]
  public static extern bool SkillComponentItemData_bEnhance_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bHexproof_set")]
  public static extern void SkillComponentItemData_bHexproof_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bHexproof_get")]
  public static extern bool SkillComponentItemData_bHexproof_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bColdBlood_set")]
  public static extern void SkillComponentItemData_bColdBlood_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bColdBlood_get")]
  public static extern bool SkillComponentItemData_bColdBlood_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bChance_set")]
  public static extern void SkillComponentItemData_bChance_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bChance_get")]
  public static extern bool SkillComponentItemData_bChance_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bRampage_set")]
  public static extern void SkillComponentItemData_bRampage_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentItemData_bRampage_get")]
  public static extern bool SkillComponentItemData_bRampage_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_SkillComponentItemData")]
  public static extern void delete_SkillComponentItemData(HandleRef jarg1);

  /// <summary>
  /// The summon component exposes nothing beyond its base record, its one-handle constructor and
  /// its deleter.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentSummonData_BaseData_set")]
  public static extern void SkillComponentSummonData_BaseData_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillComponentSummonData_BaseData_get")]
  public static extern IntPtr SkillComponentSummonData_BaseData_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_SkillComponentSummonData")]
  public static extern IntPtr new_SkillComponentSummonData(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_SkillComponentSummonData")]
  public static extern void delete_SkillComponentSummonData(HandleRef jarg1);

  /// <summary>
  /// SkillDataBrief has three strings: Code, Name and Description. AggressiveType and Attr are
  /// ints, BaseAS and BaseCD are floats, and StunImmuneForCasting and Channeling are bools.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Code_set")]
  public static extern void SkillDataBrief_Code_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Code_get")]
  public static extern string SkillDataBrief_Code_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Name_set")]
  public static extern void SkillDataBrief_Name_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Name_get")]
  public static extern string SkillDataBrief_Name_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Description_set")]
  public static extern void SkillDataBrief_Description_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Description_get")]
  public static extern string SkillDataBrief_Description_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_AggressiveType_set")]
  public static extern void SkillDataBrief_AggressiveType_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_AggressiveType_get")]
  public static extern int SkillDataBrief_AggressiveType_get(HandleRef jarg1);

  /// <summary>
  /// BaseAS and BaseCD are the stored brief values. The Skill object below reports its own figures
  /// through GetAS, GetCD, GetActiveAS and GetActiveCD, which are separate native calls.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_BaseAS_set")]
  public static extern void SkillDataBrief_BaseAS_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_BaseAS_get")]
  public static extern float SkillDataBrief_BaseAS_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_BaseCD_set")]
  public static extern void SkillDataBrief_BaseCD_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_BaseCD_get")]
  public static extern float SkillDataBrief_BaseCD_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Attr_set")]
  public static extern void SkillDataBrief_Attr_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Attr_get")]
  public static extern int SkillDataBrief_Attr_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_StunImmuneForCasting_set")]
  public static extern void SkillDataBrief_StunImmuneForCasting_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_StunImmuneForCasting_get")]
  public static extern bool SkillDataBrief_StunImmuneForCasting_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Channeling_set")]
  public static extern void SkillDataBrief_Channeling_set(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillDataBrief_Channeling_get")]
  public static extern bool SkillDataBrief_Channeling_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_SkillDataBrief")]
  public static extern IntPtr new_SkillDataBrief();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_SkillDataBrief")]
  public static extern void delete_SkillDataBrief(HandleRef jarg1);

  /// <summary>
  /// SkillData contains a brief reached the same way as CardData's: a HandleRef in and a bare
  /// IntPtr out.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillData_Brief_set")]
  public static extern void SkillData_Brief_set(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_SkillData_Brief_get")]
  public static extern IntPtr SkillData_Brief_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_SkillData")]
  public static extern IntPtr new_SkillData();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_SkillData")]
  public static extern void delete_SkillData(HandleRef jarg1);

  /// <summary>
  /// new_Skill takes two handles and an int. Both wrappers are protected only during construction,
  /// so if the native Skill keeps their pointers, the objects behind them must outlive it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_Skill")]
  public static extern IntPtr new_Skill(HandleRef jarg1, HandleRef jarg2, int jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_Skill")]
  public static extern void delete_Skill(HandleRef jarg1);

  /// <summary>
  /// Build takes a second handle and returns bool. Check the result before using the skill further,
  /// since a false value is the only failure signal this signature gives.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_Build")]
  public static extern bool Skill_Build(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// There are three casting entry points: CastingStart, CTriggerCastingStart and
  /// ETriggerCastingStart. They share the handle-only signature, so the EntryPoint string alone
  /// decides which routine runs. IsCTriggerSkill and IsETriggerSkill below report the trigger kind.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_CastingStart")]
  public static extern void Skill_CastingStart(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_CTriggerCastingStart")]
  public static extern void Skill_CTriggerCastingStart(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_ETriggerCastingStart")]
  public static extern void Skill_ETriggerCastingStart(HandleRef jarg1);

  /// <summary>
  /// GetAggroValue, GetAS and GetCD each return a float from a separate native call, so reading all
  /// three costs three boundary crossings.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetAggroValue")]
  public static extern float Skill_GetAggroValue(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetAS")]
  public static extern float Skill_GetAS(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetCD")]
  public static extern float Skill_GetCD(HandleRef jarg1);

  /// <summary>
  /// GetSkillAttr returns an int. IsChanneling returns a bool, and it is a call on the skill rather
  /// than a read of the brief's Channeling field.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetSkillAttr")]
  public static extern int Skill_GetSkillAttr(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_IsChanneling")]
  public static extern bool Skill_IsChanneling(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_IsCTriggerSkill")]
  public static extern bool Skill_IsCTriggerSkill(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_IsETriggerSkill")]
  public static extern bool Skill_IsETriggerSkill(HandleRef jarg1);

  /// <summary>
  /// IsPreTargetingTrigger and ActiveTrigger each take an int after the handle and return bool.
  /// ActivePreTargetingTrigger follows the same shape.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_IsPreTargetingTrigger")]
  public static extern bool Skill_IsPreTargetingTrigger(HandleRef jarg1, int jarg2);

  /// <summary>
  /// IsCoolOnForCheck and IsAbleDetecting take only the handle and return bool, so they have no
  /// argument through which a caller could steer the result.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_IsCoolOnForCheck")]
  public static extern bool Skill_IsCoolOnForCheck(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_IsAbleDetecting")]
  public static extern bool Skill_IsAbleDetecting(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_ActiveTrigger")]
  public static extern bool Skill_ActiveTrigger(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_ActivePreTargetingTrigger")]
  public static extern bool Skill_ActivePreTargetingTrigger(HandleRef jarg1, int jarg2);

  /// <summary>
  /// SetCoolDown returns bool while RemoveCoolDown returns nothing, so only setting a cooldown can
  /// report failure to the caller.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_SetCoolDown")]
  public static extern bool Skill_SetCoolDown(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_RemoveCoolDown")]
  public static extern void Skill_RemoveCoolDown(HandleRef jarg1);

  /// <summary>
  /// SetSkillLevel takes an int and returns bool. GetSkillLevel further down reads the level back
  /// with its own call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_SetSkillLevel")]
  public static extern bool Skill_SetSkillLevel(HandleRef jarg1, int jarg2);

  /// <summary>
  /// SetCompletedComponent, StopAllComponent and ReleaseAllComponentStatus take only the handle and
  /// return void, so none of them reports an outcome.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_SetCompletedComponent")]
  public static extern void Skill_SetCompletedComponent(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_StopAllComponent")]
  public static extern void Skill_StopAllComponent(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_ReleaseAllComponentStatus")]
  public static extern void Skill_ReleaseAllComponentStatus(HandleRef jarg1);

  /// <summary>
  /// SetNomalSkillTarget, SetCTriggerTarget and SetETriggerTarget each return bool, one per casting
  /// kind above.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_SetNomalSkillTarget")]
  public static extern bool Skill_SetNomalSkillTarget(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_SetCTriggerTarget")]
  public static extern bool Skill_SetCTriggerTarget(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_SetETriggerTarget")]
  public static extern bool Skill_SetETriggerTarget(HandleRef jarg1);

  /// <summary>
  /// GetData and GetPlayerCard return bare IntPtrs to other objects. A zero value means none, and a
  /// wrapper around them gets no ownership from this call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetData")]
  public static extern IntPtr Skill_GetData(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetPlayerCard")]
  public static extern IntPtr Skill_GetPlayerCard(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetSkillLevel")]
  public static extern int Skill_GetSkillLevel(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetInitiative")]
  public static extern float Skill_GetInitiative(HandleRef jarg1);

  /// <summary>
  /// GetRequestMana and SetRequestMana below read and write an int through separate exports.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetRequestMana")]
  public static extern int Skill_GetRequestMana(HandleRef jarg1);

  /// <summary>
  /// GetActiveAS, GetActiveASRate and GetActiveCD return floats. AddActiveCD takes a float amount
  /// that is passed through unchanged, negatives included, and ResetActiveCD takes nothing.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetActiveAS")]
  public static extern float Skill_GetActiveAS(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetActiveASRate")]
  public static extern float Skill_GetActiveASRate(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetActiveCD")]
  public static extern float Skill_GetActiveCD(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_AddActiveCD")]
  public static extern void Skill_AddActiveCD(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_ResetActiveCD")]
  public static extern void Skill_ResetActiveCD(HandleRef jarg1);

  /// <summary>
  /// GetPreCastingAS and GetOriginAS are two more float readings of casting speed, each with its
  /// own export alongside GetAS and GetActiveAS.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetPreCastingAS")]
  public static extern float Skill_GetPreCastingAS(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetOriginAS")]
  public static extern float Skill_GetOriginAS(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_SetRequestMana")]
  public static extern void Skill_SetRequestMana(HandleRef jarg1, int jarg2);

  /// <summary>
  /// GetSkillKind returns an int and takes only the handle.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_GetSkillKind")]
  public static extern int Skill_GetSkillKind(HandleRef jarg1);

  /// <summary>
  /// SetCastingByCT and IsCastingByCT are a bool setter and getter on the skill object itself. They
  /// are methods, not _set/_get field accessors on a data struct.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_SetCastingByCT")]
  public static extern void Skill_SetCastingByCT(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Skill_IsCastingByCT")]
  public static extern bool Skill_IsCastingByCT(HandleRef jarg1);

  /// <summary>
  /// AvatarData holds Code, RaceType and DetectValue as ints, then the six stats. Its stat order is
  /// Str, Dex, Agi, Int, Con, Wis, with Con before Wis, unlike NativeItemBrief. Code that copies
  /// stats in declaration order must map them by name.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Code_set")]
  public static extern void AvatarData_Code_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Code_get")]
  public static extern int AvatarData_Code_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_RaceType_set")]
  public static extern void AvatarData_RaceType_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_RaceType_get")]
  public static extern int AvatarData_RaceType_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_DetectValue_set")]
  public static extern void AvatarData_DetectValue_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_DetectValue_get")]
  public static extern int AvatarData_DetectValue_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Str_set")]
  public static extern void AvatarData_Str_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Str_get")]
  public static extern int AvatarData_Str_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Dex_set")]
  public static extern void AvatarData_Dex_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Dex_get")]
  public static extern int AvatarData_Dex_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Agi_set")]
  public static extern void AvatarData_Agi_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Agi_get")]
  public static extern int AvatarData_Agi_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Int_set")]
  public static extern void AvatarData_Int_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Int_get")]
  public static extern int AvatarData_Int_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Con_set")]
  public static extern void AvatarData_Con_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Con_get")]
  public static extern int AvatarData_Con_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Wis_set")]
  public static extern void AvatarData_Wis_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_Wis_get")]
  public static extern int AvatarData_Wis_get(HandleRef jarg1);

  /// <summary>
  /// GetDisposition and GetDeckCaseRaceToFlag each take an int and return an int.
  /// GetDeckCaseRaceToEnum and GetRaceType take an int and return bool. All four are methods, not
  /// stored fields.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_GetDisposition")]
  public static extern int AvatarData_GetDisposition(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_GetDeckCaseRaceToFlag")]
  public static extern int AvatarData_GetDeckCaseRaceToFlag(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_GetDeckCaseRaceToEnum")]
  public static extern bool AvatarData_GetDeckCaseRaceToEnum(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_AvatarData_GetRaceType")]
  public static extern bool AvatarData_GetRaceType(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Creates native avatar data to be freed once through delete_AvatarData.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_AvatarData")]
  public static extern IntPtr new_AvatarData();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_AvatarData")]
  public static extern void delete_AvatarData(HandleRef jarg1);

  /// <summary>
  /// new_Avatar takes no arguments. The enemy link and the cards are added afterwards through the
  /// calls below.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_Avatar")]
  public static extern IntPtr new_Avatar();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_Avatar")]
  public static extern void delete_Avatar(HandleRef jarg1);

  /// <summary>
  /// AddPlayerCard takes a card handle and returns bool. The card wrapper is protected only during
  /// the call, so keep it alive for as long as the avatar may use it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_AddPlayerCard")]
  public static extern bool Avatar_AddPlayerCard(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Cards can be fetched by int position, or by a long ID through GetPlayerCardByGID. Both return
  /// a bare IntPtr where zero means no card, so check it before wrapping.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetPlayerCard")]
  public static extern IntPtr Avatar_GetPlayerCard(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetPlayerCardByGID")]
  public static extern IntPtr Avatar_GetPlayerCardByGID(HandleRef jarg1, long jarg2);

  /// <summary>
  /// GetLastPlayerCard returns a pointer the same way. GetAlivePlayerCardCount returns an int count
  /// from its own native call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetLastPlayerCard")]
  public static extern IntPtr Avatar_GetLastPlayerCard(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetAlivePlayerCardCount")]
  public static extern int Avatar_GetAlivePlayerCardCount(HandleRef jarg1);

  /// <summary>
  /// GetPlayerCardJobGoup takes an int selector and returns an int; PlayerCard_GetJobGroup reads
  /// the job group from a card handle instead.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetPlayerCardJobGoup")]
  public static extern int Avatar_GetPlayerCardJobGoup(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Update and ProcessByRecord each take a float and return bool. Each call is one native step, so
  /// the caller drives them repeatedly and checks the result every time.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_Update")]
  public static extern bool Avatar_Update(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_ProcessByRecord")]
  public static extern bool Avatar_ProcessByRecord(HandleRef jarg1, float jarg2);

  /// <summary>
  /// GetAvatarCode, GetTeamSide and GetUserGameID return ints read through separate exports.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetAvatarCode")]
  public static extern int Avatar_GetAvatarCode(HandleRef jarg1);

  /// <summary>
  /// GetEnemyAvatar returns a bare IntPtr and SetEnemyAvatar takes a HandleRef. The link is set by
  /// one call on one avatar and nothing here sets the reverse link, so a two-way pairing takes two
  /// calls.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetEnemyAvatar")]
  public static extern IntPtr Avatar_GetEnemyAvatar(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetTeamSide")]
  public static extern int Avatar_GetTeamSide(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetUserGameID")]
  public static extern int Avatar_GetUserGameID(HandleRef jarg1);

  /// <summary>
  /// GetDeckName and GetNickName return new managed strings on every call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetDeckName")]
  public static extern string Avatar_GetDeckName(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetNickName")]
  public static extern string Avatar_GetNickName(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_GetRating")]
  public static extern int Avatar_GetRating(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_IsBot")]
  public static extern bool Avatar_IsBot(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_Avatar_SetEnemyAvatar")]
  public static extern void Avatar_SetEnemyAvatar(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// new_PlayerCard takes two handles. Both wrappers are protected only during construction, so the
  /// objects behind them must outlive the card if native code keeps their pointers.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_PlayerCard")]
  public static extern IntPtr new_PlayerCard(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_PlayerCard")]
  public static extern void delete_PlayerCard(HandleRef jarg1);

  /// <summary>
  /// Build takes a second handle, BuildStatwithAvatar takes an int, and RefreshCardPP takes
  /// nothing. All three return void, so none of them reports failure.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_Build")]
  public static extern void PlayerCard_Build(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_BuildStatwithAvatar")]
  public static extern void PlayerCard_BuildStatwithAvatar(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_RefreshCardPP")]
  public static extern void PlayerCard_RefreshCardPP(HandleRef jarg1);

  /// <summary>
  /// Health values are ints read and written through GetHealth, GetMaxHealth, SetHealth and
  /// AddHealth. AddHealth takes a signed int, so a negative amount is passed through unchanged, and
  /// any clamping happens natively if at all.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetHealth")]
  public static extern int PlayerCard_GetHealth(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetMaxHealth")]
  public static extern int PlayerCard_GetMaxHealth(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetHealth")]
  public static extern void PlayerCard_SetHealth(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_AddHealth")]
  public static extern void PlayerCard_AddHealth(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The six attribute getters return ints through separate exports, one native call per stat.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetStrenth")]
  public static extern int PlayerCard_GetStrenth(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetDexterity")]
  public static extern int PlayerCard_GetDexterity(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAgility")]
  public static extern int PlayerCard_GetAgility(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetIntelligence")]
  public static extern int PlayerCard_GetIntelligence(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetConstitution")]
  public static extern int PlayerCard_GetConstitution(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetWisdom")]
  public static extern int PlayerCard_GetWisdom(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetJobGroup")]
  public static extern int PlayerCard_GetJobGroup(HandleRef jarg1);

  /// <summary>
  /// GetAtkPower and GetMagicAtkPower return ints, while the rate and rating getters that follow
  /// return floats.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAtkPower")]
  public static extern int PlayerCard_GetAtkPower(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetMagicAtkPower")]
  public static extern int PlayerCard_GetMagicAtkPower(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetASRate")]
  public static extern float PlayerCard_GetASRate(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetCDRate")]
  public static extern float PlayerCard_GetCDRate(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetHitRecoveryRate")]
  public static extern float PlayerCard_GetHitRecoveryRate(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetDodgeRating")]
  public static extern float PlayerCard_GetDodgeRating(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAccuracyRating")]
  public static extern float PlayerCard_GetAccuracyRating(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetCoolOnSkillCount")]
  public static extern int PlayerCard_GetCoolOnSkillCount(HandleRef jarg1);

  /// <summary>
  /// GetDefence returns a float, and GetMagicResist takes an int selector.
  /// GetDefenceIgnoreRateByBuff takes two ints and also returns a float.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetDefence")]
  public static extern float PlayerCard_GetDefence(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetMagicResist")]
  public static extern float PlayerCard_GetMagicResist(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetDefenceIgnoreRateByBuff")]
  public static extern float PlayerCard_GetDefenceIgnoreRateByBuff(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// GetAggro takes only the handle, while GetAggroByBuff takes a float and returns a float.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAggro")]
  public static extern float PlayerCard_GetAggro(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAggroByBuff")]
  public static extern float PlayerCard_GetAggroByBuff(HandleRef jarg1, float jarg2);

  /// <summary>
  /// The state checks IsBusy, IsStunned, IsStatusStunned and IsAbleTarget return bools. IsGotBuff
  /// and IsGotDebuff take an int selector.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsBusy")]
  public static extern bool PlayerCard_IsBusy(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsStunned")]
  public static extern bool PlayerCard_IsStunned(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsStatusStunned")]
  public static extern bool PlayerCard_IsStatusStunned(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsAbleTarget")]
  public static extern bool PlayerCard_IsAbleTarget(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsGotBuff")]
  public static extern bool PlayerCard_IsGotBuff(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsGotDebuff")]
  public static extern bool PlayerCard_IsGotDebuff(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsInvincible")]
  public static extern bool PlayerCard_IsInvincible(HandleRef jarg1);

  /// <summary>
  /// SetStatusCastingEnd takes no value, while SetCardStatus and SetAggroRanking each take an int.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetStatusCastingEnd")]
  public static extern void PlayerCard_SetStatusCastingEnd(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetCardStatus")]
  public static extern void PlayerCard_SetCardStatus(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetAggroRanking")]
  public static extern void PlayerCard_SetAggroRanking(HandleRef jarg1, int jarg2);

  /// <summary>
  /// IsDead and IsDying are separate bool checks. SetDead takes nothing, and SetDeadByRecord takes
  /// a float.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsDead")]
  public static extern bool PlayerCard_IsDead(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsDying")]
  public static extern bool PlayerCard_IsDying(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetDead")]
  public static extern void PlayerCard_SetDead(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetDeadByRecord")]
  public static extern void PlayerCard_SetDeadByRecord(HandleRef jarg1, float jarg2);

  /// <summary>
  /// PlayHeal takes int, handle, int, and PlayHit takes int, handle, int, int. Each passes a second
  /// object by HandleRef, which is protected only while the call runs. PlayGlobalHit takes three
  /// ints and no second handle.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_PlayHeal")]
  public static extern void PlayerCard_PlayHeal(HandleRef jarg1, int jarg2, HandleRef jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_PlayHit")]
  public static extern void PlayerCard_PlayHit(HandleRef jarg1, int jarg2, HandleRef jarg3, int jarg4, int jarg5);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_PlayGlobalHit")]
  public static extern void PlayerCard_PlayGlobalHit(HandleRef jarg1, int jarg2, int jarg3, int jarg4);

  /// <summary>
  /// ReleaseStunByDamage takes two ints. PlayStun takes a float, and PlayStunByRecord takes
  /// nothing.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_ReleaseStunByDamage")]
  public static extern void PlayerCard_ReleaseStunByDamage(HandleRef jarg1, int jarg2, int jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_PlayStun")]
  public static extern void PlayerCard_PlayStun(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_PlayStunByRecord")]
  public static extern void PlayerCard_PlayStunByRecord(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_RemoveAllCoolDown")]
  public static extern void PlayerCard_RemoveAllCoolDown(HandleRef jarg1);

  /// <summary>
  /// GetUniqueID returns a 64-bit long, the same width as Avatar_GetPlayerCardByGID takes.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetUniqueID")]
  public static extern long PlayerCard_GetUniqueID(HandleRef jarg1);

  /// <summary>
  /// GetAvatar, GetBrief, GetItemBrief and GetData each return a bare IntPtr, and zero means none.
  /// A wrapper built on one of them gets no ownership from this call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAvatar")]
  public static extern IntPtr PlayerCard_GetAvatar(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetBrief")]
  public static extern IntPtr PlayerCard_GetBrief(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetItemBrief")]
  public static extern IntPtr PlayerCard_GetItemBrief(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetData")]
  public static extern IntPtr PlayerCard_GetData(HandleRef jarg1);

  /// <summary>
  /// GetCurrentPhase returns an int. GetPreHPRate and GetActiveAS return floats, and
  /// GetCastingSkill returns a bare pointer.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetCurrentPhase")]
  public static extern int PlayerCard_GetCurrentPhase(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetPreHPRate")]
  public static extern float PlayerCard_GetPreHPRate(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetActiveAS")]
  public static extern float PlayerCard_GetActiveAS(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetCastingSkill")]
  public static extern IntPtr PlayerCard_GetCastingSkill(HandleRef jarg1);

  /// <summary>
  /// GetPowerPoint takes an int selector and returns a float.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetPowerPoint")]
  public static extern float PlayerCard_GetPowerPoint(HandleRef jarg1, int jarg2);

  /// <summary>
  /// SetAvatar and SetCastingSkill take handles, which are protected only for the call.
  /// SetCastingStunImmune takes a bool and SetActiveAS takes a float.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetAvatar")]
  public static extern void PlayerCard_SetAvatar(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetCastingStunImmune")]
  public static extern void PlayerCard_SetCastingStunImmune(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetCastingSkill")]
  public static extern void PlayerCard_SetCastingSkill(HandleRef jarg1, HandleRef jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetActiveAS")]
  public static extern void PlayerCard_SetActiveAS(HandleRef jarg1, float jarg2);

  /// <summary>
  /// AddInvincibleTime takes a float that is passed through unchanged. IsInvincible above reads the
  /// resulting state through its own export.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_AddInvincibleTime")]
  public static extern void PlayerCard_AddInvincibleTime(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsSimulation")]
  public static extern bool PlayerCard_IsSimulation(HandleRef jarg1);

  /// <summary>
  /// GetRaceAbilSkillCode and GetJokerCardTypeCode return new managed strings on each call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetRaceAbilSkillCode")]
  public static extern string PlayerCard_GetRaceAbilSkillCode(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetJokerCardTypeCode")]
  public static extern string PlayerCard_GetJokerCardTypeCode(HandleRef jarg1);

  /// <summary>
  /// CalcMaxHealth takes nothing, SetLevel takes an int, and FindLeveltoExp takes an int and
  /// returns an int.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_CalcMaxHealth")]
  public static extern void PlayerCard_CalcMaxHealth(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetLevel")]
  public static extern void PlayerCard_SetLevel(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_FindLeveltoExp")]
  public static extern int PlayerCard_FindLeveltoExp(HandleRef jarg1, int jarg2);

  /// <summary>
  /// SetSkillLevel takes two ints, and SetRandomSkillIndex takes one.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetSkillLevel")]
  public static extern void PlayerCard_SetSkillLevel(HandleRef jarg1, int jarg2, int jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetRandomSkillIndex")]
  public static extern void PlayerCard_SetRandomSkillIndex(HandleRef jarg1, int jarg2);

  /// <summary>
  /// AddExp takes a signed int that is passed through unchanged. SetExp further down writes a value
  /// through a separate export.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_AddExp")]
  public static extern void PlayerCard_AddExp(HandleRef jarg1, int jarg2);

  /// <summary>
  /// SetSkillCastingByRecord takes a second handle and an int and, unlike the other Set entries,
  /// returns an IntPtr. Zero means no object came back.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetSkillCastingByRecord")]
  public static extern IntPtr PlayerCard_SetSkillCastingByRecord(HandleRef jarg1, HandleRef jarg2, int jarg3);

  /// <summary>
  /// SetWeaponItem takes three ints after the handle, and UseWeaponItem takes one. GetWeaponItem
  /// further down takes an int and returns a bare IntPtr rather than an int.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetWeaponItem")]
  public static extern void PlayerCard_SetWeaponItem(HandleRef jarg1, int jarg2, int jarg3, int jarg4);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_UseWeaponItem")]
  public static extern void PlayerCard_UseWeaponItem(HandleRef jarg1, int jarg2);

  /// <summary>
  /// SetItemSlotNumber, SetItemSlotExpansionCount and SetPotionItem each take one int. Each has a
  /// matching getter further down.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetItemSlotNumber")]
  public static extern void PlayerCard_SetItemSlotNumber(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetItemSlotExpansionCount")]
  public static extern void PlayerCard_SetItemSlotExpansionCount(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetPotionItem")]
  public static extern void PlayerCard_SetPotionItem(HandleRef jarg1, int jarg2);

  /// <summary>
  /// GetCode returns a new managed string. GetRace and GetRarity return ints.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetCode")]
  public static extern string PlayerCard_GetCode(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetRace")]
  public static extern int PlayerCard_GetRace(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetRarity")]
  public static extern int PlayerCard_GetRarity(HandleRef jarg1);

  /// <summary>
  /// GetBaseStr through GetBaseCon return ints in the Str, Dex, Agi, Int, Wis, Con order.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetBaseStr")]
  public static extern int PlayerCard_GetBaseStr(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetBaseDex")]
  public static extern int PlayerCard_GetBaseDex(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetBaseAgi")]
  public static extern int PlayerCard_GetBaseAgi(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetBaseInt")]
  public static extern int PlayerCard_GetBaseInt(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetBaseWis")]
  public static extern int PlayerCard_GetBaseWis(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetBaseCon")]
  public static extern int PlayerCard_GetBaseCon(HandleRef jarg1);

  /// <summary>
  /// GetRandomSkillAttr and GetRandomSkillIndex return ints. SetRandomSkillIndex above writes the
  /// index.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetRandomSkillAttr")]
  public static extern int PlayerCard_GetRandomSkillAttr(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetRandomSkillIndex")]
  public static extern int PlayerCard_GetRandomSkillIndex(HandleRef jarg1);

  /// <summary>
  /// GetSkillLevel and GetSkillCode both take an int selector, and GetSkillCode returns a new
  /// managed string per call. GetRequestMana below uses the same single-int selector shape.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetSkillLevel")]
  public static extern int PlayerCard_GetSkillLevel(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetSkillCode")]
  public static extern string PlayerCard_GetSkillCode(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetTeamSide")]
  public static extern int PlayerCard_GetTeamSide(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetHealthRate")]
  public static extern float PlayerCard_GetHealthRate(HandleRef jarg1);

  /// <summary>
  /// GetSkillData and GetRandomSkillData take an int and return bare IntPtrs. Check each for zero
  /// before wrapping it.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetSkillData")]
  public static extern IntPtr PlayerCard_GetSkillData(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetRandomSkillData")]
  public static extern IntPtr PlayerCard_GetRandomSkillData(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetRequestMana")]
  public static extern int PlayerCard_GetRequestMana(HandleRef jarg1, int jarg2);

  /// <summary>
  /// GetRewardCode returns a new managed string on each call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetRewardCode")]
  public static extern string PlayerCard_GetRewardCode(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetWeaponItem")]
  public static extern IntPtr PlayerCard_GetWeaponItem(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetItemSlotNumber")]
  public static extern int PlayerCard_GetItemSlotNumber(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetItemSlotExpansionCount")]
  public static extern int PlayerCard_GetItemSlotExpansionCount(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetPotionItem")]
  public static extern int PlayerCard_GetPotionItem(HandleRef jarg1);

  /// <summary>
  /// The six SetAdd entries use the order Str, Dex, Agi, Int, Wis, Con, matching the GetAdd and
  /// GetAvatar groups below. Per-stat values come from GetBase, GetAdd, GetAvatar and the
  /// GetStrenth-style getters, and nothing at this layer shows how they relate.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetAddStr")]
  public static extern void PlayerCard_SetAddStr(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetAddDex")]
  public static extern void PlayerCard_SetAddDex(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetAddAgi")]
  public static extern void PlayerCard_SetAddAgi(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetAddInt")]
  public static extern void PlayerCard_SetAddInt(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetAddWis")]
  public static extern void PlayerCard_SetAddWis(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetAddCon")]
  public static extern void PlayerCard_SetAddCon(HandleRef jarg1, int jarg2);

  /// <summary>
  /// SetExp and SetSkillPoint take one int each. SetUsedinDeck takes two.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetExp")]
  public static extern void PlayerCard_SetExp(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetSkillPoint")]
  public static extern void PlayerCard_SetSkillPoint(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetUsedinDeck")]
  public static extern void PlayerCard_SetUsedinDeck(HandleRef jarg1, int jarg2, int jarg3);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAddStr")]
  public static extern int PlayerCard_GetAddStr(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAddDex")]
  public static extern int PlayerCard_GetAddDex(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAddAgi")]
  public static extern int PlayerCard_GetAddAgi(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAddInt")]
  public static extern int PlayerCard_GetAddInt(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAddWis")]
  public static extern int PlayerCard_GetAddWis(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAddCon")]
  public static extern int PlayerCard_GetAddCon(HandleRef jarg1);

  /// <summary>
  /// GetAvatarStr through GetAvatarCon return ints in the same six-stat order as the GetAdd group.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAvatarStr")]
  public static extern int PlayerCard_GetAvatarStr(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAvatarDex")]
  public static extern int PlayerCard_GetAvatarDex(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAvatarAgi")]
  public static extern int PlayerCard_GetAvatarAgi(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAvatarInt")]
  public static extern int PlayerCard_GetAvatarInt(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAvatarWis")]
  public static extern int PlayerCard_GetAvatarWis(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAvatarCon")]
  public static extern int PlayerCard_GetAvatarCon(HandleRef jarg1);

  /// <summary>
  /// GetLevel, GetExp, GetNextLevelExp and GetSkillPoint each return an int from its own native
  /// call.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetLevel")]
  public static extern int PlayerCard_GetLevel(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetExp")]
  public static extern int PlayerCard_GetExp(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetNextLevelExp")]
  public static extern int PlayerCard_GetNextLevelExp(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetSkillPoint")]
  public static extern int PlayerCard_GetSkillPoint(HandleRef jarg1);

  /// <summary>
  /// GetAggroRanking, GetCastingPhase and GetDeckID return ints and take only the handle.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetAggroRanking")]
  public static extern int PlayerCard_GetAggroRanking(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetCastingPhase")]
  public static extern int PlayerCard_GetCastingPhase(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetDeckID")]
  public static extern int PlayerCard_GetDeckID(HandleRef jarg1);

  /// <summary>
  /// IsUsedinDeck takes an int and returns bool, matching the two-int SetUsedinDeck above.
  /// GetSlotIndexInDeck takes only the handle.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsUsedinDeck")]
  public static extern bool PlayerCard_IsUsedinDeck(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetSlotIndexInDeck")]
  public static extern int PlayerCard_GetSlotIndexInDeck(HandleRef jarg1);

  /// <summary>
  /// GetCategory returns an int and IsBossMonster returns a bool.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetCategory")]
  public static extern int PlayerCard_GetCategory(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsBossMonster")]
  public static extern bool PlayerCard_IsBossMonster(HandleRef jarg1);

  /// <summary>
  /// SetExpBoost and IsExpBoost are a bool setter and getter pair, each with the default four-byte
  /// bool marshaling.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetExpBoost")]
  public static extern void PlayerCard_SetExpBoost(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_IsExpBoost")]
  public static extern bool PlayerCard_IsExpBoost(HandleRef jarg1);

  /// <summary>
  /// SetLevel11Date and GetLevel11Date carry a long, which is 64 bits on the managed side. The
  /// native member must be 64 bits wide too, or the upper half is lost.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_SetLevel11Date")]
  public static extern void PlayerCard_SetLevel11Date(HandleRef jarg1, long jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_PlayerCard_GetLevel11Date")]
  public static extern long PlayerCard_GetLevel11Date(HandleRef jarg1);

  /// <summary>
  /// RecordData holds Time as a float, Header as an int and Data as a string, each with its own
  /// accessor pair.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordData_Time_set")]
  public static extern void RecordData_Time_set(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordData_Time_get")]
  public static extern float RecordData_Time_get(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordData_Header_set")]
  public static extern void RecordData_Header_set(HandleRef jarg1, int jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordData_Header_get")]
  public static extern int RecordData_Header_get(HandleRef jarg1);

  /// <summary>
  /// The Data setter copies the string into a temporary buffer for the call. The getter returns a
  /// new managed string each time.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordData_Data_set")]
  public static extern void RecordData_Data_set(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordData_Data_get")]
  public static extern string RecordData_Data_get(HandleRef jarg1);

  /// <summary>
  /// Creates a native RecordData to be freed once through delete_RecordData.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_RecordData")]
  public static extern IntPtr new_RecordData();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_RecordData")]
  public static extern void delete_RecordData(HandleRef jarg1);

  /// <summary>
  /// Creates a native RecordDataTable to be freed once through delete_RecordDataTable.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_new_RecordDataTable")]
  public static extern IntPtr new_RecordDataTable();

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_delete_RecordDataTable")]
  public static extern void delete_RecordDataTable(HandleRef jarg1);

  /// <summary>
  /// PrintCSharp takes only the handle and returns void.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_PrintCSharp")]
  public static extern void RecordDataTable_PrintCSharp(HandleRef jarg1);

  /// <summary>
  /// OpenRecordData takes a string, BeginReadRecordStreamData takes a bool, and
  /// ReadRecordStreamData takes a string. All three return bool, so each step's result can be
  /// checked before the next.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_OpenRecordData")]
  public static extern bool RecordDataTable_OpenRecordData(HandleRef jarg1, string jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_BeginReadRecordStreamData")]
  public static extern bool RecordDataTable_BeginReadRecordStreamData(HandleRef jarg1, bool jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_ReadRecordStreamData")]
  public static extern bool RecordDataTable_ReadRecordStreamData(HandleRef jarg1, string jarg2);

  /// <summary>
  /// SetLineUp takes a second handle, protected only during the call, and returns bool.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_SetLineUp")]
  public static extern bool RecordDataTable_SetLineUp(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Update takes a float and returns bool, while UpdateForce takes a float and returns nothing, so
  /// only Update can report a result to its caller.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_Update")]
  public static extern bool RecordDataTable_Update(HandleRef jarg1, float jarg2);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_UpdateForce")]
  public static extern void RecordDataTable_UpdateForce(HandleRef jarg1, float jarg2);

  /// <summary>
  /// GetMaxLine, GetWinTeamSide and GetProcessTime all take only the handle and return ints.
  /// GetProcessTime is an int, unlike the float times passed to Update and stored in RecordData's
  /// Time field.
  /// </summary>
  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_GetMaxLine")]
  public static extern int RecordDataTable_GetMaxLine(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_GetWinTeamSide")]
  public static extern int RecordDataTable_GetWinTeamSide(HandleRef jarg1);

  [DllImport("RPGMCombatSystem", EntryPoint="CSharp_RecordDataTable_GetProcessTime")]
  public static extern int RecordDataTable_GetProcessTime(HandleRef jarg1);

}
