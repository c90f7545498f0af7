using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

namespace Stargazer.Gacha
{
	/// <summary>
	/// The kacha screen: lists the open kacha machines, keeps the CGs and models their pages show,
	/// and runs a draw: sends it, takes its cost and shows what came out.
	/// </summary>
	public class KachaSystem : View
	{
		public static KachaSystem Inst { get; private set; }

		public static KachaCameraManager KachaCameraManager { get; private set; }

		[SerializeField]
		private TeldatiaWrapContent kachaList;
		[SerializeField]
		private KachaCameraManager cameraManager;
		[SerializeField]
		private KachaDetailWindow kachaDetailWindow;
		[SerializeField]
		private KachaPartnerResult partnerResult;
		[SerializeField]
		private KachaItemResult itemResult;
		[SerializeField]
		private KachaTenResult tenResult;
		[SerializeField]
		private GameObject prevActivityImg;
		[SerializeField]
		private GameObject nextActivityImg;

		private int showIndex;

		private Dictionary<long, GameObject> cgPool = new Dictionary<long, GameObject>();
		private Dictionary<long, GameObject> modelPool = new Dictionary<long, GameObject>();
		private Dictionary<int, List<Transform>> equipmentCgPool = new Dictionary<int, List<Transform>>();

		public KachaDetailWindow KachaDetailWindow
		{
			get { return kachaDetailWindow; }
		}

		/// <summary>
		/// A ten draw of a shop coin machine holds a partner when the parameter sheet says so.
		/// </summary>
		public bool IsDefaultTenPartner
		{
			get { return ParameterData.Find(ParameterEnum.TRUE_DIAMOND_TENTURN_BONUS_TIMES) > 0; }
		}

		private void Awake()
		{
			Inst = this;
			KachaCameraManager = cameraManager;
		}

		protected override IEnumerator OnStart(object param)
		{
			IKachaService kachaService = dataModule.kachaService;
			kachaDetailWindow.gameObject.SetActive(false);
			CloseResult();

			KachaVerCheckPacketRes verRes = null;
			yield return View.SendPacketAndWait<KachaVerCheckPacketRes>(new KachaVerCheckPacket(), res => verRes = res, true);
			kachaService.SaveVersionPacketRes(verRes);

			// A new version replaces the stored machines.
			if (verRes.version != kachaService.GetKachaVersion())
			{
				KachaGetDataPacketRes dataRes = null;
				yield return View.SendPacketAndWait<KachaGetDataPacketRes>(new KachaGetDataPacket(), res => dataRes = res, true);
				kachaService.MergeKachaGetDataPacketRes(dataRes);
				kachaService.MergeKachaVerCheckPacketRes(verRes);
				kachaService.ClearData();
			}

			List<KachaDetail> machines = kachaService.GetKachaList();
			yield return StartCoroutine(cameraManager.Initialize());
			yield return StartCoroutine(LoadShowAssets(machines));
			kachaService.UpdateKachaFreeTimer();

			bool listed = false;
			kachaList.SetScrollList(typeof(KachaObject).Name, machines, 1, () => listed = true);
			while (listed == false)
			{
				yield return null;
			}
			UpdateModel();
			UpdateButtonActivityImg();
		}

