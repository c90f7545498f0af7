/*
 * Places 3D gacha result models (a partner, an item frame, or a holy treasure with its paired
 * partner model) under anchors that follow UI reference transforms, so that what the model camera
 * draws lines up with spots on the UI. Each Show method first releases whatever was on display,
 * returning pooled models to KachaSystem.Inst via RecycleModel under the same key GetModel used,
 * and then stores the new reference transforms. While the camera manager exists, Update
 * re-projects those references from the UI camera into model-camera space on each frame a
 * reference has moved. Clear and ClearHolyTreasure are the release paths, and both drop the
 * references.
 */
using Stargazer.Gacha;
using UnityEngine;

public class KachaModelShower : MonoBehaviour
{
    /// <summary>
    /// Data of the partner currently shown. Its id is the pool key used to recycle partnerModel, so
    /// the two are set and cleared together.
    /// </summary>
    private PartnerData partnerData;
    private ItemData holyData;

    [SerializeField]
    private Transform modelParent;
    [SerializeField]
    private Transform paracleteParent;
    [SerializeField]
    private KachaItemFrame itemModel;
    private GameObject partnerModel;
    private GameObject paracleteModel;
    private GameObject holyTreasureModel;

    [Tooltip("聖器模型父物件")]
    public Transform holyTreasureParent;
    private GameObject holyTreasurePartnerModel;

    [Tooltip("聖器與角色父物件")]
    public Transform holyTreasurePartnerParent;

    /// <summary>
    /// UI transform that the model anchor follows. lastModelRefPos caches its last projected world
    /// position so UpdateModelPosition skips work while the transform stays still.
    /// </summary>
    private Transform modelRef;
    private Vector3 lastModelRefPos;

    private Transform paracleteRef;
    private Vector3 lastParacleteRefPos;

    private void Awake()
    {
        // The item frame starts hidden, and only ShowItemModel opens it.
        itemModel.Close();
    }

    /// <summary>
    ///     顯示轉蛋模型
    /// </summary>
    /// <param name="_partnerData"></param>
    public void ShowPartnerModel(PartnerData _partnerData, Transform _modelRef, Transform _paracleteRef)
    {
        itemModel.Close();

        if (_partnerData == null)
        {
            Clear();
            return;
        }

        // ClearHolyTreasure also nulls both references, which is why they are reassigned right
        // after.
        ClearHolyTreasure();

        modelRef = _modelRef;
        paracleteRef = _paracleteRef;

        if (partnerModel != null && partnerData != null)
        {
            // If the same model is already on screen, the instance is kept and only its Idle
            // animation restarts, with no repositioning or reactivation.
            if (partnerModel.name == _partnerData.model)
            {
                partnerModel.GetComponent<Animator>().Play("Idle");
                return;
            }

            // For a different partner, the old instance goes back to the pool under the old
            // partner's id before the new one is fetched.
            KachaSystem.Inst.RecycleModel(partnerData.id, partnerModel);
            partnerModel = null;
            partnerData = null;
        }

        partnerData = _partnerData;

        partnerModel = KachaSystem.Inst.GetModel(partnerData.id);
        // GetModel can return null. The shower is still positioned and activated, just without a
        // partner model.
        if (partnerModel != null)
        {
            CreateUtils.SetParent(partnerModel.transform, modelParent, Vector3.zero);
            partnerModel.SetActive(true);
            partnerModel.GetComponent<Animator>().Play("Idle");
        }

        UpdateModelPosition();
        gameObject.SetActive(true);
    }

    /// <summary>
    ///     顯示道具物件
    /// </summary>
    /// <param name="_itemData"></param>
    /// <param name="_partnerRef"></param>
    /// <param name="_paracleteRef"></param>
    public void ShowItemModel(ItemData _itemData, Transform _partnerRef, Transform _paracleteRef)
    {
        // Passing null routes through Clear, which recycles any partner model and deactivates this
        // object. It is reactivated below.
        ShowPartnerModel(null, _partnerRef, _paracleteRef);

        if (_itemData == null)
        {
            Clear();
            return;
        }

        ClearHolyTreasure();

        modelRef = _partnerRef;
        paracleteRef = _paracleteRef;
        UpdateModelPosition();
        gameObject.SetActive(true);
        itemModel.Open();
        itemModel.PlayItemFrameAnim_Idle();
        StartCoroutine(itemModel.SetItemFrame(_itemData));
    }

