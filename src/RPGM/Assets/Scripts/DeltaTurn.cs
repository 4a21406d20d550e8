using System;

// counts the milliseconds of the frames and tells when a turn of some seconds has come round
public class DeltaTurn
{
    private int mElapsed;

    public bool IsTurn(int delta, int sec)
    {
        int turn = sec * 1000;
        mElapsed += delta;
        if (mElapsed < turn)
        {
            return false;
        }
        mElapsed = (turn > 0) ? mElapsed % turn : 0;
        return true;
    }
}
