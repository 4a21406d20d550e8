/*
 * Scales a target through timed keys of X and Y factors, applied to the local scale captured in
 * Awake, with z left unchanged. Start or PlayLatent applies the first key and primes the first
 * segment. Update moves ScaleRate toward the next key each frame and snaps it to each key as that
 * key is reached. At the end, Once stops and starts NextScriptTarget, while Loop restarts. With
 * bLatentPlay set, nothing plays until PlayLatent is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ScaleData
{
	public float TimeValue;
	public float X;
	public float Y;
}

[AddComponentMenu("RPGM/UI/Scale")]
public class Script_Scale : MonoBehaviour
{
	private bool bEndSequence;
	private int ProcessCount;
	private float ProcessTime;
	private float NextTime;
	private float NextX;
	private float NextY;
	public EANIMATION_REPLAY mReplay;
	public GameObject TargetObject;
	public bool bLatentPlay;
	private bool bLatentCalled;
	/// <summary>
	/// Captured only once, so the factors always multiply the original scale and repeated plays do
	/// not compound.
	/// </summary>
	private Vector3 OriginScale;
	private Vector3 ScaleRate;

	public Script_DelayAnimTarget NextScriptTarget;
	[SerializeField]	private ScaleData[]	DataList;

	private void SerializeValues()
	{
		List<ScaleData> _tmp = new List<ScaleData>();
        DataList = _tmp.ToArray();
	}
	// Use this for initialization
	private void Awake()
	{
		if (TargetObject == null)
		{
			TargetObject = gameObject;
		}
		OriginScale = TargetObject.transform.localScale;
	}
	private void Start()
	{
		if (DataList == null || (bLatentPlay == true && bLatentCalled == false))
		{
			bEndSequence = true;
			return;
		}

		if (TargetObject != null && DataList.Length > 0)
		{
			ScaleRate = new Vector3(DataList[0].X, DataList[0].Y, 1f);
			TargetObject.transform.localScale = Vector3.Scale(OriginScale, ScaleRate);
		}
		else if (TargetObject != null || DataList.Length == 0)
		{
			bEndSequence = true;
		}

		ProcessCount = 1;
		ProcessTime = 0f;

		if (DataList.Length > 1)
		{
			NextTime = DataList[1].TimeValue;
			NextX = DataList[1].X - DataList[0].X;
			NextY = DataList[1].Y - DataList[0].Y;
		}
	}
	
	// 외부 호출 사용
	public void PlayLatent()
	{
		bEndSequence = false;
		bLatentCalled = true;

		if (TargetObject != null && DataList.Length > 0)
		{
			ScaleRate = new Vector3(DataList[0].X, DataList[0].Y, 1f);
			TargetObject.transform.localScale = Vector3.Scale(OriginScale, ScaleRate);
		}
		else if (TargetObject != null || DataList.Length == 0)
		{
			bEndSequence = true;
		}

		ProcessCount = 1;
		ProcessTime = 0f;

		if (DataList.Length > 1)
		{
			NextTime = DataList[1].TimeValue;
			NextX = DataList[1].X - DataList[0].X;
			NextY = DataList[1].Y - DataList[0].Y;
		}
	}
	
	public void Stop()
	{
		bEndSequence = true;
	}

	// Update is called once per frame
	private void Update()
	{
		if (TargetObject == null || bEndSequence == true)
			return;
		
		if (DataList == null)
			return;

		if (ProcessCount >= DataList.Length)
		{
			if (mReplay == EANIMATION_REPLAY.Once)
			{
				bEndSequence = true;
				if (NextScriptTarget != null)
				{
					NextScriptTarget.PlayLatent();
				}
				return;
			}
			else if (mReplay == EANIMATION_REPLAY.Loop)
			{
				// 다시 시작
				PlayLatent();
				// After restarting, Update returns, so key 0 is shown for a full frame.
				return;
			}
		}

		// Example: keys (0s, 1, 1), (0.5s, 2, 2) and (1s, 1, 1) give a first segment of 0.5s with
		// NextX 1, so a 0.05s frame adds 0.1 to X. At 0.5s the rate snaps to (2, 2), and the next
		// segment runs with NextX -1 over 0.5s.
		float oldValue = Time.deltaTime / NextTime;
		ScaleRate.x += NextX * oldValue;
		ScaleRate.y += NextY * oldValue;
		ProcessTime += Time.deltaTime;
        
        if (ProcessTime >= NextTime)
		{
			ProcessCount += 1;
			ProcessTime = 0f;

			if (DataList.Length > ProcessCount)
			{
				NextTime = DataList[ProcessCount].TimeValue - DataList[ProcessCount - 1].TimeValue;
				NextX = DataList[ProcessCount].X - DataList[ProcessCount - 1].X;
				NextY = DataList[ProcessCount].Y - DataList[ProcessCount - 1].Y;
				// Snapping to the key just reached keeps per-frame error from building up across
				// segments.
				ScaleRate.x = DataList[ProcessCount - 1].X;
				ScaleRate.y = DataList[ProcessCount - 1].Y;
                TargetObject.transform.localScale = Vector3.Scale(OriginScale, ScaleRate);
			}
			else
			{
				// Past the final key, the exact last factors are applied.
				ScaleRate = new Vector3(DataList[DataList.Length - 1].X, DataList[DataList.Length - 1].Y, 1f);
				TargetObject.transform.localScale = Vector3.Scale(OriginScale, ScaleRate);
            }
		}
		else
		{
			TargetObject.transform.localScale = Vector3.Scale(OriginScale, ScaleRate);
		}
	}
}
