using UnityEngine;

// A value kept on a button or checkbox for the handler it calls: IntType (an option index, a card rarity; -1 = none)
// and StringType (a language key).
[AddComponentMenu("RPGM/UI/Variable Storage")]
public class VariableStorage : MonoBehaviour
{
	public int IntType = -1;
	public string StringType;
}
