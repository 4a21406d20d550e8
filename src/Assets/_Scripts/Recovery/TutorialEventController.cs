/*
 * Runs one tutorial step that lives in the scene as an object. Enabling the object puts the step
 * in Init. It becomes Active at once, or later when an attached TutorialEventActivation reports
 * ShouldActivate. While Active it blocks the chosen colliders and drag panels, places the shared
 * tutorial GUI pointers and popup, and shows helper objects. ForceFinish disables the object, and
 * OnDisable then undoes those changes, reports to TutorialManager and enables the next
 * controllers. The object's name is the step ID it reports.
 */
using UnityEngine;


[AddComponentMenu("RPGM/Tutorial/TutorialEventController")]
public class TutorialEventController : MonoBehaviour
{
    /// <summary>
    /// Set from gameObject.name in ResolveDependency, so the object's name is the step ID passed to
    /// TutorialManager and looked up under "02_CollisionControll".
    /// </summary>
    private string TutorialID;

    /// <summary>
    /// When true, battle updates are paused in Activated and resumed in Deactivated.
    /// </summary>
    public bool PauseBattle = false;

    /// <summary>
    /// Colliders of entries with UseCollider set are disabled while the step is active and
    /// re-enabled when it deactivates.
    /// </summary>
    [SerializeField] private EventControllerTarget[] TargetCollider;
    /// <summary>
    /// Colliders found by child name under TargetParent. They may not exist yet when the step
    /// activates, so they are retried each frame for up to MAX_TARGET_CHECK_TIME seconds.
    /// </summary>
    [SerializeField] private EventControllerTargetByName[] TargetColliderName;

    /// <summary>
    /// Its scale.x is set to 0 on activation and to 2 on deactivation.
    /// </summary>
    public UIDraggableCamera CameraToHold;
    /// <summary>
    /// Disabled on activation, switched off again every Active frame, and re-enabled on
    /// deactivation.
    /// </summary>
    public UIDraggablePanel[] GridDragBlock;

    /// <summary>
    /// Zero shows all OnObjects at activation. A positive value shows only the one named "AllBlock"
    /// at once, and the rest after this many seconds of frames.
    /// </summary>
    public float OnDelaySeconds = 0.0f;
    private float CurrentOnDelayTime = 0.0f;
    public GameObject[] OnObjects;
    /// <summary>
    /// Disabled on deactivation; this class never turns OnObjects back off.
    /// </summary>
    public GameObject[] OffObjects;



    /// <summary>
    /// Found under the scene's TutorialGuiObj; its parent is the popup box that SetPopup moves and
    /// scales.
    /// </summary>
    private UILabel PopupUILabel;
    /// <summary>
    /// Shown in order, starting at index 0 on activation and advancing one step per Notify_OnClick.
    /// </summary>
    [SerializeField] private EventControllerPopupData[] PopupData;



    /// <summary>
    /// Seconds, counted down only on frames that retry TargetColliderName; after that, missing
    /// named colliders are no longer searched for.
    /// </summary>
    private const float MAX_TARGET_CHECK_TIME = 5.0f;
    private bool bTryTargetColliderName = false;
    private float TryTargetCheckingTime = 0.0f;


    #region Serialize
    /// <summary>
    /// Local position and scale applied to the shared focus pointer in Activated.
    /// </summary>
    [SerializeField] public EventControllerPosScale TargetFocusSetting;
    /// <summary>
    /// Sets whether the collider of the focus pointer's "SlicedSprite (Target_Circle)" child is
    /// enabled.
    /// </summary>
    public bool TargetFocusClick = false;
    [SerializeField] public EventControllerPosScale TargetPanelSetting;
    /// <summary>
    /// Position goes to the outer drag object; scale and rotation go to its nested child of the
    /// same name.
    /// </summary>
    [SerializeField] public EventControllerPosScaleRot TargetDragSetting;

