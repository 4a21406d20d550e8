/*
 * Tracks how many requests await a response and how many network notice popups are shown for one
 * network interface. Subclasses call PostSendPacket when they send and PostReceivePacket when a
 * response arrives, and each Update runs the timeout check. The check fires when responses are
 * still awaited and more than 30 seconds have passed since the last send or receive. It then
 * clears the notices, zeroes the counter, and runs and empties the registered timeout delegates.
 * The logging helpers print only when their flags are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseNetworkInterface
{
    /// <summary>
    /// Seconds, compared against Time.realtimeSinceStartup, which is not scaled by Time.timeScale.
    /// </summary>
    public const float MAX_WAITTING_TIME_FOR_RESPONSE = 30.0f;

    public delegate void DelegateTimeOut();

    public bool EnableLog { get; set; }
    public bool EnableError { get; set; }

    public bool mbShowDebug = false;

    protected float mLastSendTime = 0.0f;
    protected int mNumberOfWaitting = 0;
    protected int mNumberOfNoticePopup = 0;
    protected List<DelegateTimeOut> mTimeOutDelegates = new List<DelegateTimeOut>();

    public virtual void Update()
    {
        CheckPacketTimeOut();
    }

    public void PrintDebug()
    {
        if (mNumberOfWaitting != 0 || mNumberOfNoticePopup != 0)
        {
            Debug.Log(string.Format("{0}: NumberOfWaitting ={1}, NumberOfNoticePopup={2}, DelegateTimeOutCount={3}", Time.realtimeSinceStartup, mNumberOfWaitting, mNumberOfNoticePopup, mTimeOutDelegates.Count));
        }
    }

    // 만일 응답 패킷이 오지 않더라도 이곳에서 강제로 제거한다.
    private void CheckPacketTimeOut()
    {
        // The timer runs from the latest send or receive, not from the oldest request: a send at
        // 10 s followed by a receive at 35 s moves the timeout past 65 s.
        if (mNumberOfWaitting > 0)
        {
            if ((Time.realtimeSinceStartup - mLastSendTime) > MAX_WAITTING_TIME_FOR_RESPONSE)
            {
                ClearNetworkNotice();
                mNumberOfWaitting = 0;

                // Runs after the counter is reset; the list is then emptied, so each registered
                // delegate fires once per timeout.
                CallTimeOutDelegates();
            }
        }
    }

    private void CallTimeOutDelegates()
    {
        foreach (DelegateTimeOut func in mTimeOutDelegates)
        {
            func();
        }
        mTimeOutDelegates.Clear();
    }

    public void AddTimeOutDelegate(DelegateTimeOut func)
    {
        // Delegate equality is used, so the same method on the same target is registered only
        // once.
        if (mTimeOutDelegates.IndexOf(func) == -1)
        {
            mTimeOutDelegates.Add(func);
        }
    }

    public void RemoveTimeOutDelegate(DelegateTimeOut func)
    {
        mTimeOutDelegates.Remove(func);
    }
    
    protected void PostSendPacket(bool bWaitForRespond = true)
    {
        // A send with bWaitForRespond false is neither counted nor timed.
        if (bWaitForRespond)
        {
            mNumberOfWaitting += 1;
            mLastSendTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Restarts the timeout clock without lowering the count of awaited responses.
    /// </summary>
    protected void PostReceivePacket_ResetTimeOut()
    {
        mLastSendTime = Time.realtimeSinceStartup;
    }

    protected void PostReceivePacket()
    {
        // Clamped at zero, so extra responses cannot make the count negative.
        mNumberOfWaitting -= 1;
        if (mNumberOfWaitting < 0)
        {
            mNumberOfWaitting = 0;
        }

        mLastSendTime = Time.realtimeSinceStartup;
    }
    
    public void PushNetworkNotice(string strKey)
    {
        PopupManager.Instance.PushNoticeLocalized(strKey);
        mNumberOfNoticePopup += 1;
    }

    public void PopNetworkNotice()
    {
        PopupManager.Instance.PopNotice();
        mNumberOfNoticePopup -= 1;
        if (mNumberOfNoticePopup < 0)
        {
            mNumberOfNoticePopup = 0;
        }
    }

    public virtual void ClearNetworkNotice()
    {
        PopupManager.Instance.ClearNotice();
        mNumberOfNoticePopup = 0;
    }

    protected void NetLog(string strMessage)
    {
        if (EnableLog)
        {
            // Prefixed with the local time in short time format.
            Debug.Log(string.Format("{0} {1}", System.DateTime.Now.ToShortTimeString(), strMessage));
        }
    }

    protected void NetLog(string format, params object[] args)
    {
        NetLog(string.Format(format, args));
    }

    protected void NetLogError(string strMessage)
    {
        if (EnableError)
        {
            Debug.LogWarning(string.Format("{0} {1}", System.DateTime.Now.ToShortTimeString(), strMessage));
        }
    }

    protected void NetLogError(string format, params object[] args)
    {
        NetLogError(string.Format(format, args));
    }

}
