using System;
using UnityEngine;

// Settings of a tutorial step (TutorialEventController), saved with the step object.
// Values, so that a step whose setting was never filled still reads zeros.

// A collider turned off while the step is active (only when UseCollider), and on again after it.
[Serializable]
public struct EventControllerTarget
{
    public bool UseCollider;
    public Collider TargetCollider;
}

// Same, for a target found by name under TargetParent (it may appear later: a grid item, a popup button).
[Serializable]
public struct EventControllerTargetByName
{
    public GameObject TargetParent;
    public string ChildName;
}

// Local position and scale of a pointer object (target point, target panel arrow).
[Serializable]
public struct EventControllerPosScale
{
    public Vector3 Position;
    public Vector3 Scale;
}

// Local position, scale and rotation (euler angles) of the drag pointer.
[Serializable]
public struct EventControllerPosScaleRot
{
    public Vector3 Position;
    public Vector3 Scale;
    public Vector3 Rotation;
}

// One text of the step's info popup: the string key (tutorial string table), where the popup sits and the size of its panel.
[Serializable]
public struct EventControllerPopupData
{
    public string PopupStringID;
    public Vector3 PopupPosition;
    public Vector2 PopupScale;
}
