/*
 * Shows a treasure's details in a single shared window. The static opener reuses the live instance
 * in inst or requests one through GetFrontView. OpenByScene then clears the icons and name, fills
 * the texture, name, buff text and partner portrait, and sets the job icon when the treasure has
 * an exclusive partner. It opens the view last, but the portrait loads through a coroutine and may
 * arrive after opening. Awake and OnDestroy keep inst tied to the live window.
 */
using UnityEngine;
using System;

/// <summary>
/// 專武資訊視窗
/// </summary>
public class TreasureDetailWindow : FrontView
{
    /// <summary>
    /// 專武視窗Singleton
    /// </summary>
    private static TreasureDetailWindow inst;

    [SerializeField]
    UISprite jobIcon;

    [SerializeField]
    UILabel treasureName;

    [SerializeField]
    UITexture treasureIcon;

    [SerializeField]
    UITexture heroIcon;

    [SerializeField]
    UILabel contentText;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        // Storing the instance lets later openers reuse this window.
        inst = this;
    }

    #region - Open By Resources -

    /// <summary>
    /// 開啟專武視窗（Prefab版本）
    /// </summary>
    /// <param name="_treasureData">Treasure data.</param>
    /// <param name="parent">Parent.</param>
    /// <param name="localPosition">Local position.</param>
    /// <param name="resFunc">Res func.</param>
    public static void OpenByResources(TreasureData _treasureData, Transform parent = null, Vector3? localPosition = null, Action<TreasureDetailWindow> resFunc = null)
    {
        if (_treasureData == null) { return; }

        if (inst == null)
        {
            // With no live window, filling and the callback wait for GetFrontView's callback.
            GetFrontView<TreasureDetailWindow>((treasureDetailWin) =>
                {
                    treasureDetailWin.OpenByScene(_treasureData, parent, localPosition);
                    if (resFunc != null)
                    {
                        resFunc(treasureDetailWin);
                    }
                });
        }
        else
        {
            inst.OpenByScene(_treasureData, parent, localPosition);
            if (resFunc != null)
            {
                resFunc(inst);
            }
        }
    }

    /// <summary>
    /// 場景開啟
    /// </summary>
    void OpenByScene(TreasureData _treasureData, Transform parent = null, Vector3? localPosition = null)
    {
        Init();
        SetTreasure(_treasureData);
        SetJobIcon(_treasureData);
        // Opened after filling so the view shows the treasure immediately.
        Open(parent, localPosition);
    }

    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        treasureIcon.mainTexture = null;

        // Both icons start disabled. SetTreasure re-enables the treasure icon, and SetJobIcon
        // enables the job icon only when there is an exclusive partner.
        treasureIcon.enabled = jobIcon.enabled = false;

        treasureName.text = string.Empty;
    }

    /// <summary>
    /// 設置專武
    /// </summary>
    void SetTreasure(TreasureData _treasureData)
    {
        GUIModule.SetTexture(treasureIcon, _treasureData.spriteName);
        treasureIcon.enabled = true;

        treasureName.text = _treasureData.name;
        //只有一組
        TreasureBuffGroupData buffData = _treasureData.exclusiveBuffGroup[0];
        // A null first buff group shows empty text; otherwise the group's description is followed
        // by its buff's description.
        contentText.text = (buffData != null) ? buffData.description + buffData.buffId.description : string.Empty;

        // Fallback portrait name used when the treasure has no exclusive partner.
        string partnerIconName = "ImgHeroIcon_000";
        PartnerData partnerData = _treasureData.exclusivePartner;

        if (partnerData != null)
        {
            partnerIconName = partnerData.icon;
        }
        // Started on this window's own coroutine runner, so the load is tied to this component and
        // ends if it is destroyed.
        StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(partnerIconName, (tex_) =>
            {
                heroIcon.mainTexture = tex_;
            }));
    }

    /// <summary>
    /// 顯示職業圖示，如果有的話
    /// </summary>
    void SetJobIcon(TreasureData _treasureData)
    {
        // Without an exclusive partner, the job icon stays disabled from Init.
        if (_treasureData.exclusivePartner != null)
        {
            jobIcon.spriteName = _treasureData.exclusivePartner.jobType.icon;
            jobIcon.enabled = true;
        }
    }

    /// <summary>
    /// 關閉
    /// </summary>
    public static void Close()
    {
        // Closing when no window is open does nothing.
        if (inst == null) { return; }
        inst.OnClose();
    }

    /// <summary>
    /// 當Destroy時，釋放inst
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clearing inst makes the next opener request a new window.
        inst = null;
    }
}
