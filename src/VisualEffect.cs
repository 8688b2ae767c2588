/*
 * Describes an effect that runs as a coroutine. It waits StartDelay, spawns the prefab, fires the
 * optional sound event, then waits EndDelay, so a caller yielding on it resumes only after both
 * delays.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class VisualEffect
{
    public GameObject Prefab;
    public Transform Parent;
    public float StartDelay;
    public float EndDelay;
	public string SoundEvent;

    public IEnumerator Run()
    {
        if (StartDelay > 0)
        {
            yield return new WaitForSeconds(StartDelay);
        }
		// With a parent, the effect spawns at the parent's position and rotation and is attached
		// to it; without one, it spawns unparented at the world origin.
		if (Parent != null)
		{
			var fx = Object.Instantiate(Prefab, Parent.position, Parent.rotation) as GameObject;
			if (fx != null)
			{
				fx.transform.parent = Parent;
			}
		}
		else
		{
			Object.Instantiate(Prefab, Vector3.zero, Quaternion.identity);
		}

		if (!string.IsNullOrEmpty(SoundEvent))
		{
			PlaySoundTrigger.PlaySoundEvent(SoundEvent);
		}

		// Nothing is destroyed after EndDelay; this wait only holds back the caller.
		if (EndDelay > 0)
        {
            yield return new WaitForSeconds(EndDelay);
        }        
    }

    /// <summary>
    /// Runs the same sequence at the given pose, always unparented and ignoring Parent.
    /// </summary>
    public IEnumerator Run(Vector3 pos, Quaternion rot)
    {
        if (StartDelay > 0)
        {
            yield return new WaitForSeconds(StartDelay);
        }

		Object.Instantiate(Prefab, pos, rot);
		
		if (!string.IsNullOrEmpty(SoundEvent))
		{
			PlaySoundTrigger.PlaySoundEvent(SoundEvent);
		}
        
		if (EndDelay > 0)
        {
            yield return new WaitForSeconds(EndDelay);
        }        
    }
}
