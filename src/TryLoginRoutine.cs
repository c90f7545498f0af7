/*
 * Logs in with a trial account. When none is stored yet, it first requests one from the server and
 * saves it locally, then runs the try-login request.
 */
using UnityEngine;
using System.Collections;

public class TryLoginRoutine : LoginRoutineBase
{
	public override IEnumerator Run(System.Action successEvent, System.Action failureEvent)
	{
		WebLoginService webLoginService = WebLoginService.Inst;
		LoginAccountManager accounts = webLoginService.accounts;

		// With no stored trial account, a new one is requested. The server's sid and account fill
		// a new local entry, which is saved.
		if(accounts.HasTryAccount == false)
		{
			yield return StartCoroutine(webLoginService.HttpAddTryAccount());

			if(webLoginService.GetResponse_Success())
			{
				LoginAccount tempAccount = accounts.NewTryAccount();

				tempAccount.Sid = webLoginService.GetResponse_Sid();
				tempAccount.Account = webLoginService.GetResponse_Account();

				accounts.Save();
			}
			else
			{
				// yield break stops the routine here, so no login is tried after a failed account
				// request.
				failureEvent();
				yield break;
			}
		}

		LoginAccount tryAccount = accounts.TryAccount;

		// Only the account field of the stored trial account is sent to the try-login request.
		string keyID = tryAccount.Account;

		yield return StartCoroutine(webLoginService.HttpTryLogin(keyID));

		// This closes the loading window and reports the login result through the callbacks.
		WebLoginResult(webLoginService, successEvent, failureEvent);
	}	
}