		/// <summary>
		/// Loads the CG and the model of every partner the machines show, and the models of the
		/// holy treasures, into the pools. A partner without them stays out of the pools, so its
		/// machine's pages pass it by.
		/// </summary>
		private IEnumerator LoadShowAssets(List<KachaDetail> machines)
		{
			foreach (KachaDetail machine in machines)
			{
				foreach (PartnerData partner in machine.ShowPartnerDatas())
				{
					if (string.IsNullOrEmpty(partner.cgAssetId) || string.IsNullOrEmpty(partner.model))
					{
						continue;
					}
					if (cgPool.ContainsKey(partner.id) == false)
					{
						yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(partner.cgAssetId, go => AddToPool(cgPool, partner.id, go)));
					}
					if (modelPool.ContainsKey(partner.id) == false)
					{
						yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(partner.model, go => AddToPool(modelPool, partner.id, go)));
					}
				}
				foreach (ItemData item in machine.ShowEquipmentItemDatas().Where(x => x.type == Constants.ItemType.HOLY_TREASURE))
				{
					HallowsData holy = dataModule.holyTreasureService.GetHolyTreasureData(item.value);
					if (holy == null || modelPool.ContainsKey(item.id))
					{
						continue;
					}
					yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(holy.assetId, go => AddToPool(modelPool, item.id, go)));
					// The model showing the holy treasure with its partner is kept under the negated item id.
					yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(holy.assetShowId, go => AddToPool(modelPool, -item.id, go)));
				}
			}
		}

		private void AddToPool(Dictionary<long, GameObject> pool, long id, GameObject prefab)
		{
			if (prefab == null)
			{
				return;
			}
			GameObject go = CreateUtils.CreateByPrefab(prefab, transform);
			go.SetActive(false);
			pool[id] = go;
		}

		#region Pools

		public bool PeekCG(long partnerId)
		{
			return cgPool.ContainsKey(partnerId);
		}

		public GameObject GetCG(long partnerId)
		{
			return Take(cgPool, partnerId);
		}

		public void RecycleCG(long partnerId, GameObject cg)
		{
			Put(cgPool, partnerId, cg);
		}

		public bool PeekModel(long id)
		{
			return modelPool.ContainsKey(id);
		}

		public GameObject GetModel(long id)
		{
			return Take(modelPool, id);
		}

		public void RecycleModel(long id, GameObject model)
		{
			Put(modelPool, id, model);
		}

		/// <summary>
		/// The CGs of the partners of the job, as shown beside its equipment.
		/// </summary>
		public List<Transform> GetEquipmentCG(int jobType)
		{
			List<Transform> cgs;
			if (equipmentCgPool.TryGetValue(jobType, out cgs))
			{
				equipmentCgPool.Remove(jobType);
				return cgs;
			}
			cgs = new List<Transform>();
			foreach (PartnerData partner in dataModule.LoadSourceData<PartnerData>().Where(x => x.jobType != null && x.jobType.id == jobType))
			{
				GameObject cg = GetCG(partner.id);
				if (cg != null)
				{
					cgs.Add(cg.transform);
				}
			}
			return cgs;
		}

		public void RecycleEquipmentCG(int jobType, List<Transform> cgs)
		{
			foreach (Transform cg in cgs)
			{
				CreateUtils.SetParent(cg, transform);
				cg.gameObject.SetActive(false);
			}
			equipmentCgPool[jobType] = cgs;
		}

		private GameObject Take(Dictionary<long, GameObject> pool, long id)
		{
			GameObject go;
			if (pool.TryGetValue(id, out go))
			{
				pool.Remove(id);
			}
			return go;
		}

		private void Put(Dictionary<long, GameObject> pool, long id, GameObject go)
		{
			CreateUtils.SetParent(go.transform, transform);
			go.SetActive(false);
			pool[id] = go;
		}

		#endregion

		#region Machines

		private IEnumerable<KachaObject> KachaObjects
		{
			get { return kachaList.GetItemList().Cast<KachaObject>(); }
		}

		private void UpdateModel()
		{
			foreach (KachaObject kachaObject in KachaObjects)
			{
				kachaObject.UpdateModel();
			}
		}

		public void OnPrevClick()
		{
			ShowMachine(showIndex - 1);
		}

		public void OnNextClick()
		{
			ShowMachine(showIndex + 1);
		}

		private void ShowMachine(int index)
		{
			showIndex = Mathf.Clamp(index, 0, Mathf.Max(0, dataModule.kachaService.GetKachaList().Count - 1));
			kachaList.MoveAt(showIndex);
			UpdateModel();
			UpdateButtonActivityImg();
		}

		public void UpdateRankAfterKacha()
		{
			foreach (KachaObject kachaObject in KachaObjects)
			{
				kachaObject.UpdateRankData();
			}
		}

		/// <summary>
		/// Marks the previous and next buttons when a machine that way runs an activity.
		/// </summary>
		public void UpdateButtonActivityImg()
		{
			List<KachaDetail> machines = dataModule.kachaService.GetKachaList();
			prevActivityImg.SetActive(machines.Take(showIndex).Any(x => dataModule.kachaService.IsShowActivity(x)));
			nextActivityImg.SetActive(machines.Skip(showIndex + 1).Any(x => dataModule.kachaService.IsShowActivity(x)));
		}

		#endregion

		#region Draw

		/// <summary>
		/// Sends the draw; on success the cost is taken from the bag, the results go to the
		/// services and are shown, then kachaStartResponse runs. A refused draw runs
		/// kachaErrorResponse with the server's error code.
		/// </summary>
		public void StartKacha(KachaDetail kachaDetail, int kachaType, long costItemId, int cost, Action kachaStartResponse, Action<int> kachaErrorResponse)
		{
			KachaPacket packet = new KachaPacket() { id = kachaDetail.id, type = kachaType };
			View.SendPacketToServer<KachaPacketRes>(packet, res =>
			{
				if (res.errorCode != 0)
				{
					NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), res.errorCode);
					kachaErrorResponse(res.errorCode);
					return;
				}

				if (cost > 0)
				{
					dataModule.bagService.RemoveItemByItemId(costItemId, cost);
				}
				if (kachaType == KachaService.KACHA_TYPE_FREE)
				{
					kachaDetail.nextFreeDrawTime = res.nextFreeDrawTime;
				}
				dataModule.kachaService.MergeKachaPacketRes(res, kachaDetail.kachaType);
				dataModule.kachaService.UpdateKachaFreeTimer();

				ShowResult(res, kachaType);
				kachaStartResponse();
			}, true);
		}

		private void CloseResult()
		{
			partnerResult.Close();
			itemResult.Close();
			tenResult.Close();
		}

		private void ShowResult(KachaPacketRes res, int kachaType)
		{
			CloseResult();

			if (kachaType == KachaService.KACHA_TYPE_TEN)
			{
				tenResult.ShowResult(res);
				tenResult.OpenTouchTip();
				return;
			}

			KachaResult result = res.kachaResultList.FirstOrDefault();
			if (result == null)
			{
				return;
			}
			if (result.partner != null)
			{
				partnerResult.ShowPartner(result.partner, result.everGet == 0);
				partnerResult.OpenTouchTip();
			}
			else
			{
				itemResult.ShowItem(result.itemAmount, result.everGet == 0);
				itemResult.OpenTouchTip();
			}
		}

		#endregion

		protected override void OverrideOnDestroy()
		{
			dataModule.kachaService.RemoveAllUpdateActivityEvent();
			Inst = null;
			KachaCameraManager = null;
		}
	}
}
