using UnityEngine;
using System.Text;
using DataTable;


public class BasicBack : MonoBehaviour {
	
	
	public static bool bExp2XIsValied = false;
	public static bool bGold2XIsValied;
	
	public static bool bTime2XIsValied;
	
	private bool isShuttingDown;
	
	void Awake () {
	}
	
	void Start () {	
	}
	

	
	void Update () {
#if UNITY_EDITOR
		if(Input.GetKeyDown(KeyCode.LeftAlt)
		|| Input.GetKeyDown(KeyCode.RightAlt)){
			BasicInfo.Instance.Refresh();
		}
#endif
	}
	void OnEnable(){
		Debug.Log("BasicBack OnEnable");
	}
	
	void OnApplicationQuit(){
		isShuttingDown = true;
	}
	
	void OnDisable(){
		if(!isShuttingDown){
			Debug.Log("BasicBack OnDisable");
		}
	}
	
	void OnClickCommonBackButton(){		
		SceneManager.Instance.PopMenuLocation();
	}
	
	public void RefreshAll(){
		RefreshRegenTime();			
		RefreshCashX2Items();
	}
	
	public void RefreshRegenTime(){
		int regenTime = PlayerPawn.Instance.MyTicketRegenTime;
		if(0 < regenTime)
		{
			UILabel label = transform.Find( "Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Ticket/Label").gameObject.GetComponent<UILabel>();
			if( label != null){
				label.text = string.Format("{0:D2}:{1:D2}", regenTime/60, regenTime%60);	
			}
		}
	}
	
	//배너 캐쉬 상품 설정 만료 유무에 따른 처리//
	public void RefreshCashX2Items()
	{
		float expValue = PlayerPawn.Instance.MyExpX2ExpiryDate;		
		UpdateExpX2(expValue);		
		float goldValue =  PlayerPawn.Instance.MyGoldX2ExpiryDate;		
		UpdateGoldX2(goldValue);		
		float timeValue = PlayerPawn.Instance.MyTimeX2ExpiryDate;		
		UpdateTimeX2(timeValue);
	}
	
