/*
 * The Start coroutine hides the UIRect, waits FadeInDelay, and tweens alpha to 1 over FadeInTime.
 * It then waits FadeInTime plus FadeOutDelay and tweens alpha back to 0 over FadeOutTime, once per
 * component.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIRect))]
public class GUIFadeInOut : MonoBehaviour
{
	public float FadeInDelay;
	public float FadeInTime;
	public float FadeOutDelay;
	public float FadeOutTime;

	public IEnumerator Start()
	{
		UIRect rect = GetComponent<UIRect>();
		rect.alpha = 0.0f;
		
		yield return new WaitForSeconds(FadeInDelay);
		TweenAlpha.Begin(rect.gameObject, FadeInTime, 1.0f, 0.0f);
		yield return new WaitForSeconds(FadeInTime);
		yield return new WaitForSeconds(FadeOutDelay);
		TweenAlpha.Begin(rect.gameObject, FadeOutTime, 0.0f, 0.0f);
	}
}
