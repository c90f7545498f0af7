using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stargazer.Gacha
{
	/// <summary>
	/// The model camera of the kacha screen: each kacha machine type has its own model shower, made
	/// from the KachaModelShower asset when first needed, which shows the machine's partner, item or
	/// holy treasure under a spot of the UI.
	/// </summary>
	public class KachaCameraManager : MonoBehaviour
	{
		[SerializeField]
		private Camera modelCamera;

		private GameObject modelShowerPrefab;

		private Dictionary<int, KachaModelShower> showers = new Dictionary<int, KachaModelShower>();

		public Camera ModelCamera
		{
			get { return modelCamera; }
		}

		public Camera UICamera
		{
			get { return ViewManager.Inst.UI_Camera.GetComponent<Camera>(); }
		}

		public IEnumerator Initialize()
		{
			yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(typeof(KachaModelShower).Name, go => modelShowerPrefab = go));
		}

		public void Clear(int kachaType)
		{
			KachaModelShower shower;
			if (showers.TryGetValue(kachaType, out shower))
			{
				shower.Clear();
				shower.ClearHolyTreasure();
			}
		}

		public void ShowPartnerModel(int kachaType, PartnerData partnerData, Transform partnerRef, Transform paracleteRef)
		{
			GetShower(kachaType).ShowPartnerModel(partnerData, partnerRef, paracleteRef);
		}

		public void ShowItemModel(int kachaType, ItemData itemData, Transform partnerRef, Transform paracleteRef)
		{
			GetShower(kachaType).ShowItemModel(itemData, partnerRef, paracleteRef);
		}

		public void ShowHolyTreasureModel(int kachaType, ItemData holyData, Transform holyRef, Transform paracleteRef)
		{
			GetShower(kachaType).ShowHolyTreasureModel(holyData, holyRef, paracleteRef);
		}

		private KachaModelShower GetShower(int kachaType)
		{
			KachaModelShower shower;
			if (showers.TryGetValue(kachaType, out shower) == false)
			{
				shower = CreateUtils.CreateByPrefab<KachaModelShower>(modelShowerPrefab, modelCamera.transform);
				shower.name = "KachaModelShower" + kachaType;
				showers.Add(kachaType, shower);
			}
			return shower;
		}
	}
}
