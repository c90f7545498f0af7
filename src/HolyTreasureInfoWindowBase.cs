/*
 * Fills a panel for one owned holy treasure, showing either an icon texture or a loaded 3D model
 * under a camera, plus its name, first exclusive buff, current user and usage text.
 * OpenTreasureInfo picks the display mode, and both paths call NotCreateModelUpdateTreasureInfo,
 * the model path after its load. That method re-reads the treasure from the service, writes the
 * texts, then calls UpdateUser and the virtual UpdateButton that subclasses override. The cached
 * holyTreasure field both records what is shown and blocks reloading the same id until
 * ClearHolyTreasureInfo resets it.
 */
using Packet;
using UnityEngine;
using System.Collections;

/// <summary>
/// 聖器資訊框
/// </summary>
public class HolyTreasureInfoWindowBase : MonoBehaviour
{
    /// <summary>
    /// 聖物顯示形式
    /// </summary>
    private enum TreasureShowTypeEnum
    {
        texture = 0,    //以圖片顯示
        model = 1       //以模型顯示
    }
    /// <summary>
    /// 寶物顯示形式
    /// </summary>
    [SerializeField]
    private TreasureShowTypeEnum treasureShowType;

    /// <summary>
    /// 聖器資訊
    /// </summary>
    protected HolyTreasure holyTreasure;

    /// <summary>
    /// 聖器Icon
    /// </summary>
    [SerializeField]
    private UITexture holyTreasureIcon;

    /// <summary>
    /// 聖器名稱
    /// </summary>
    [SerializeField]
    private UILabel holyTreasureName;

    /// <summary>
    /// 建立聖器模型位置
    /// </summary>
    [SerializeField]
    private Vector3 createHolyTreasureModelPos;

    /// <summary>
    /// 聖器模型生成位置
    /// </summary>
    [SerializeField]
    private Camera holyTreasureModelCamera;

    /// <summary>
    /// 聖器模型物件
    /// </summary>
    private GameObject holyTreasureModel = null;

    /// <summary>
    /// 載入聖器模型中的協程
    /// </summary>
    private Coroutine loadTreasureModelCoroutine;

    /// <summary>
    /// 聖器附加的Buff
    /// </summary>
    [SerializeField]
    private UILabel buffName;

    /// <summary>
    /// 聖器buff說明
    /// </summary>
    [SerializeField]
    private UILabel buffIntro;

    /// <summary>
    /// 尚未存在buff說明
    /// </summary>
    [SerializeField]
    private GameObject noBuffHint;

    /// <summary>
    /// 聖器穿戴使用者
    /// </summary>
    [SerializeField]
    private UITexture userIcon;

    /// <summary>
    /// 聖器使用狀態
    /// </summary>
    [SerializeField]
    private UILabel useState;

