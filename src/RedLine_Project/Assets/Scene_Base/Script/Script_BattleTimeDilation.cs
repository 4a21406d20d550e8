/*
 * Copies the Inspector-set Dilation into CheatManager.Settings.fBattleTimeDilation on every
 * enable.
 */
using UnityEngine;

[AddComponentMenu("RPGM/UI/BattleTimeDilation")]
public class Script_BattleTimeDilation : MonoBehaviour
{
	public float Dilation = 1f;
	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	void OnEnable()
	{
		CheatManager.Settings.fBattleTimeDilation = Dilation;
	}

}
