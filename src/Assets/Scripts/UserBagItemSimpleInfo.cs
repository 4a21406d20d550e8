// Goods the player holds by a fixed ID (PlayerPawn.GetSpecialCardNum): the normal and premium dungeon tickets,
// kept as the special cards 101 and 102 (Global.GID_NORMALTICKET, GID_PREMIUMTICKET).
public class UserBagItemSimpleInfo
{
	public enum EGoodsIDType : long
	{
		Joker_Normal = 101,
		Joker_Premium = 102,
	}
}
