using UnityEngine;
using System.Collections.Generic;

// Queues of dialogs, network notices and quest-complete popups, shown one at a time on PopupScene:
// each frame the next queued one is shown once the popup screen is free (PopupScene.CanProcess*) and
// NEXT_POPUP_DELAY has passed since the last one closed. The buttons of PopupScene call OnClickOK/Cancel/Close.
public class PopupManager : MonoBehaviour
{
	public enum EPopupButtonFlags
	{
		OK = PopupData.DIALOG_OK,
	}

	const float NEXT_POPUP_DELAY = 0.2f;

	private static PopupManager _instance;

	Queue<PopupData> mPopupQueue = new Queue<PopupData>();
	PopupData mCurrentPopup = null;

	List<string> mNoticeList = new List<string>();

	Queue<int> mQuestQueue = new Queue<int>();
	int mCurrentQuest = -1;

	public static PopupManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PopupManager)) as PopupManager;
				if (_instance == null)
				{
					_instance = new GameObject("PopupManager").AddComponent<PopupManager>();
				}
			}
			return _instance;
		}
	}

	public static PopupManager GetInstance()
	{
		return Instance;
	}

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	void Update()
	{
		PopupScene.TimeSinceLastClose += Time.deltaTime;
		PopupScene.TimeSinceLastCloseQuest += Time.deltaTime;

		PopupScene scene = PopupScene.Instance;
		if (scene == null)
		{
			return;
		}

		if (mNoticeList.Count > 0 && scene.CanProcessNotice())
		{
			scene.ShowNotice(mNoticeList[mNoticeList.Count - 1]);
		}

		if (mPopupQueue.Count > 0 && scene.CanProcessPopup() && PopupScene.TimeSinceLastClose >= NEXT_POPUP_DELAY)
		{
			mCurrentPopup = mPopupQueue.Dequeue();
			scene.PresentPopup(ref mCurrentPopup);
		}

		if (mQuestQueue.Count > 0 && scene.CanProcessQuestPopup() && PopupScene.TimeSinceLastCloseQuest >= NEXT_POPUP_DELAY)
		{
			mCurrentQuest = mQuestQueue.Dequeue();
			scene.ShowQuestPopup(mCurrentQuest);
		}
	}

	// The popup screen went away: the next one waits the full delay before it shows anything.
	public static void ResetManager()
	{
		PopupScene.TimeSinceLastClose = 0.0f;
		PopupScene.TimeSinceLastCloseQuest = 0.0f;
	}

	//-------------------------------------------------------------------- dialogs

	public void PushPopupDialog(string message, string title, int style, PopupData.DelegateClick onOK = null, PopupData.DelegateClick onCancel = null, float zOffset = -250.0f)
	{
		mPopupQueue.Enqueue(new PopupData(message, title, style, onOK, onCancel, zOffset));
	}

	public void PushPopupDialog(string message, string title, int style, float zOffset, PopupData.DelegateClick onOK = null, PopupData.DelegateClick onCancel = null)
	{
		PushPopupDialog(message, title, style, onOK, onCancel, zOffset);
	}

	// Any style enum (PopupData.ButtonType, ButtonFlag, ...): its values are PopupData's button bits.
	public void PushPopupDialog(string message, string title, System.Enum style, PopupData.DelegateClick onOK = null, PopupData.DelegateClick onCancel = null, float zOffset = -250.0f)
	{
		PushPopupDialog(message, title, System.Convert.ToInt32(style), onOK, onCancel, zOffset);
	}

	// Message and title are string keys (a text that is no key shows as it is).
	public void PushPopupDialogLocalized(string messageKey, string titleKey, int style, PopupData.DelegateClick onOK = null, PopupData.DelegateClick onCancel = null)
	{
		PushPopupDialog(RPGMLocalization.instance.Get(0, messageKey), RPGMLocalization.instance.Get(0, titleKey), style, onOK, onCancel);
	}

	public void PushPopupDialogLocalized(string messageKey, string titleKey, System.Enum style, PopupData.DelegateClick onOK = null, PopupData.DelegateClick onCancel = null)
	{
		PushPopupDialogLocalized(messageKey, titleKey, System.Convert.ToInt32(style), onOK, onCancel);
	}

	public void OnClickOK()
	{
		PopupData popup = mCurrentPopup;
		mCurrentPopup = null;
		if (popup != null && popup.onClickOK != null)
		{
			popup.onClickOK();
		}
	}

	public void OnClickCancel()
	{
		PopupData popup = mCurrentPopup;
		mCurrentPopup = null;
		if (popup != null && popup.onClickCancel != null)
		{
			popup.onClickCancel();
		}
	}

	// The close button, the window or the back key: as Cancel.
	public void OnClickClose()
	{
		OnClickCancel();
	}

	// Drops the queued dialogs and closes the one on screen without its callbacks.
	public void ClearPopup()
	{
		mPopupQueue.Clear();
		if (mCurrentPopup != null)
		{
			mCurrentPopup = null;
			if (PopupScene.Instance != null)
			{
				PopupScene.Instance.PostClosePopup();
			}
		}
	}

	public void RestoreLastPopup()
	{
		if (PopupScene.Instance == null)
		{
			return;
		}
		if (mCurrentPopup != null)
		{
			PopupScene.Instance.PresentPopup(ref mCurrentPopup);
		}
		else
		{
			PopupScene.Instance.PostClosePopup();
		}
	}

	public string GetPopupUserInputString()
	{
		if (PopupScene.Instance == null)
		{
			return string.Empty;
		}
		return PopupScene.Instance.GetPopupUserInputString();
	}

	//-------------------------------------------------------------------- notices (network waits)

	public void PushNoticeLocalized(string key)
	{
		mNoticeList.Add(RPGMLocalization.instance.Get(0, key));
	}

	public void PopNotice()
	{
		if (mNoticeList.Count > 0)
		{
			mNoticeList.RemoveAt(mNoticeList.Count - 1);
		}
		if (mNoticeList.Count == 0)
		{
			PopupScene.HideNotice();
		}
	}

	public void ClearNotice()
	{
		mNoticeList.Clear();
		PopupScene.HideNotice();
	}

	public void RestoreLastNotice()
	{
		if (mNoticeList.Count > 0 && PopupScene.Instance != null)
		{
			PopupScene.Instance.ShowNotice(mNoticeList[mNoticeList.Count - 1]);
		}
		else
		{
			PopupScene.HideNotice();
		}
	}

	//-------------------------------------------------------------------- quest-complete popups

	public void PushQuestPopup(int questIndex)
	{
		mQuestQueue.Enqueue(questIndex);
	}

	public void ClearQuestPopup()
	{
		mQuestQueue.Clear();
		mCurrentQuest = -1;
	}

	public void RestoreLastQuestPopup()
	{
		if (PopupScene.Instance == null)
		{
			return;
		}
		if (mCurrentQuest >= 0)
		{
			PopupScene.Instance.ShowQuestPopup(mCurrentQuest);
		}
		else
		{
			PopupScene.Instance.PostCloseQuestPopup();
		}
	}

	//-------------------------------------------------------------------- store

	public void OnGotoMarketPage()
	{
		Application.OpenURL("market://details?id=" + AppConstants.BundleIdentifier);
	}

	// The review event: the store page, and the server gives the review reward.
	public void OnGotoReviewPage()
	{
		OnGotoMarketPage();
		NetworkManager.RPGMInterface.SendPktEventReview();
	}

	public void ShowReviewPopup()
	{
		PushPopupDialogLocalized("STR_POPUP_MSG_REVIEW", "STR_POPUP_TITL_ALERT", PopupData.DIALOG_OKANDCANCEL, OnGotoReviewPage);
	}
}
