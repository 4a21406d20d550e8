/*
 * Waits mDelayTime seconds after PlayLatent, then calls PlayLatent on every Script_Color,
 * Script_Scale and Script_Translate on TargetObject and its active descendants. Script_Color and
 * Script_Scale call back into it through NextScriptTarget when a Once sequence ends, which lets
 * animations chain.
 */
using UnityEngine;

[AddComponentMenu("RPGM/UI/Delay Animation Target")]
public class Script_DelayAnimTarget : MonoBehaviour
{
	private float ProcessTick;
	private bool bProcessSequence;
	
	public float mDelayTime;
	public GameObject TargetObject;
	
	private void Start()
	{
		
	}
	public void PlayLatent()
	{
		if (TargetObject == null)
			return;

		bProcessSequence = true;
		ProcessTick = 0f;
	}
	public void Stop()
	{
		bProcessSequence = false;
		ProcessTick = 0f;
	}
	// Update is called once per frame
	private void Update()
	{
		if (bProcessSequence == false)
			return;

		ProcessTick += Time.deltaTime;
		if (ProcessTick >= mDelayTime)
			StartSequence();
	}
	private void StartSequence()
	{
		// Color류
		Script_Color[] _ColorList = TargetObject.GetComponentsInChildren<Script_Color>();
		for (int i = 0; i < _ColorList.Length; i++)
			_ColorList[i].PlayLatent();

		// Scale류
		Script_Scale[] _ScaleList = TargetObject.GetComponentsInChildren<Script_Scale>();
		for (int i = 0; i < _ScaleList.Length; i++)
			_ScaleList[i].PlayLatent();

		// Translate류
		Script_Translate[] _TranslateList = TargetObject.GetComponentsInChildren<Script_Translate>();
		for (int i = 0; i < _TranslateList.Length; i++)
			_TranslateList[i].PlayLatent();
		
		// Clearing the flag makes each PlayLatent fire the children only once.
		bProcessSequence = false;
	}
}
