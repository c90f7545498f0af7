using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Makes a partner's model on its object, in place of the one made before, and hands it to
/// onCreateFinished once made.
/// </summary>
public class CreatePartnerModel : UIGetSaveData
{
	public Action<GameObject> onCreateFinished;

	GameObject model;

	public void SetData(long partnerId)
	{
		StartCoroutine(Create(TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(partnerId)));
	}

	public override void UpdateData()
	{
	}

	protected IEnumerator Create(PartnerData partnerData)
	{
		if (model != null)
		{
			Destroy(model);
		}
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<GameObject>(partnerData.model, prefab =>
		{
			model = CreateUtils.CreateByPrefab(prefab, transform, true);
			model.name = partnerData.model;
		}));
		if (onCreateFinished != null)
		{
			onCreateFinished(model);
		}
	}
}
