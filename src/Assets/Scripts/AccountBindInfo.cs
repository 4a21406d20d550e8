// How an account is bound (PlayerPawn.MyAccountBindType, sent to and received from the auth server).
public class AccountBindInfo
{
	public enum EBindAccountType
	{
		Type_Guest = 1,
		Type_Google = 2,
		Type_Facebook = 3,
	}
}
