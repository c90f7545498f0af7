/*
 * Reparents the given CG transforms under this object and hides them, then a coroutine shows one
 * at a time, switching every two seconds; ShowCgs stops any earlier rotation first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the CGs of the partners of an equipment's job under this object, one after another.
/// </summary>
public class KachaEquipmentPartnerCgAnim : MonoBehaviour
{
	private const float CHANGE_CG_SEC = 2f;

	private List<Transform> cgs;
	private Coroutine rotateCoroutine;

	public void ShowCgs(List<Transform> _cgs)
	{
		StopRotate();
		cgs = _cgs;
		foreach (Transform cg in cgs)
		{
			CreateUtils.SetParent(cg, transform, Vector3.zero);
			cg.gameObject.SetActive(false);
		}
		rotateCoroutine = StartCoroutine(Rotate());
	}

	public void StopRotate()
	{
		if (rotateCoroutine != null)
		{
			StopCoroutine(rotateCoroutine);
			rotateCoroutine = null;
		}
		cgs = null;
	}

	private IEnumerator Rotate()
	{
		// An empty list ends the coroutine at once; with three CGs the shown index runs 0, 1, 2, 0
		// and on.
		for (int i = 0; cgs.Count > 0; i = (i + 1) % cgs.Count)
		{
			for (int j = 0; j < cgs.Count; j++)
			{
				cgs[j].gameObject.SetActive(j == i);
			}
			yield return new WaitForSeconds(CHANGE_CG_SEC);
		}
	}
}
