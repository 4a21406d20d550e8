/*
 * Runs a timed list of actions on other objects each time this object is enabled. OnEnable resets
 * the clock and the per-target bPlayed flags. Update fires every target whose Delay has passed, by
 * activating it, deactivating it or sending it OnClick. Once all targets have fired and
 * DisableAtFinish is set, it deactivates its own object, and OnDisable then stops the clock until
 * the next enable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class DelayTargetList
{
	public UnityEngine.GameObject		Target;				// 타겟
	public float						Delay;				// 딜레이
	public ObjectActiveType				ActiveType;			// 타입
	/// <summary>
	/// Set once this target's action has fired in the current run.
	/// </summary>
	public bool							bPlayed;
	
	public enum ObjectActiveType
	{
		OnlyActive	= 0,
		WithSendClickMessage,
		Disable,
		OnlyClick,
	}
}

[AddComponentMenu("RPGM/UI/Object Active Set")]
public class Script_ObjectActiveSet : MonoBehaviour
{
	[SerializeField] private DelayTargetList[] Targets;
	private bool bPlayed;
	private float fProcessTime;
	public bool DisableAtFinish = true;

	private void SerializeValues()
	{
		List<DelayTargetList> _tmp = new List<DelayTargetList>();
        Targets = _tmp.ToArray();
	}
	
	// Use this for initialization
	private void Start()
	{
	}

	private void OnEnable()
	{
		bPlayed = true;
		fProcessTime = 0f;
		if (Targets.Length > 0)
		{
			for (int i = 0; i < Targets.Length; i++)
			{
				if (Targets[i].Target != null)
				{
					Targets[i].bPlayed = false;
				}
			}
		}
	}

	private void OnDisable()
	{
		bPlayed = false;
		fProcessTime = 0f;
	}

	// Update is called once per frame
	private void Update()
	{
		if (bPlayed == false)
			return;

		// check sequence
		bool _bFinished = true;	// 종료 판정.
		fProcessTime += Time.deltaTime;

		if (Targets.Length > 0)
		{
			for (int i = 0; i < Targets.Length; i++)
			{
				if (Targets[i].bPlayed == true)
					continue;

				// Example: delays 0.5 and 1.0 fire on the first frames past 0.5s and 1.0s. The
				// object then deactivates in the same frame as the second target fires.
				if (Targets[i].Delay <= fProcessTime)
				{
                    // An entry with no Target is still marked played, so it never holds the run
                    // open.
                    if (Targets[i].Target != null)
                    {
                        if (Targets[i].ActiveType == DelayTargetList.ObjectActiveType.OnlyActive)
                        {
                            NGUITools.SetActiveSelf(Targets[i].Target, true);
                        }
                        else if (Targets[i].ActiveType == DelayTargetList.ObjectActiveType.WithSendClickMessage)
                        {
                            NGUITools.SetActiveSelf(Targets[i].Target, true);
                            // A target activated under an inactive parent stays inactive in the
                            // hierarchy, so OnClick is sent only when the target is active in the
                            // hierarchy.
                            if (Targets[i].Target.activeInHierarchy == true)
                            {
                                Targets[i].Target.SendMessage("OnClick");
                            }
                        }
                        else if (Targets[i].ActiveType == DelayTargetList.ObjectActiveType.Disable)
                        {
                            NGUITools.SetActiveSelf(Targets[i].Target, false);
                        }
                        else if (Targets[i].ActiveType == DelayTargetList.ObjectActiveType.OnlyClick)
                        {
                            if (Targets[i].Target.activeInHierarchy == true)
                            {
                                Targets[i].Target.SendMessage("OnClick");
                            }
                        }
                    }
                    Targets[i].bPlayed = true;
				}
				else
					_bFinished = false;
			}
		}

		// With an empty Targets array this is true on the first Update.
		if (_bFinished == true && DisableAtFinish == true)
		{
			NGUITools.SetActiveSelf(gameObject, false);
		}
	}

	public GameObject GetTargetAt(int idx)
	{
		if (idx < Targets.Length)
		{
			return Targets[idx].Target;
		}
		return null;
	}
}
