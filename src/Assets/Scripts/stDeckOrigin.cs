public struct stDeckOrigin
{
    public int Disposition;
    public PlayerCard[] SlotCards;  // 아바타 슬롯에 더한 카드 슬롯
    public stDeckOrigin(bool bNew)
    {
        Disposition = 0;
        SlotCards = new PlayerCard[8];
    }
};
