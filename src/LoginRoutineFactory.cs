using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the login routine of a login type on an object of its own, which goes when the routine ends. The platform
/// sign-ins (Facebook, Google, Game Center) need their SDKs, which this build has not: they fail.
/// </summary>
public static class LoginRoutineFactory
{
	public static void Start(LoginType loginType, System.Action successEvent, System.Action failureEvent)
	{
		LoginRoutineBase routine;
		switch (loginType)
		{
		case LoginType.Try:
			routine = new GameObject("TryLoginRoutine").AddComponent<TryLoginRoutine>();
			break;
		case LoginType.Register:
			routine = new GameObject("RegisterLoginRoutine").AddComponent<RegisterLoginRoutine>();
			break;
		default:
			failureEvent();
			return;
		}
		routine.StartCoroutine(Run(routine, successEvent, failureEvent));
	}

	static IEnumerator Run(LoginRoutineBase routine, System.Action successEvent, System.Action failureEvent)
	{
		yield return routine.Run(successEvent, failureEvent);
		Object.Destroy(routine.gameObject);
	}
}
