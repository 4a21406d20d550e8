/*
 * Holds debug toggles and battle time-dilation factors. A default struct has every field zero, so
 * Init sets the 1.0 and 2.0 multipliers.
 */
using UnityEngine;

public struct CheatSettings
{
    public bool bShowDebug;
    public bool bPauseBattle;
    public float fBattleTimeDilation;
    public float fPVPBattleTimeDilation;
    public float fDebugBattleTimeDilation;
    public void Init()
    {
        bShowDebug = false;
        bPauseBattle = false;
        fBattleTimeDilation = 1.0f;
        fPVPBattleTimeDilation = 2.0f;
        fDebugBattleTimeDilation = 1.0f;
    }
}
