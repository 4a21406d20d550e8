using UnityEngine;

[AddComponentMenu("RPGM/Tutorial/External Linker")]
public class TutorialExternalLinker : MonoBehaviour
{

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        TutorialManager.Instance.FindExternalLinker();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
