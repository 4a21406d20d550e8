using UnityEngine;

// Integer values kept on a list item (dungeon slot, quest slot, quest book, item slot): index 0 is the item's index,
// the others what its screen stores there (difficulty, reward kind ...). An index never set reads 0.
[AddComponentMenu("RPGM/UI/Common Param")]
public class UICommonParam : MonoBehaviour
{
    public int[] IntParams;

    public int GetIntParam(int index)
    {
        if (IntParams == null || index < 0 || index >= IntParams.Length)
            return 0;
        return IntParams[index];
    }

    public void SetIntParam(int index, int value)
    {
        if (index < 0)
            return;
        if (IntParams == null || index >= IntParams.Length)
            System.Array.Resize(ref IntParams, index + 1);
        IntParams[index] = value;
    }
}
