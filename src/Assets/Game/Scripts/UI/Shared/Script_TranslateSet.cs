using UnityEngine;

// A set of Script_Translate moves (under this object) played together for one animation type and phase,
// e.g. the shake of a battle card slot when it is hit in a phase. The same shake serves every skill attribute.
[AddComponentMenu("RPGM/UI/Translate Set")]
public class Script_TranslateSet : MonoBehaviour
{
	public EANIMATION_TYPE mAnimationType = EANIMATION_TYPE.Damage;
	public EANIMATION_PHASE mPhase = EANIMATION_PHASE.eanim_00_NormalPhase;

	public void PlayLatent(EANIMATION_TYPE inType, EANIMATION_PHASE inPhase, ESKILL_ATTRIBUTE inAttr)
	{
		if (inType != mAnimationType || inPhase != mPhase)
			return;

		Script_Translate[] translateList = GetComponentsInChildren<Script_Translate>();
		for (int i = 0; i < translateList.Length; ++i)
			translateList[i].PlayLatent();
	}
}
