/*
 * Shows a hallows popup. OpenByResources ignores null data, then reuses the live instance or
 * requests one through GetFrontView. OpenByScene stores the close callback and sets the name and
 * icon. It then shows either the special-effect block, built from the first exclusive buff group
 * entry, or the no-effect block, and opens through OpenWithoutFixPos.
 */
using UnityEngine;
using System;

public class KachaHolyWindow : FrontView
{
	private static KachaHolyWindow inst;

	private Action closeEndFunc;


	#region 【Variables】
	[Tooltip("聖器名稱")]
	public UILabel        HolyTreasureName;
	[Tooltip("聖器圖示")]
	public UITexture      HolyTreasureIcon;
	[Tooltip("無特殊效果物件")]
    public GameObject     NoEffectTop;
	[Tooltip("有特殊效果物件")]
    public GameObject     HaveEffectTop;
	[Tooltip("特效名稱")]
	public UILabel        SkillName;
	[Tooltip("特效描述")]
	public UILabel        SkillDescript;

	#endregion


	#region 【Methods】


	private void Awake()
	{
		inst = this;
	}


	public override void OnDestroy()
	{
		base.OnDestroy();
		inst = null;
	}


	/// <summary>
	/// 從【Resources】開啟【聖物彈窗】。
	/// </summary>
	public static void OpenByResources(HallowsData _holyData, System.Action _closeEndFunc = null)
	{
		if (_holyData == null)
		{
			return;
		}

		if (inst == null)
		{
			GetFrontView<KachaHolyWindow>(holyWindow =>
			{
				holyWindow.OpenByScene(_holyData, _closeEndFunc);
			});
		}
        else
		{
			inst.OpenByScene(_holyData, _closeEndFunc);
		}
	}

	private void OpenByScene(HallowsData _holyData, System.Action _closeEndFunc = null)
	{
		closeEndFunc = _closeEndFunc;
		GUIModule.SetupText(HolyTreasureName, _holyData.name);
		GUIModule.SetTexture(HolyTreasureIcon, _holyData.spriteName);
        // Needs a non-empty array and a non-null first entry; any later entries are never
        // displayed.
        if (_holyData.exclusiveBuffGroup != null && _holyData.exclusiveBuffGroup.Length > 0 &&
		    _holyData.exclusiveBuffGroup[0] != null)
        {
	        NoEffectTop.SetActive(false);
	        GUIModule.SetupText(SkillName, _holyData.exclusiveBuffGroup[0].buffId.name);
	        // Joins the group's description and the buff's own description with no separator.
	        GUIModule.SetupText(SkillDescript, _holyData.exclusiveBuffGroup[0].description + _holyData.exclusiveBuffGroup[0].buffId.description);
			HaveEffectTop.SetActive(true);
        }
        else
        {
            NoEffectTop.SetActive(true);
            HaveEffectTop.SetActive(false);
        }
		OpenWithoutFixPos();
	}

	#endregion
}
