/*
 * Keeps one persistent component that loads particle prefabs from Resources folders: a buff and a
 * debuff array for each skill attribute, plus an ETC set. LoadEffectAtlas fills them once; later
 * calls return at once. GetEffectType and GetDebuffEffectType map an attribute and a position to a
 * prefab in the matching array, so they need LoadEffectAtlas to have run.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	private static EffectManager _instance;

	public static EffectManager Instance
	{
		get
		{
			// An existing EffectManager in the loaded scenes is reused; otherwise a new GameObject
			// is created to carry one.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(EffectManager)) as EffectManager;
				if(_instance == null)
				{
					_instance = new GameObject("EffectManager").AddComponent<EffectManager>();
				}
			}
			return _instance;          
		}
	}

	/// <summary>
	/// Buff prefabs per attribute, loaded from Effect/Buff/&lt;attribute&gt;; they stay null until
	/// LoadEffectAtlas runs.
	/// </summary>
	private GameObject[] TrueParticleObj;
	private GameObject[] FireParticleObj;
	private GameObject[] ColdParticleObj;
	private GameObject[] HolyParticleObj;
	private GameObject[] DarkParticleObj;
	private GameObject[] ArcaneParticleObj;
    private GameObject[] NatureParticleObj;

	/// <summary>
	/// Debuff counterparts, loaded from Effect/Debuff/&lt;attribute&gt;.
	/// </summary>
	private GameObject[] D_TrueParticleObj;
	private GameObject[] D_FireParticleObj;
	private GameObject[] D_ColdParticleObj;
	private GameObject[] D_HolyParticleObj;
	private GameObject[] D_DarkParticleObj;
	private GameObject[] D_ArcaneParticleObj;
	private GameObject[] D_NatureParticleObj;

	private GameObject[] ETCParticleObj;

	/// <summary>
	/// Set only after every folder has loaded, so the loading runs once per manager.
	/// </summary>
	private bool bInitedManager;


    void Awake()
	{
		// Keeps the loaded prefabs across scene loads so they are not loaded again.
		DontDestroyOnLoad(this.gameObject);
    }

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void LoadEffectAtlas()
	{
		if (bInitedManager)
		{
			return;
		}

		// The ETC set is filled here directly; no lookup method here reads it.
		Object[] ResEffObj = Resources.LoadAll("Effect/ETC", typeof(GameObject));

		ETCParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			ETCParticleObj[i] = (GameObject)ResEffObj[i];
		}
		
		LoadTrueEffect();
		LoadFireEffect();
		LoadColdEffect();
		LoadHolyEffect();
		LoadDarkEffect();
		LoadArcaneEffect();
        LoadNatureEffect();

		LoadDebuffTrueEffect();
		LoadDebuffFireEffect();
		LoadDebuffColdEffect();
		LoadDebuffHolyEffect();
		LoadDebuffDarkEffect();
		LoadDebuffArcaneEffect();
		LoadDebuffNatureEffect();

		bInitedManager = true;
	}

	void LoadTrueEffect()
	{
		// LoadAll is filtered by typeof(GameObject), so each cast in the copy loop succeeds; every
		// loader below follows this pattern for its own folder.
		Object[] ResEffObj = Resources.LoadAll("Effect/Buff/True", typeof(GameObject));
		
		TrueParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			TrueParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}

	void LoadFireEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Buff/Fire", typeof(GameObject));
		
		FireParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			FireParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}

	void LoadColdEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Buff/Cold", typeof(GameObject));
		
		ColdParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			ColdParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}
	void LoadHolyEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Buff/Holy", typeof(GameObject));
		
		HolyParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			HolyParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}
	void LoadDarkEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Buff/Dark", typeof(GameObject));
		
		DarkParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			DarkParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}
	void LoadArcaneEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Buff/Arcane", typeof(GameObject));
		
		ArcaneParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			ArcaneParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}

    void LoadNatureEffect()
    {
        Object[] ResEffObj = Resources.LoadAll("Effect/Buff/Nature", typeof(GameObject));

        NatureParticleObj = new GameObject[ResEffObj.Length];
        for (int i = 0; i < ResEffObj.Length; i++)
        {
            NatureParticleObj[i] = (GameObject)ResEffObj[i];
        }
    }






	//Debuff

	void LoadDebuffTrueEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Debuff/True", typeof(GameObject));
		
		D_TrueParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			D_TrueParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}
	
	void LoadDebuffFireEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Debuff/Fire", typeof(GameObject));
		
		D_FireParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			D_FireParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}
	
	void LoadDebuffColdEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Debuff/Cold", typeof(GameObject));
		
		D_ColdParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			D_ColdParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}
	void LoadDebuffHolyEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Debuff/Holy", typeof(GameObject));
		
		D_HolyParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			D_HolyParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}
	void LoadDebuffDarkEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Debuff/Dark", typeof(GameObject));
		
		D_DarkParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			D_DarkParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}
	void LoadDebuffArcaneEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Debuff/Arcane", typeof(GameObject));
		
		D_ArcaneParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			D_ArcaneParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}

	void LoadDebuffNatureEffect()
	{
		Object[] ResEffObj = Resources.LoadAll("Effect/Debuff/Nature", typeof(GameObject));
		
		D_NatureParticleObj = new GameObject[ResEffObj.Length];
		for (int i = 0; i < ResEffObj.Length; i++ )
		{
			D_NatureParticleObj[i] = (GameObject)ResEffObj[i];
		}
	}


	//Convert
	GameObject GetEffectType(ESKILL_ATTRIBUTE type, int index)
	{
		// Attributes without a case return null. index is not range-checked, so a value past the
		// folder's prefab count throws IndexOutOfRangeException, and a call before LoadEffectAtlas
		// throws NullReferenceException.
		switch (type)
		{
			default:
				return null;
			case ESKILL_ATTRIBUTE.ESKATTR_TRUE:
				return TrueParticleObj[index] as GameObject;
			case ESKILL_ATTRIBUTE.ESKATTR_FIRE:
				return FireParticleObj[index] as GameObject;
			case ESKILL_ATTRIBUTE.ESKATTR_COLD:
				return ColdParticleObj[index] as GameObject;
			case ESKILL_ATTRIBUTE.ESKATTR_HOLY:
				return HolyParticleObj[index] as GameObject;
			case ESKILL_ATTRIBUTE.ESKATTR_DARK:
				return DarkParticleObj[index] as GameObject;
			case ESKILL_ATTRIBUTE.ESKATTR_ARCANE:
				return ArcaneParticleObj[index] as GameObject;
            case ESKILL_ATTRIBUTE.ESKATTR_NATURE:
				return NatureParticleObj[index] as GameObject;
		}
	}

	GameObject GetDebuffEffectType(ESKILL_ATTRIBUTE type, int index)
	{
		// Same mapping over the debuff arrays, with the same index and load-order rules.
		switch (type)
		{
		default:
			return null;
		case ESKILL_ATTRIBUTE.ESKATTR_TRUE:
			return D_TrueParticleObj[index] as GameObject;
		case ESKILL_ATTRIBUTE.ESKATTR_FIRE:
			return D_FireParticleObj[index] as GameObject;
		case ESKILL_ATTRIBUTE.ESKATTR_COLD:
			return D_ColdParticleObj[index] as GameObject;
		case ESKILL_ATTRIBUTE.ESKATTR_HOLY:
			return D_HolyParticleObj[index] as GameObject;
		case ESKILL_ATTRIBUTE.ESKATTR_DARK:
			return D_DarkParticleObj[index] as GameObject;
		case ESKILL_ATTRIBUTE.ESKATTR_ARCANE:
			return D_ArcaneParticleObj[index] as GameObject;
		case ESKILL_ATTRIBUTE.ESKATTR_NATURE:
			return D_NatureParticleObj[index] as GameObject;
		}
	}

	public void spawnParticle(ESKILL_ATTRIBUTE type, int index, Vector3 pos)
	{
	}

	public void spawnDebuffParticle(ESKILL_ATTRIBUTE type, int index, Vector3 pos)
	{
	}



}
