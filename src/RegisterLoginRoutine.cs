/*
 * Logs in with the stored register account's credentials, then saves the account data only when
 * that login succeeds.
 */
using UnityEngine;
using System.Collections;

public class RegisterLoginRoutine : LoginRoutineBase 
{
	public override IEnumerator Run(System.Action successEvent, System.Action failureEvent)
	{
		WebLoginService webLoginService = WebLoginService.Inst;
		LoginAccount account = webLoginService.accounts.RegisterAccount;
		
		string keyID = account.Account;
		string password = account.Password;

		// Waits for the HTTP login to finish so that its response is ready for WebLoginResult.
		yield return StartCoroutine(webLoginService.HttpLogin(keyID, password));
		
		// Wraps successEvent so the accounts are saved before the caller's callback runs.
		System.Action _successEvent = ()=>{
			WebLoginService.Inst.accounts.Save();
			successEvent();
		};

		System.Action _failureEvent = ()=>{
			failureEvent();
		};

		WebLoginResult(webLoginService, _successEvent, _failureEvent);
	}
}
