/*
 * Plain data holder for one event reward: its type, a count, and one extra integer.
 */
using System.Security.Cryptography;

public class EventRewardData
{
    public enum EventRewardType
    {
        None = 0,
        NormalTicket = 1,
        PremiumTicket = 2,
        Rune = 3,
        Gold = 4,
        Recommend_Rune = 5,
        CardPack = 6,
	};

    public EventRewardType RewardType;
    public int RewardNum;
    public int Data;
}
