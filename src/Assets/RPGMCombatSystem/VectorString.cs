using System;
using System.Runtime.InteropServices;

// PlayerCard.SetSkillCastingByRecord takes one; nothing makes one.
public class VectorString {
  private HandleRef swigCPtr;

  internal static HandleRef getCPtr(VectorString obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
