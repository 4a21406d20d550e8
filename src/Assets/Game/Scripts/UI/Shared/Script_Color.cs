/*
 * Fades the colors of every UISprite under a target object through a list of timed color keys.
 * Start or PlayLatent puts the sprites at the first key and primes the first segment. Update then
 * adds a per-frame share of that segment's color difference. At the end a Once sequence stops,
 * hides latent sprites and starts NextScriptTarget and onEndAnimation, while a Loop sequence
 * restarts through PlayLatent. With bLatentPlay set, the sprites stay hidden until PlayLatent is
 * called, as Script_DelayAnimTarget.StartSequence does.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("RPGM/UI/Color")]
public class Script_Color : MonoBehaviour
{
	private bool bEndSequence;
	/// <summary>
	/// Index of the key the current segment runs toward. It is 1 after a reset, and the sequence
	/// ends once it reaches DataList.Length.
	/// </summary>
	private int ProcessCount;
	private float ProcessTime;
	/// <summary>
	/// NextTime is the current segment's duration, and NextColor is the whole color change that
	/// Update spreads over it.
	/// </summary>
	private float NextTime;
	private Color NextColor;
	public EANIMATION_REPLAY mReplay;
	public GameObject TargetObject;
	public bool bLatentPlay;
	private bool bLatentCalled;
	private UISprite[] Sprites;

	public Script_DelayAnimTarget NextScriptTarget;
	
	public delegate void OnEndAnimation();
	public OnEndAnimation onEndAnimation;
	

	[SerializeField] private AlphaData[] DataList;

	private void SerializeValues()
	{
		List<AlphaData> _tmp = new List<AlphaData>();
        DataList = _tmp.ToArray();
	}
	private void Awake()
	{
		if (TargetObject == null)
		{
			TargetObject = gameObject;
		}
		// Sprites are gathered once and only from active objects, so sprites added or activated
		// later are not animated.
		Sprites = TargetObject.GetComponentsInChildren<UISprite>();

		// 연속실행 옵션 끈다.
		if (bLatentPlay)
		{
			for (int i = 0; i < Sprites.Length; i++)
				Sprites[i].enabled = false;
		}
	}
	private void Start()
	{
		// A latent component stays hidden and ended until PlayLatent sets bLatentCalled.
		if (DataList == null || (bLatentPlay == true && bLatentCalled == false))
		{
			bEndSequence = true;

			if (bLatentPlay == true)
			{
				if (Sprites != null)
				{
					for (int i = 0; i < Sprites.Length; i++)
						Sprites[i].enabled = false;
				}
			}

			return;
		}

		if (Sprites != null && Sprites.Length > 0)
		{
			if (DataList.Length > 0)
			{
				for (int i = 0; i < Sprites.Length; i++)
					Sprites[i].color = DataList[0].NextValue;
			}
			else
				bEndSequence = true;
		}
		else
			bEndSequence = true;

		ProcessCount = 1;
		ProcessTime = 0f;

		if (DataList.Length > 1)
		{
			// The first segment lasts DataList[1].TimeValue seconds, counted from zero.
			NextTime = DataList[1].TimeValue;
			NextColor.r = DataList[1].NextValue.r - DataList[0].NextValue.r;
			NextColor.g = DataList[1].NextValue.g - DataList[0].NextValue.g;
			NextColor.b = DataList[1].NextValue.b - DataList[0].NextValue.b;
			NextColor.a = DataList[1].NextValue.a - DataList[0].NextValue.a;
		}
	}

	// 외부 호출 사용
	public void PlayLatent()
	{
		bEndSequence = true;
		bLatentCalled = true;

		if (Sprites != null)
		{
			for (int i = 0; i < Sprites.Length; i++)
				Sprites[i].enabled = true;

			if (Sprites.Length > 0 && DataList.Length > 0)
			{
				for (int i = 0; i < Sprites.Length; i++)
					Sprites[i].color = DataList[0].NextValue;
				
				bEndSequence = false;
			}
		}

		ProcessCount = 1;
		ProcessTime = 0f;

		if (DataList.Length > 1)
		{
			NextTime = DataList[1].TimeValue;
			NextColor.r = DataList[1].NextValue.r - DataList[0].NextValue.r;
			NextColor.g = DataList[1].NextValue.g - DataList[0].NextValue.g;
			NextColor.b = DataList[1].NextValue.b - DataList[0].NextValue.b;
			NextColor.a = DataList[1].NextValue.a - DataList[0].NextValue.a;
		}
	}
	/// <summary>
	/// Hides the sprites and halts Update; the colors stay where they are until the next
	/// PlayLatent.
	/// </summary>
	public void Stop()
	{
		if (Sprites != null)
		{
			for (int i = 0; i < Sprites.Length; i++)
				Sprites[i].enabled = false;
		}

		bEndSequence = true;
	}

	// Update is called once per frame
	private void Update()
	{
		if (Sprites == null || Sprites.Length == 0 || bEndSequence == true)
			return;

		if (DataList == null)
			return;

		if (ProcessCount >= DataList.Length)
		{
			// Once fires its follow-ups in this order: hide latent sprites, start
			// NextScriptTarget, then onEndAnimation. Loop restarts at key 0 and still animates in
			// this same frame.
			if (mReplay == EANIMATION_REPLAY.Once)
			{
				bEndSequence = true;

				if (bLatentPlay == true)
				{
					for (int i = 0; i < Sprites.Length; i++)
						Sprites[i].enabled = false;
				}

				if (NextScriptTarget != null)
				{
					NextScriptTarget.PlayLatent();
				}

				if (onEndAnimation != null)
				{
					onEndAnimation();
				}

				return;
			}
			else if (mReplay == EANIMATION_REPLAY.Loop)
			{
				// 다시 시작
				PlayLatent();
			}
		}

		for (int i = 0; i < Sprites.Length; i++)
		{
			Color _color = Sprites[i].color;
			// Example: alpha 0 at time 0 and alpha 1 at time 2 give NextTime 2 and NextColor.a 1.
			// At 0.02s per frame, each frame adds 0.01 alpha.
			float oldValue = Time.deltaTime / NextTime;
			_color.r += NextColor.r * oldValue;
			_color.g += NextColor.g * oldValue;
			_color.b += NextColor.b * oldValue;
			_color.a += NextColor.a * oldValue;
			Sprites[i].color = _color;
		}

		ProcessTime += Time.deltaTime;
		// Colors are never reset to key values at a boundary, so each segment starts from whatever
		// the summed increments reached.
		if (ProcessTime >= NextTime)
		{
			ProcessCount += 1;
			ProcessTime = 0f;

			if (DataList.Length > ProcessCount)
			{
				NextTime = DataList[ProcessCount].TimeValue - DataList[ProcessCount - 1].TimeValue;
				NextColor.r = DataList[ProcessCount].NextValue.r - DataList[ProcessCount - 1].NextValue.r;
				NextColor.g = DataList[ProcessCount].NextValue.g - DataList[ProcessCount - 1].NextValue.g;
				NextColor.b = DataList[ProcessCount].NextValue.b - DataList[ProcessCount - 1].NextValue.b;
				NextColor.a = DataList[ProcessCount].NextValue.a - DataList[ProcessCount - 1].NextValue.a;
			}
		}
	}
}
