/*
 * Moves TargetObject's local position through the DataList keyframes, one segment per pair of
 * consecutive entries. Start or PlayLatent snaps the object to keyframe 0, adding the starting
 * position when bRelativeCoordinate is set, and primes the first segment. Update then steps toward
 * the next keyframe each frame. When the last keyframe is passed, it either stops and calls
 * PlayLatent on NextScriptTarget, or restarts for Loop.
 */
using UnityEngine;

[AddComponentMenu("RPGM/UI/Translate")]
public class Script_Translate : MonoBehaviour {

	private bool			bEndSequence;
	private int				ProcessCount;
	private float			ProcessTime;
	private float			NextTime;
	private Vector2			NextPoint;
	private Vector3			OriginPoint;

	public EANIMATION_REPLAY mReplay = EANIMATION_REPLAY.None;
	public GameObject TargetObject;
	public bool bLatentPlay;
	private bool bLatentCalled;
	public bool bRelativeCoordinate = false;

	public Script_DelayAnimTarget NextScriptTarget;

	[SerializeField]
	private TranslateData[] DataList;

	void SerializeValues()
	{
		System.Collections.Generic.List<TranslateData> tList = new System.Collections.Generic.List<TranslateData> ();
		DataList = tList.ToArray ();
	}

	void Awake()
	{
		if (TargetObject == null)
			TargetObject = this.gameObject;

		OriginPoint = TargetObject.transform.localPosition;
	}

	// Use this for initialization
	void Start () {

		// With bLatentPlay set, nothing plays until PlayLatent is called. A null DataList also
		// leaves the component idle.
		if (DataList == null || (bLatentPlay == true && bLatentCalled == false)) {
			bEndSequence = true;
			return;
		}

		if (TargetObject == null) {
			bEndSequence = true;
		}

		// ProcessCount is the index of the keyframe being moved toward.
		ProcessCount = 1;
		ProcessTime = 0;
		if (DataList.Length > 0)
			TargetObject.transform.localPosition = DataList [0].NextValue;

		if (bRelativeCoordinate == true)
			TargetObject.transform.localPosition += OriginPoint;

		if (DataList.Length > 1) {
			// The first segment uses DataList[1].TimeValue as its duration, so keyframe 0 counts
			// as time 0.
			NextTime = DataList [1].TimeValue;
			NextPoint = DataList [1].NextValue - DataList [0].NextValue;
		}
	}

	public void Stop()
	{
		bEndSequence = true;
	}

	/// <summary>
	/// Clears the end flag and restarts from keyframe 0. Loop replay and a preceding component's
	/// NextScriptTarget chain both call this.
	/// </summary>
	public void PlayLatent()
	{
		if (TargetObject == null) {
			bEndSequence = true;
		}

		bEndSequence = false;
		bLatentCalled = true;
		
		ProcessCount = 1;
		ProcessTime = 0;
		if (DataList.Length > 0)
			TargetObject.transform.localPosition = DataList [0].NextValue;
		
		if (bRelativeCoordinate == true)
			TargetObject.transform.localPosition += OriginPoint;
		
		if (DataList.Length > 1) {
			NextTime = DataList [1].TimeValue;
			NextPoint = DataList [1].NextValue - DataList [0].NextValue;
		}
	}

	// Update is called once per frame
	void Update () {
		if (TargetObject == null || bEndSequence == true || DataList == null)
			return;

		if (ProcessCount >= DataList.Length) {
			if (mReplay == EANIMATION_REPLAY.None) {
				bEndSequence = true;
				if (bRelativeCoordinate == true) {
					if (DataList.Length > 0) {
						TargetObject.transform.localPosition = OriginPoint + 
							new Vector3(DataList[DataList.Length - 1].NextValue.x, DataList[DataList.Length - 1].NextValue.y, 0);
					} else {
						TargetObject.transform.localPosition = OriginPoint;
					}
				}

				if (NextScriptTarget != null)
					NextScriptTarget.PlayLatent();

				return;
			} else if (mReplay == EANIMATION_REPLAY.Loop) {
				PlayLatent();
			}
		}

		Vector3 tPos = TargetObject.transform.localPosition;
		// Each frame adds the fraction deltaTime/NextTime of the segment offset. For example, an
		// offset of (10,0) over 0.5s at a deltaTime of 0.1 moves 2 units per frame.
		float fRatio = Time.deltaTime / NextTime;

		tPos.x = tPos.x + (NextPoint.x * fRatio);
		tPos.y = tPos.y + (NextPoint.y * fRatio);

		ProcessTime += Time.deltaTime;

		if (ProcessTime >= NextTime) {
			ProcessCount ++;
			ProcessTime = 0;

			if (DataList.Length > ProcessCount) {
				// Later segments take the difference between consecutive keyframe times and
				// positions.
				NextTime = DataList [ProcessCount].TimeValue - DataList [ProcessCount - 1].TimeValue;
				NextPoint = DataList [ProcessCount].NextValue - DataList [ProcessCount - 1].NextValue;
			}
		}

		TargetObject.transform.localPosition = tPos;
	}
}
