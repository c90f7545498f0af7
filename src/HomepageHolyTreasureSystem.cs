/*
 * Home-page browser listing every owned holy treasure. Opening records the list layer on the
 * entrance and builds a batched icon texture once, behind a loading animation. CreateHolyTreasure
 * then grows or shrinks a pool of rows to match the treasure count and fills them in
 * holyTreasureId order. Clicking a row opens one of two info windows. Partner assignment is handed
 * to SelectPartnerForHolyTreasureWindow, which calls UpdateSpecificHolyTreasureUser back to
 * refresh affected rows.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;

public class HomepageHolyTreasureSystem : MonoBehaviour
{
	/// <summary>
	/// Built on the first opening only; LoadDBTexture skips rebuilding while it is set.
	/// </summary>
	private DynamicBatchingTexture dbTexture;
	
	[SerializeField]
	private GameObject singleHomepageHolyTreasureObject;
	[SerializeField]
	private HolyTreasureFunctionWindow holyTreasureFunctionWindow;
	[SerializeField]
	private HolyTreasureFunctionWindow holyTreasureFunctionWindow_NoBuff;
	[SerializeField]
	private SelectPartnerForHolyTreasureWindow selectPartnerForHolyTreasureWindow;
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private UIGrid treasureGrid;
	
	private TreasureSystemEntrance treasureSystemEntrance;
	
	/// <summary>
	/// Sid of the treasure whose info is open, or -1; a repeat click on the same sid is ignored.
	/// </summary>
	private int currentSelectedHolyTreasureSID = -1;
	
	private int specificTreasureSID = -1;
	
	/// <summary>
	/// Row pool reused by index; rows are not tied to a treasure until SetTreasure.
	/// </summary>
	private List<SingleHomepageHolyTreasureUI> singleHolyTreasureUIs = new List<SingleHomepageHolyTreasureUI>();
	
	public void OpenHolyTreasureSystem(TreasureSystemEntrance treasureSystemEntrance_)
	{
		treasureSystemEntrance = treasureSystemEntrance_;
		treasureSystemEntrance.currentTreasureLayerEnum = TreasureSystemEntrance.TreasureLayerEnum.holyTreasureList;
		
		gameObject.SetActive(true);
		
		// Started on ViewManager.Inst rather than on this component, so the coroutine belongs to
		// that object.
		ViewManager.Inst.StartCoroutine(LoadDBTexture());
	}
	
	private IEnumerator LoadDBTexture()
	{
		if (dbTexture == null)
		{
			LoadingAnimation.Open(LoadingAnimationType.NoMask);

			List<string> iconNames = new List<string>();
			iconNames.AddRange(TeldatiaModuleManager.dataModule.holyTreasureService.HolyTreasures.Select(x => x.detail.spriteName).ToList());
			
			yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.guiModule.CreateDynamicBatchingTexture(iconNames.ToArray(), 
				(tex_) => {
					dbTexture = tex_;	
				}));
		}
		// Whether or not the texture was just built, the rows are created after this point.
		LoadingAnimation.Close();
		CreateHolyTreasure();
	}
	
	private void CreateHolyTreasure()
	{
		List<Packet.HolyTreasure> holyTreasures = new List<Packet.HolyTreasure>();
		holyTreasures.AddRange(TeldatiaModuleManager.dataModule.holyTreasureService.HolyTreasures);

		// 檢查物件長度是否和資料的長度相符合
		if (holyTreasures.Count != singleHolyTreasureUIs.Count)
		{
			// Example: 5 treasures and 3 rows creates 2 rows; 2 treasures and 5 rows destroys 3
			// from the front. Every row is reassigned below, so which ones go does not matter.
			if (holyTreasures.Count > singleHolyTreasureUIs.Count)
			{
				int newLength = holyTreasures.Count - singleHolyTreasureUIs.Count;
				for (int i = 0; i < newLength; i++)
				{
					GameObject newHomepageHolyTreasureObject = Instantiate(singleHomepageHolyTreasureObject) as GameObject;
					SingleHomepageHolyTreasureUI newSingleHolyTreasureUI = newHomepageHolyTreasureObject.GetComponent<SingleHomepageHolyTreasureUI>();
					
					singleHolyTreasureUIs.Add(newSingleHolyTreasureUI);
		
					newHomepageHolyTreasureObject.transform.parent = treasureGrid.transform;
					newHomepageHolyTreasureObject.transform.localScale = Vector3.one;
				}
			}
			else
			{
				int removeLength = singleHolyTreasureUIs.Count - holyTreasures.Count;
				for (int i = 0; i < removeLength; i++)
				{
					DestroyImmediate(singleHolyTreasureUIs[0].gameObject);
					singleHolyTreasureUIs.Remove(singleHolyTreasureUIs[0]);
				}
			}
		}

		// 根據id羅列顯示
		holyTreasures = holyTreasures.OrderBy(x => x.holyTreasureId).ToList();
		for (int i = 0; i < holyTreasures.Count; i++)
			singleHolyTreasureUIs[i].SetTreasure(holyTreasures[i], this);
		
		treasureGrid.Reposition();
		scrollView.ResetPosition();
	}

	public void CloseHomepageHolyTreasureSystem()
	{
		holyTreasureFunctionWindow.CloseHolyTreasureInfo();
		
		// Marks every owned treasure's IsNew as false before hiding the panel.
		List<Packet.HolyTreasure> holyTreasures = TeldatiaModuleManager.dataModule.holyTreasureService.HolyTreasures;
		for (int i = 0; i < holyTreasures.Count; i++)
			holyTreasures[i].IsNew = false;
		
		gameObject.SetActive(false);
	}
	
	public void ClearHolyTreasureInfo()
	{
		holyTreasureFunctionWindow.CloseHolyTreasureInfo();
		holyTreasureFunctionWindow_NoBuff.CloseHolyTreasureInfo();
	}
	
	// 點選寶物
	public void HolyTreasureSelected(int holyTreasureSid_)
	{
		// Opening a new sid moves the entrance to the info layer and picks the window by the same
		// buff test used elsewhere.
		if (currentSelectedHolyTreasureSID == holyTreasureSid_)
			return;	
		
		currentSelectedHolyTreasureSID = holyTreasureSid_;
		treasureSystemEntrance.currentTreasureLayerEnum = TreasureSystemEntrance.TreasureLayerEnum.holyTreasureInfo;
		Packet.HolyTreasure holyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(currentSelectedHolyTreasureSID);
		if (holyTreasure.detail.exclusiveBuffGroup == null || holyTreasure.detail.exclusiveBuffGroup.Length <= 0 ||
			holyTreasure.detail.exclusiveBuffGroup[0].buffId == null)
		{
			holyTreasureFunctionWindow_NoBuff.OpenTreasureInfo(currentSelectedHolyTreasureSID);
			holyTreasureFunctionWindow.gameObject.SetActive(false);
		}
		else
		{
			holyTreasureFunctionWindow.OpenTreasureInfo(currentSelectedHolyTreasureSID);
			holyTreasureFunctionWindow_NoBuff.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Refreshes the selected treasure's row, then clears the selection so the next click on that
	/// treasure opens its info again.
	/// </summary>
	public void UpdateSpecificHolyTreasureUser()
	{
		UpdateSpecificHolyTreasureUser(currentSelectedHolyTreasureSID);
		currentSelectedHolyTreasureSID = -1;
	}
	
	public void UpdateSpecificHolyTreasureUser(int holyTreasureSid_)
	{
		// Finds the row by treasure id; no match, such as a sid of -1, does nothing.
		SingleHomepageHolyTreasureUI singleHolyTreasureUI = singleHolyTreasureUIs.FirstOrDefault(x => x.HOLY_TREASURE.id == holyTreasureSid_);
		if (singleHolyTreasureUI != null)
			singleHolyTreasureUI.UpdateTreasureUser();
	}
	
	public void OpenSelectPartnerWindow(Packet.HolyTreasure holyTreasure_, HolyTreasureFunctionWindow holyTreasureFunctionWindow_)
	{
		// Opens the partner picker, passing the info window so it can refresh that window after a
		// change.
		selectPartnerForHolyTreasureWindow.OpenByScene (null, Vector3.zero, holyTreasure_, holyTreasureFunctionWindow_);
	}
	
	public DynamicBatchingTexture GetDBTexture()
	{
		return dbTexture;
	}
}