    /// <summary>
    ///     顯示聖器模型
    /// </summary>
    /// <param name="_holyData"></param>
    /// <param name="_holyRef"></param>
    /// <param name="_paracleteRef"></param>
    public void ShowHolyTreasureModel(ItemData _holyData, Transform _holyRef, Transform _paracleteRef)
    {
        itemModel.Close();
        // Clear deactivates this object and drops the references. ClearHolyTreasure then releases
        // any previous treasure pair keyed by the old holyData. _holyData must be non-null because
        // its id is read below.
        Clear();
        ClearHolyTreasure();
        modelRef = _holyRef;
        paracleteRef = _paracleteRef;
        holyData = _holyData;
        UpdateModelPosition();

        holyTreasureModel = KachaSystem.Inst.GetModel(_holyData.id);
        if (holyTreasureModel != null)
        {
            CreateUtils.SetParent(holyTreasureModel.transform, holyTreasureParent, Vector3.zero, Vector3.zero);
            holyTreasureModel.SetActive(true);
        }

        // The paired partner model is pooled under the negated item id, e.g. id 5 uses key -5.
        // ClearHolyTreasure recycles it under the same key.
        holyTreasurePartnerModel = KachaSystem.Inst.GetModel(_holyData.id * -1);
        if (holyTreasurePartnerModel != null)
        {
            CreateUtils.SetParent(holyTreasurePartnerModel.transform, holyTreasurePartnerParent, Vector3.zero);
            holyTreasurePartnerModel.SetActive(true);
            holyTreasurePartnerModel.GetComponent<Animator>().Play("Idle");
        }

        UpdateModelPosition();
        gameObject.SetActive(true);
    }

    private void Update()
    {
        // Tracking waits for the camera manager, since both projections read its cameras.
        if (KachaSystem.KachaCameraManager == null) return;
        UpdateModelPosition();
        UpdateParacletePosition();
    }

    private void UpdateModelPosition()
    {
        if (modelRef != null && lastModelRefPos != modelRef.position)
        {
            // The reference's world position becomes a viewport point in the UI camera, that point
            // becomes a world point in the model camera, and then a local point in the anchor's
            // parent space. Depth is then forced to the fixed 1000.
            Vector3 fromUICameraToViewport = KachaSystem.KachaCameraManager.UICamera.WorldToViewportPoint(modelRef.position);
            Vector3 Pos_UICameraToModelCamera = KachaSystem.KachaCameraManager.ModelCamera.ViewportToWorldPoint(fromUICameraToViewport);
            Vector3 localPos = modelParent.parent.InverseTransformPoint(Pos_UICameraToModelCamera);
            localPos.z = 1000f; // ModelCamera 畫 Model 的 Z 軸 1000 的距離固定

            modelParent.transform.localPosition = localPos;

            lastModelRefPos = modelRef.position;
        }
    }

    private void UpdateParacletePosition()
    {
        if (paracleteRef != null && lastParacleteRefPos != paracleteRef.position)
        {
            // Same projection as UpdateModelPosition, applied to the paraclete anchor.
            Vector3 fromUICameraToViewport = KachaSystem.KachaCameraManager.UICamera.WorldToViewportPoint(paracleteRef.position);
            Vector3 Pos_UICameraToModelCamera = KachaSystem.KachaCameraManager.ModelCamera.ViewportToWorldPoint(fromUICameraToViewport);
            Vector3 localPos = paracleteParent.parent.InverseTransformPoint(Pos_UICameraToModelCamera);
            localPos.z = 1000f;  // ModelCamer 畫 Model 的 Z 軸 1000 的距離固定

            paracleteParent.transform.localPosition = localPos;

            lastParacleteRefPos = paracleteRef.position;
        }
    }

    public void Clear()
    {
        modelRef = null;
        paracleteRef = null;

        if (partnerModel != null && partnerData != null)
        {
            // Recycled only when both are set, since the pool key comes from partnerData.id. The
            // fields are nulled either way.
            KachaSystem.Inst.RecycleModel(partnerData.id, partnerModel);
        }
        partnerModel = null;
        partnerData = null;

        gameObject.SetActive(false);
    }

    public void ClearHolyTreasure()
    {
        modelRef = null;
        paracleteRef = null;

        if (holyTreasureModel != null && holyData != null)
        {
            KachaSystem.Inst.RecycleModel(holyData.id, holyTreasureModel);
        }
        holyTreasureModel = null;

        if (holyTreasurePartnerModel != null && holyData != null)
        {
            // Recycled under the negated id, matching the key ShowHolyTreasureModel used to fetch
            // it. holyData is nulled last because both recycle calls need its id.
            KachaSystem.Inst.RecycleModel(holyData.id * -1, holyTreasurePartnerModel);
        }
        holyTreasurePartnerModel = null;

        holyData = null;
    }
}
