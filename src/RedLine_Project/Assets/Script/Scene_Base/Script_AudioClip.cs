/*
 * Plays PlayClip once through SceneManager when the component starts, and does nothing when no
 * clip is assigned.
 */
using UnityEngine;

[AddComponentMenu("RPGM/AudioClip")]
public class Script_AudioClip : MonoBehaviour
{
	public AudioClip PlayClip = null;

	void Awake()
	{

	}
	
	void Start()
	{
		if (PlayClip != null)
		{
			SceneManager.Instance.OnPlaySoundByAuioClip(PlayClip);
		}
	}
	
	public void Stop()
	{
		
	}
	
	void Update()
	{
	}
}
