using System;

// countdown to the next ticket regen (RemainSec) and the turn of the check sent to the server (heartbeat):
// a check is due every checkSec seconds and when the countdown runs out, never twice within minCheckSec.
// Reset(n) restarts the countdown and the check turn (n = 0: check at once); Set(n) corrects the countdown only.
public class RegenTime
{
    private int mCheckMs;
    private int mMinCheckMs;
    private int mRemainMs;
    private int mNextCheckMs;
    private int mSinceCheckMs;

    public RegenTime(int checkSec, int minCheckSec)
    {
        mCheckMs = checkSec * 1000;
        mMinCheckMs = minCheckSec * 1000;
        mSinceCheckMs = mMinCheckMs;
        Reset(0);
    }

    public int RemainSec
    {
        get { return (mRemainMs + 999) / 1000; }
    }

    public void Reset(int remainSec)
    {
        Set(remainSec);
        mNextCheckMs = Math.Min(mCheckMs, mRemainMs);
    }

    public void Set(int remainSec)
    {
        mRemainMs = Math.Max(0, remainSec) * 1000;
    }

    public bool Check(int delta)
    {
        if (0 < mRemainMs && mRemainMs <= delta)
        {
            mNextCheckMs = 0;
        }
        mRemainMs = Math.Max(0, mRemainMs - delta);
        mNextCheckMs -= delta;
        mSinceCheckMs = Math.Min(mMinCheckMs, mSinceCheckMs + delta);

        if (0 < mNextCheckMs || mSinceCheckMs < mMinCheckMs)
        {
            return false;
        }
        mNextCheckMs = mCheckMs;
        mSinceCheckMs = 0;
        return true;
    }
}