    /// <summary>
    /// Shared GUI objects under TutorialGuiObj, looked up again on every enable; every controller
    /// that activates repositions them.
    /// </summary>
    private GameObject TargetFocusObject;
    private GameObject TargetPanelObject;
    private GameObject TargetDragObject;
    private GameObject TargetDragObjectRotScale;

    #endregion


    /// <summary>
    /// Set by Finished just before the object is disabled, so the Deactivated that follows knows to
    /// start NextEventController and record NextEventControllerID.
    /// </summary>
    private bool wasFinished = false;
    /// <summary>
    /// True when the parent carries TutorialExternalLinker. Such copies skip the popup and pointer
    /// setup, and do not notify the manager or the linkers on activation, so
    /// CallExternalLikerActivate does not cascade.
    /// </summary>
    private bool isExternalLinker = false;
    /// <summary>
    /// Optional component on the same object; when it is absent the step activates as soon as it is
    /// enabled.
    /// </summary>
    private TutorialEventActivation EventActivation;

    /// <summary>
    /// Optional component whose ExternTargetCollider entries are blocked and restored exactly like
    /// TargetCollider.
    /// </summary>
    private TargetColliderExternalLinker TargetColliderLinker;
    private int PopupIndex = 0;

    /// <summary>
    /// Handed to TutorialManager.SetTutorialStepByString after a finished step deactivates, and
    /// activated there after the next scene load.
    /// </summary>
    public string NextEventControllerID;
    /// <summary>
    /// Objects enabled after a finished step deactivates; each enable starts that controller's own
    /// Init cycle.
    /// </summary>
    public TutorialEventController[] NextEventController;

    private void SerializeValues()
    {
        {
            System.Collections.Generic.List<EventControllerTarget> List_OutputData =
                    new System.Collections.Generic.List<EventControllerTarget>();

            TargetCollider = List_OutputData.ToArray();
        }

        {
            System.Collections.Generic.List<EventControllerPopupData> List_OutputData =
                    new System.Collections.Generic.List<EventControllerPopupData>();

            PopupData = List_OutputData.ToArray();
        }


    }

    protected enum EEventControllerState
    {
        Init,
        Active,
        Inactive
    }
    /// <summary>
    /// Inactive before the first enable. OnEnable moves it to Init, Activated to Active, and
    /// OnDisable from Active back to Inactive.
    /// </summary>
    protected EEventControllerState state = EEventControllerState.Inactive;

    /// <summary>
    /// True only in Inactive, so a controller still waiting in Init does not count as inactive.
    /// </summary>
    public bool IsInactive()
    {
        return (state == EEventControllerState.Inactive) ? true : false;
    }

    //-------------------------------------------------------------

    private void Finished()
    {
        Debug.Log("### Finished");
        // Only an Active step finishes; a call while in Init or Inactive does nothing.
        if (state == EEventControllerState.Active)
        {
            TutorialManager.Instance.FinishedEventController(TutorialID);

            wasFinished = true;

            // Disabling runs OnDisable, which does the Deactivated cleanup and the chaining.
            gameObject.SetActive(false);
        }
    }

    private void TryToTurnOffTargetColliderName()
    {
        // The flag is cleared first and set again by any entry whose child or collider is still
        // missing. A pass that finds them all therefore ends the retries.
        if (bTryTargetColliderName)
        {
            if (TargetColliderName == null || TargetColliderName.Length == 0)
            {
                bTryTargetColliderName = false;
                return;
            }

            bTryTargetColliderName = false;

            foreach (EventControllerTargetByName ctrl in TargetColliderName)
            {
                // Entries without a TargetParent are skipped and never cause a retry.
                if (ctrl.TargetParent != null)
                {
                    Transform tf = ctrl.TargetParent.transform.Find(ctrl.ChildName);
                    if (tf != null && tf.collider != null)
                    {
                        tf.collider.enabled = false;
                    }
                    else
                    {
                        bTryTargetColliderName = true;
                    }
                }
            }

            if (bTryTargetColliderName == false)
            {
                Debug.Log("check done.");
            }

            // The timer also loses this frame's delta on the pass made from Activated. For
            // example, with 0.02 s frames the search gives up after about 250 passes.
            TryTargetCheckingTime -= Time.deltaTime;
            if (TryTargetCheckingTime <= 0.0f)
            {
                bTryTargetColliderName = false;
            }
        }
    }

