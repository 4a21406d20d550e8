// One dialog of PopupManager's queue, as PopupScene.PresentPopup shows it.
// Its style (popupOption) is a set of button bits: DIALOG_OK, DIALOG_CANCEL, DIALOG_INPUT; none = a window
// closed by a click. Every style enum the scripts pass (below) holds these same bit values.
public class PopupData
{
	public delegate void DelegateClick();

	public const int DIALOG_OK = 2;
	public const int DIALOG_CANCEL = 4;
	public const int DIALOG_OKANDCANCEL = DIALOG_OK | DIALOG_CANCEL;
	public const int DIALOG_INPUT = 16;

	public enum EPopupTypes
	{
		PT_Dialog,
	}

	public enum ePopupStyle
	{
		PopupStyle_Ok = DIALOG_OK,
		PopupStyle_YesNo = DIALOG_OKANDCANCEL,
		PopupStyle_OkCancelInput = DIALOG_OKANDCANCEL | DIALOG_INPUT,
	}

	public enum PopupType
	{
		PD_OK = DIALOG_OK,
	}

	[System.Flags]
	public enum ButtonType
	{
		YES = DIALOG_OK,
		RETRY = DIALOG_OK,
		EXIT = DIALOG_CANCEL,
	}

	public enum BTN_TYPE
	{
		BT_OK = DIALOG_OK,
	}

	public enum ButtonFlag
	{
		BF_OK = DIALOG_OK,
		BF_OK_CANCEL = DIALOG_OKANDCANCEL,
		BF_OK_WITH_INPUT = DIALOG_OK | DIALOG_INPUT,
	}

	public enum MESSAGE_TYPE
	{
		CANCEL = DIALOG_CANCEL,
		OKCANCEL = DIALOG_OKANDCANCEL,
	}

	public enum POPUP_TYPE
	{
		YES_NO = DIALOG_OKANDCANCEL,
	}

	public EPopupTypes popupType = EPopupTypes.PT_Dialog;
	public int popupOption;
	public string popupMessage;
	public string popupTitle;
	public float zOffset;
	public DelegateClick onClickOK;
	public DelegateClick onClickCancel;

	public PopupData(string message, string title, int option, DelegateClick ok, DelegateClick cancel, float inZOffset)
	{
		popupMessage = message;
		popupTitle = title;
		popupOption = option;
		onClickOK = ok;
		onClickCancel = cancel;
		zOffset = inZOffset;
	}
}

// Popup styles of other scripts, in PopupData's bits.
public enum PopupType
{
	POPUP_OK_CANCEL = PopupData.DIALOG_OKANDCANCEL,
}

public enum EP_CONFIM
{
	EPC_OK = PopupData.DIALOG_OK,
	EPC_YESNO = PopupData.DIALOG_OKANDCANCEL,
}

public enum EPOPUP_CONTROL_TYPE
{
	EPCTYPE_OK = PopupData.DIALOG_OK,
	EPCTYPE_OKCANCEL = PopupData.DIALOG_OKANDCANCEL,
}

public static class PopupUIManager
{
	public enum eStyle
	{
		ONE_OPTION = PopupData.DIALOG_OK,
	}
}

namespace SimpleDataProvider
{
	public enum ECommonPopupType
	{
		MODAL_OK = PopupData.DIALOG_OK,
	}
}
