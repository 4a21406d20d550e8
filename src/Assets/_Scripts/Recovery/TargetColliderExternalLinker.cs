using System.Collections.Generic;
using UnityEngine;

// Links a tutorial step to colliders in another scene (CardBack, ChattingScene ... loaded additively), which the step
// cannot reference directly: each is named by its object path (GameObject.Find) and looked up when the step reads them.
[AddComponentMenu("RPGM/Tutorial/Target Collider External Linker")]
public class TargetColliderExternalLinker : MonoBehaviour
{
    public string[] TargetPaths;

    public EventControllerTarget[] ExternTargetCollider
    {
        get
        {
            List<EventControllerTarget> targets = new List<EventControllerTarget>();
            if (TargetPaths != null)
            {
                foreach (string path in TargetPaths)
                {
                    GameObject obj = string.IsNullOrEmpty(path) ? null : GameObject.Find(path);
                    if (obj != null && obj.transform.collider != null)
                    {
                        EventControllerTarget target = new EventControllerTarget();
                        target.UseCollider = true;
                        target.TargetCollider = obj.transform.collider;
                        targets.Add(target);
                    }
                }
            }
            return targets.ToArray();
        }
    }
}
