/*
 * Base for coroutine login routines: subclasses override Run to perform a login, and
 * WebLoginResult turns the service's latest response into session data and a callback.
 */
using UnityEngine;
using System.Collections;

public class LoginRoutineBase : MonoBehaviour
{
	public virtual IEnumerator Run(System.Action successEvent, System.Action failureEvent)
	{
		yield break;
	}
	
	protected void WebLoginResult(WebLoginService webLoginService, System.Action successEvent, System.Action failureEvent)
	{
		LogoLoadingWindow.Close();
		
		// On success, the sid, token and not-check flag are copied into the static LoginData
		// before successEvent runs, so the callback can read them.
		if(webLoginService.GetResponse_Success())
		{
			LoginData.sid = webLoginService.GetResponse_Sid();
			LoginData.token = webLoginService.GetResponse_Token();
			LoginData.isNotCheck = webLoginService.GetResponse_NotCheck();
			successEvent();
		}
		else
		{
			failureEvent();
		}
	}
}