	public void UpdateExpX2(float inTick)
	{
		UILabel expx2SubLabel = transform.Find( "Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Expx2Sub/Label").gameObject.GetComponent<UILabel>();
		
		if( inTick <= 0){
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Expx2/Icon_Expx2_Off").gameObject, true);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Expx2/Icon_Expx2_On").gameObject, false);
						
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Expx2Sub/Icon_Expx2_Off").gameObject, true);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Expx2Sub/Icon_Expx2_On").gameObject, false);	
			expx2SubLabel.text ="-";
		}
		else
		{
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Expx2/Icon_Expx2_Off").gameObject, false);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Expx2/Icon_Expx2_On").gameObject, true);
						
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Expx2Sub/Icon_Expx2_Off").gameObject, false);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Expx2Sub/Icon_Expx2_On").gameObject, true);
		
			int day = Global.GetExpiryDay(inTick);
			if(day > 0){
				expx2SubLabel.text =  string.Format( RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_DAY"), (day+1));
				return;
			}
			int hour = Global.GetExpiryHour(inTick);
			if(hour > 0){
				expx2SubLabel.text =  string.Format( RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_HOUR"), (hour+1));
				return;
			}
			int min = Global.GetExpiryMinute(inTick);
			if(min > 0){
				expx2SubLabel.text =  string.Format( RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_MINUTE"), (min+1));
				return;
			}
		}	
	}
	
	public void UpdateGoldX2(float inTick)
	{
		UILabel goldx2SubLabel = transform.Find( "Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Goldx2Sub/Label").gameObject.GetComponent<UILabel>();
		
		if( inTick <= 0){
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Goldx2/Icon_Goldx2_Off").gameObject, true);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Goldx2/Icon_Goldx2_On").gameObject, false);
						
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Goldx2Sub/Icon_Goldx2_Off").gameObject, true);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Goldx2Sub/Icon_Goldx2_On").gameObject, false);
			goldx2SubLabel.text ="-";
		}
		else
		{
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Goldx2/Icon_Goldx2_Off").gameObject, false);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Goldx2/Icon_Goldx2_On").gameObject, true);
						
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Goldx2Sub/Icon_Goldx2_Off").gameObject, false);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Goldx2Sub/Icon_Goldx2_On").gameObject, true);
			
			int day = Global.GetExpiryDay(inTick);
			if(day > 0){
				goldx2SubLabel.text =  string.Format( RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_DAY"), (day+1));
				return;
			}
			int hour = Global.GetExpiryHour(inTick);
			if(hour > 0){
				goldx2SubLabel.text =  string.Format( RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_HOUR"), (hour+1));
				return;
			}
			int min = Global.GetExpiryMinute(inTick);
			if(min > 0){
				goldx2SubLabel.text =  string.Format( RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_MINUTE"), (min+1));
				return;
			}
		}	
	}
	
	
	public void UpdateTimeX2(float inTick)
	{
		UILabel timex2SubLabel = transform.Find( "Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Timex2Sub/Label").gameObject.GetComponent<UILabel>();
	
		if( inTick <= 0){			
			CheatManager.Instance.SetBattleTimeDilation(1.0f);
			
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Timex2/Icon_Timex2_Off").gameObject, true);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Timex2/Icon_Timex2_On").gameObject, false);
						
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Timex2Sub/Icon_Timex2_Off").gameObject, true);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Timex2Sub/Icon_Timex2_On").gameObject, false);
			timex2SubLabel.text ="-";
		}
		else
		{
			CheatManager.Instance.SetBattleTimeDilation(2.0f);
			
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Timex2/Icon_Timex2_Off").gameObject, false);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_Buff/Obj_Timex2/Icon_Timex2_On").gameObject, true);
						
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Timex2Sub/Icon_Timex2_Off").gameObject, false);
			NGUITools.SetActiveSelf( transform.Find("Stat_Obj/Stat_DayWindow_Obj/Stat_DayWindow/Obj_Timex2Sub/Icon_Timex2_On").gameObject, true);
			
			int day = Global.GetExpiryDay(inTick);
			if(day > 0){
				timex2SubLabel.text =  string.Format( RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_DAY"), (day+1));
				return;
			}
			int hour = Global.GetExpiryHour(inTick);
			if(hour > 0){
				timex2SubLabel.text =  string.Format( RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_HOUR"), (hour+1));
				return;
			}
			int min = Global.GetExpiryMinute(inTick);
			if(min > 0){
				timex2SubLabel.text =  string.Format( RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_MINUTE"), (min+1));
				return;
			}
		}
	}
	
	
		
	void OnBuyGold(){
		PopupScene.Instance.ShowBuyPopupGold();
	}
	
	public void PlayEffectGoldRune(bool bIsGold, bool bAdd)
	{
		GameObject goldRune;
		GameObject effect;

		if(bIsGold)
		{
			goldRune = transform.Find("Position/Gold").gameObject;
			if(bAdd){
				effect = NGUITools.AddChild(goldRune, transform.Find("Eff_GoldRune/Up_Gold").gameObject);
			}else{
				effect = NGUITools.AddChild(goldRune, transform.Find("Eff_GoldRune/Down_Gold").gameObject);
			}			
		}else{
			goldRune = transform.Find("Position/Rune").gameObject;
			if(bAdd){
				effect = NGUITools.AddChild(goldRune, transform.Find("Eff_GoldRune/Up_Rune").gameObject);
			}else{
				effect = NGUITools.AddChild(goldRune, transform.Find("Eff_GoldRune/Down_Rune").gameObject);
			}			
		}
					
		if(goldRune!=null && effect!=null)
			NGUITools.SetActiveSelf(effect, true);
	}
}