    private void Activated()
    {
        // Applies all blocking and GUI placement, then notifies TutorialManager, the linkers, the
        // battle and the activation component. The focus, panel and drag objects must already have
        // been found by ResolveDependency.
        Debug.Log("### Activated " + TutorialID);

        // Set first, so the callbacks made below already see this step as Active.
        state = EEventControllerState.Active;

        wasFinished = false;

        if (TargetCollider != null)
        {
            foreach (EventControllerTarget ctrl in TargetCollider)
            {
                if (ctrl.UseCollider && ctrl.TargetCollider != null)
                {
                    ctrl.TargetCollider.enabled = false;
                }
            }
        }

        if (TargetColliderLinker != null)
        {
            EventControllerTarget[] ExternTargetCollider = TargetColliderLinker.ExternTargetCollider;
            if (ExternTargetCollider != null)
            {
                foreach (EventControllerTarget ctrl in ExternTargetCollider)
                {
                    if (ctrl.UseCollider && ctrl.TargetCollider != null)
                    {
                        ctrl.TargetCollider.enabled = false;
                    }
                }
            }
        }

        // Named colliders get one attempt now; Update keeps retrying while the flag stays set.
        bTryTargetColliderName = true;
        TryTargetCheckingTime = MAX_TARGET_CHECK_TIME;
        TryToTurnOffTargetColliderName();


        if (GridDragBlock != null)
        {
            foreach(UIDraggablePanel ctrl in GridDragBlock)
            {
                if (ctrl != null)
                {
                    ctrl.enabled = false;
                }
            }
        }

        if (CameraToHold != null)
        {
            CameraToHold.scale.x = 0.0f;
        }

        PopupIndex = 0;

        if (!isExternalLinker)
        {
            // Shows popup index 0, or hides the popup if PopupData is empty.
            SetPopup(PopupIndex);

            TargetFocusObject.transform.localPosition = TargetFocusSetting.Position;
            TargetFocusObject.transform.localScale = TargetFocusSetting.Scale;

            Transform tf = TargetFocusObject.transform.Find("SlicedSprite (Target_Circle)");
            if (tf != null && tf.collider != null)
            {
                tf.collider.enabled = TargetFocusClick;
            }


            TargetPanelObject.transform.localPosition = TargetPanelSetting.Position;

            // Only the arrow child is scaled; the panel object itself is only moved.
            Transform tfArrow = TargetPanelObject.transform.Find("Tartget_panel/SlicedSprite (Target_Arrow)");
            tfArrow.localScale = TargetPanelSetting.Scale;


            TargetDragObject.transform.localPosition = TargetDragSetting.Position;

            TargetDragObjectRotScale.transform.localScale = TargetDragSetting.Scale;
            TargetDragObjectRotScale.transform.localEulerAngles = TargetDragSetting.Rotation;
        }

        // Example: OnDelaySeconds 1.5 shows "AllBlock" now, and the other OnObjects once Update
        // has counted 1.5 seconds down.
        CurrentOnDelayTime = OnDelaySeconds;
        if (OnDelaySeconds == 0.0f)
        {
            foreach (GameObject obj in OnObjects)
            {


                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
        }
        else
        {
            foreach (GameObject obj in OnObjects)
            {
                if (obj != null && obj.name == "AllBlock")
                {
                    obj.SetActive(true);
                }
            }
        }

        if (!isExternalLinker)
        {
            TutorialManager.Instance.ActivatedEventController(TutorialID);
        }

        // Enables the child of the same name under every cached TutorialExternalLinker; those
        // children see isExternalLinker and stop here.
        if (!isExternalLinker)
        {
            TutorialManager.Instance.CallExternalLikerActivate(TutorialID);
        }

        if (PauseBattle)
        {
            BattleSimulator.Instance.PauseBattleUpdate();
        }

        // Called last, after all blocking and notifications.
        if (EventActivation != null)
        {
            EventActivation.Activated();
        }
    }

    private void SetPopup(int idx)
    {
        // An index past the end hides the popup box and clears the text. Example: with two
        // entries, Activated shows 0, the first click shows 1 and the second click hides it.
        if (idx < PopupData.Length)
        {

            PopupUILabel.text = RPGMLocalization.instance.Get(7, PopupData[idx].PopupStringID);

            PopupUILabel.transform.parent.localPosition = PopupData[idx].PopupPosition;

            Transform tf = PopupUILabel.transform.parent.Find("panel");
            Vector3 vecScale = tf.localScale;
            // Only x and y come from PopupScale; z keeps the panel's current value.
            vecScale.x = PopupData[idx].PopupScale.x;
            vecScale.y = PopupData[idx].PopupScale.y;
            tf.localScale = vecScale;
        }
        else
        {
            PopupUILabel.transform.parent.gameObject.SetActive(false);
            PopupUILabel.text = string.Empty;
        }

    }

    private void Deactivated()
    {
        // Reverses Activated, then reports. Unlike activation, DeactivatedEventController is
        // called for external copies too.
        Debug.Log("### Deactivated");

        if (TargetCollider != null)
        {
            foreach (EventControllerTarget ctrl in TargetCollider)
            {
                if (ctrl.UseCollider && ctrl.TargetCollider != null)
                {
                    ctrl.TargetCollider.enabled = true;
                }
            }
        }

        if (TargetColliderLinker != null)
        {
            EventControllerTarget[] ExternTargetCollider = TargetColliderLinker.ExternTargetCollider;
            if (ExternTargetCollider != null)
            {
                foreach (EventControllerTarget ctrl in ExternTargetCollider)
                {
                    if (ctrl.UseCollider && ctrl.TargetCollider != null)
                    {
                        ctrl.TargetCollider.enabled = true;
                    }
                }
            }
        }

        // Cancels any pending retry before the named colliders are restored.
        bTryTargetColliderName = false;
        foreach (EventControllerTargetByName ctrl in TargetColliderName)
        {
            if (ctrl.TargetParent != null)
            {
                Transform tf = ctrl.TargetParent.transform.Find(ctrl.ChildName);
                if (tf != null && tf.collider != null)
                {
                    tf.collider.enabled = true;
                }
            }
        }

        if (GridDragBlock != null)
        {
            foreach (UIDraggablePanel ctrl in GridDragBlock)
            {
                if (ctrl != null)
                {
                    ctrl.enabled = true;
                }
            }
        }

        if (CameraToHold != null)
        {
            CameraToHold.scale.x = 2.0f;
        }

        foreach (GameObject obj in OffObjects)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }


        TutorialManager.Instance.DeactivatedEventController(TutorialID);

        if (!isExternalLinker)
        {
            TutorialManager.Instance.CallExternalLikerDeactivate(TutorialID);
        }

        if (PauseBattle)
        {
            BattleSimulator.Instance.ResumeBattleUpdate();
        }


        // Chaining happens only after Finished; a step disabled any other way only cleans up.
        if (wasFinished)
        {
            foreach (TutorialEventController ctrl in NextEventController)
            {
                ctrl.gameObject.SetActive(true);
            }

            // Update Tutorial Step.
            if (!string.IsNullOrEmpty(NextEventControllerID))
            {
                TutorialManager.Instance.SetTutorialStepByString(NextEventControllerID);
            }
        }
    }

