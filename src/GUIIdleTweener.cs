/*
 * Plays the enabled punch tweens on position, rotation and scale each time accumulated time
 * reaches IdleTime. UpdateCondition, when set, gates whether time accumulates. ResetCondition,
 * when it returns true, zeroes the timer after that check.
 */
using UnityEngine;

public class GUIIdleTweener : MonoBehaviour 
{
	public float IdleTime;
	public float TweenTime;

	public bool PunchScale;
	public Vector3 ScaleAmount;

	public bool PunchRotate;
	public Vector3 RotateAmount;

	public bool PunchPosition;
	public Vector3 PositionAmount;

	// Delegate funcs
	public System.Func<bool> UpdateCondition;
	public System.Func<bool> ResetCondition;

	private float _timeElapsed;
	
	// Update is called once per frame
	protected void Update () 
	{
		if(UpdateCondition != null)
		{
			if(UpdateCondition())
			{
				_timeElapsed += Time.deltaTime;
			}
		}
		else
		{
			_timeElapsed += Time.deltaTime;
		}

		// For example, with IdleTime 3 the punches fire about every three seconds of counted time,
		// then the timer restarts at zero.
		if(_timeElapsed >= IdleTime)
		{
			if(PunchPosition)
			{
				iTween.PunchPosition(gameObject, PositionAmount, TweenTime);
			}
	
			if(PunchRotate)
			{
				iTween.PunchRotation(gameObject, RotateAmount, TweenTime);
			}

			if(PunchScale)
			{
				iTween.PunchScale(gameObject, ScaleAmount, TweenTime);
			}

			_timeElapsed = 0.0f;
		}

		if(ResetCondition != null)
		{
			if(ResetCondition())
			{
				_timeElapsed = 0.0f;
			}
		}
	}
}
