/*
 * Polls every half second once enabled. When the particle system and its children have finished,
 * it either deactivates or destroys the GameObject, then stops polling.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	private void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	private IEnumerator CheckIfAlive()
	{
		while (true)
		{
            yield return new WaitForSeconds(0.5f);
			
            if (!this.particleSystem.IsAlive(true)) {
				if (OnlyDeactivate) {
					gameObject.SetActive(false);
				}
				else {
					Destroy(gameObject);
				}
				break;
			}
		}
	}
}