    /// <summary>
    /// 聖器資訊
    /// </summary>
    public void OpenTreasureInfo(int holyTreasureSId_)
    {
        // Reopening the treasure already shown does nothing, so updating it needs
        // NotCreateModelUpdateTreasureInfo or a clear first.
        if(holyTreasure != null && holyTreasureSId_ == holyTreasure.id)
            return;

        // The previous model is destroyed before the new treasure is read, so the load below
        // starts with no model and is not skipped.
        if(holyTreasureModel != null)
        {
            DestroyImmediate(holyTreasureModel.gameObject);
            holyTreasureModel = null;
        }

        holyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(holyTreasureSId_);

        gameObject.SetActive(true);
        if (treasureShowType == TreasureShowTypeEnum.model)
        {
            // Only one model load runs at a time, because a newer open stops the older load before
            // it can finish.
            if (loadTreasureModelCoroutine != null)
                StopCoroutine(loadTreasureModelCoroutine);
            loadTreasureModelCoroutine = StartCoroutine(LoadTreasureModel());
        }
        else
        {
            // In texture mode the icon arrives asynchronously, while the texts are filled right
            // away.
            StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(holyTreasure.detail.spriteName, delegate (Texture2D tex_) {
                holyTreasureIcon.mainTexture = tex_;
            }));
            NotCreateModelUpdateTreasureInfo(holyTreasureSId_);
        }
    }

    /// <summary>
    /// 載入聖器模型
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadTreasureModel()
    {
        HallowsData holyTreasureData_ = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureData(holyTreasure.holyTreasureId);
        // The id is captured when the load starts, so a callback that arrives after another
        // treasure was opened can be recognised as stale.
        int loadingId_ = holyTreasure.id;

        if (holyTreasureData_ != null && holyTreasureModel == null)
        {
            yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(holyTreasureData_.assetShowId, delegate (GameObject prefab)
            {
                // A missing prefab, an existing model or a different treasure now shown leaves no new model, but the text is still updated after the load.
                if (prefab == null || holyTreasureModel != null || holyTreasure == null || holyTreasure.id != loadingId_)
                    return;

                holyTreasureModel = CreateUtils.CreateByPrefab(prefab, holyTreasureModelCamera.gameObject.transform, true);

                if (holyTreasureModel == null)
                {
                    TeldatiaDebug.Log("沒載到聖器物件 : " + holyTreasureData_.assetId);
                    return;
                }
                holyTreasureModel.transform.localPosition = createHolyTreasureModelPos;
                holyTreasureModel.AddComponent<TreasureRotation>();
            }));
        }

        // The handle is cleared before the texts refresh, and the texts refresh whether or not a
        // model appeared.
        loadTreasureModelCoroutine = null;
        NotCreateModelUpdateTreasureInfo(holyTreasure.id);
    }

    /// <summary>
    /// 更新聖器資訊(不建立模型)
    /// </summary>
    protected void NotCreateModelUpdateTreasureInfo(int holyTreasureSId_)
    {
        // The treasure is re-read from the service by id each time, so changes such as an unequip
        // show up here.
        holyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(holyTreasureSId_);
        HallowsData holyTreasureData_ = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureData(holyTreasure.holyTreasureId);

        // The no-buff hint is hidden first and shown again only in the branch with no exclusive
        // buff.
        if(noBuffHint != null)
            noBuffHint.SetActive(false);

        //沒有聖器
        if (holyTreasureData_ == null)
        {
            holyTreasureName.text = string.Empty;

            if(buffName != null)
                buffName.text = string.Empty;

            if(buffIntro != null)
                buffIntro.text = string.Empty;

            // Returning here skips UpdateUser and UpdateButton, so the user area and buttons keep
            // their previous state when no data exists.
            return;
        }

        holyTreasureName.text = holyTreasureData_.name;

        //聖器專屬能力buff
        if(holyTreasureData_.exclusiveBuffGroup != null && holyTreasureData_.exclusiveBuffGroup.Length > 0)
        {
            if (buffName != null)
                buffName.text = holyTreasureData_.exclusiveBuffGroup[0].buffId.name;
            if (buffIntro != null)
                buffIntro.text = holyTreasureData_.exclusiveBuffGroup[0].description + holyTreasureData_.exclusiveBuffGroup[0].buffId.description;
        }
        else{
            if (buffName != null)
                buffName.text = string.Empty;
            if (buffIntro != null)
                buffIntro.text = string.Empty;
            
            if(noBuffHint != null)
                noBuffHint.SetActive(true);
        }

        // The user display updates first, then the subclass button hook runs, so both work from
        // the freshly read treasure.
        UpdateUser();
        UpdateButton();
    }

    /// <summary>
    /// 更新使用者
    /// </summary>
    public void UpdateUser()
    {
        // Panels without user widgets skip this step entirely.
        if (userIcon == null || useState == null)
            return;

        // The defaults describe an unused treasure and are replaced with the partner's icon and
        // the in-use text when a user exists.
        string spriteName = "ImgHeroIcon_000";
        string holyTreasureUseState = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_USE_STATE_NOONE_USE);
        Partner partner = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(holyTreasure.id);

        if (partner != null)
        {
            spriteName = partner.detail.icon;
            holyTreasureUseState = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_USE_STATE_USING);
        }

        // The icon load runs on ViewManager.Inst rather than on this component, so starting it
        // does not depend on this panel being active.
        ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(spriteName, delegate (Texture2D tex_) {
            userIcon.mainTexture = tex_;
        }));

        useState.text = holyTreasureUseState;
    }

    /// <summary>
    /// 關閉聖器資訊介面
    /// </summary>
    public void CloseHolyTreasureInfo()
    {
        ClearHolyTreasureInfo();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 清除聖器資訊
    /// </summary>
    public void ClearHolyTreasureInfo()
    {
        if (loadTreasureModelCoroutine != null)
        {
            StopCoroutine(loadTreasureModelCoroutine);
            loadTreasureModelCoroutine = null;
        }
        holyTreasureName.text = string.Empty;

        if (holyTreasureModel != null)
        {
            DestroyImmediate(holyTreasureModel.gameObject);
            holyTreasureModel = null;
        }

        // Nulling the treasure lets the next OpenTreasureInfo load even the same id again.
        holyTreasure = null;
    }

    /// <summary>
    /// 改變按鈕的啟動狀態
    /// </summary>
    public virtual void UpdateButton() {}
}