    // Called when the object is restarted.
    private void ResolveDependency()
    {
        // Every dependency is looked up again by fixed path, so renaming or moving these children
        // under TutorialGuiObj breaks Activated and SetPopup.
        PopupUILabel = SceneManager.Instance.GetSceneInstance().TutorialGuiObj.transform.Find("Info/Info_Label").GetComponent<UILabel>();
        TargetFocusObject = SceneManager.Instance.GetSceneInstance().TutorialGuiObj.transform.Find("Tartget_Point").gameObject;
        TargetPanelObject = SceneManager.Instance.GetSceneInstance().TutorialGuiObj.transform.Find("Tartget_panel").gameObject;
        TargetDragObject = SceneManager.Instance.GetSceneInstance().TutorialGuiObj.transform.Find("Tartget_Drag").gameObject;
        TargetDragObjectRotScale = SceneManager.Instance.GetSceneInstance().TutorialGuiObj.transform.Find("Tartget_Drag/Tartget_Drag").gameObject;

        TutorialID = gameObject.name;

        EventActivation = transform.GetComponent<TutorialEventActivation>();

        TargetColliderLinker = transform.GetComponent<TargetColliderExternalLinker>();
    }

    void Awake()
    {
        // Called in every instance.
        ResolveDependency();

        // The object needs a parent here; a parent with TutorialExternalLinker marks it as an
        // external copy.
        if (transform.parent.GetComponent<TutorialExternalLinker>() != null)
        {
            isExternalLinker = true;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        ResolveDependency();

        state = EEventControllerState.Init;

        // Without an activation component the step becomes Active within this same OnEnable;
        // otherwise Update polls it each frame.
        if ((state == EEventControllerState.Init) && (EventActivation == null))
        {
            StartToActivate();
        }
    }

    private bool isShuttingDown = false;
    void OnApplicationQuit()
    {
        // Lets OnDisable during shutdown skip Deactivated and its calls into TutorialManager and
        // BattleSimulator.
        isShuttingDown = true;
    }

    private void OnDisable()
    {
        if (isShuttingDown == false)
        {
            // Only an Active step is cleaned up; one disabled while still in Init just stops.
            if (state == EEventControllerState.Active)
            {
                state = EEventControllerState.Inactive;

                Deactivated();
            }
        }

    }

    // Update is called once per frame
    public void Update()
    {
        if (state == EEventControllerState.Init)
        {
            TryToActivate();
        }
        else if (state == EEventControllerState.Active)
        {
            // 02_A처럼 ColliderName에 collider가 붙지 않음. 
            if (bTryTargetColliderName)
            {
                TryToTurnOffTargetColliderName();
            }

            // Panels are switched off every frame, so anything that re-enables them while the step
            // is active is overridden.
            if (this.GridDragBlock != null)
            {
                foreach (UIDraggablePanel ctrl in GridDragBlock)
                {
                    if (ctrl != null && ctrl.enabled)
                    {
                        ctrl.enabled = false;
                    }
                }
            }

            // Counts down only when a delay was set. When it reaches zero, the remaining OnObjects
            // are enabled once and the timer stays at 0.
            if (OnDelaySeconds > 0 && CurrentOnDelayTime > 0.0f)
            {
                CurrentOnDelayTime -= Time.deltaTime;
                if (CurrentOnDelayTime <= 0.0f)
                {
                    CurrentOnDelayTime = 0.0f;

                    foreach (GameObject obj in OnObjects)
                    {
                        if (obj != null && obj.activeSelf == false)
                        {
                            obj.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    private void StartToActivate()
    {
        if (state == EEventControllerState.Init)
        {
            Activated();
        }
    }

    private void TryToActivate()
    {
        // Needs both the Init state and an activation component that agrees; Update calls it every
        // Init frame.
        if ((state == EEventControllerState.Init) && (EventActivation != null)
            && EventActivation.ShouldActivate())
        {
            StartToActivate();
        }
    }

    public bool IsActive()
    {
        // Also requires activeInHierarchy, so a step under a disabled parent reports false even
        // when its state is Active.
        if (gameObject.activeInHierarchy && state == EEventControllerState.Active)
        {
            return true;
        }

        return false;
    }

    public void ForceFinish()
    {
        // The only path into Finished shown here.
        Finished();
    }

    public void Notify_OnClick()
    {
        // No upper bound; each click past the last popup just hides it again.
        PopupIndex++;
        SetPopup(PopupIndex);
    }
}
