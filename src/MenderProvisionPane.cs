using System.Collections;
using UnityEngine;

/// <summary>
/// The terms of use (Config.TermsURL), shown before the sign-in; agreeing to them goes on.
/// </summary>
public class MenderProvisionPane : MonoBehaviour
{
	public UILabel termsText;

	System.Action agreeEvent;

	public void Show(System.Action onAgree)
	{
		agreeEvent = onAgree;
		gameObject.SetActive(true);
		StartCoroutine(LoadTerms());
	}

	IEnumerator LoadTerms()
	{
		using (var www = new WWW(Config.TermsURL))
		{
			yield return www;
			termsText.text = string.IsNullOrEmpty(www.error) ? www.text : "Cannot download " + Config.TermsName + ".";
		}
	}

	public void OnClick_Agree()
	{
		gameObject.SetActive(false);
		agreeEvent();
	}
}
