/*
 * Drives the mission map built on the grid base: it fills each cell with its node data, decides
 * which roads are open and which small nodes are disabled, and places the team leader's partner
 * model on the last-reached node. OnStart builds a MapDetail once from the cell-to-detail
 * dictionary. RefreshMapStatus reapplies it to every MissionMapItem and rebuilds the NodeID lookup
 * that OnClick_LargeNode and Complete depend on. Those two methods hide every other cell, and
 * ZoomOut shows them again. The partner model loads asynchronously, and a busy flag turns other
 * placement requests into no-ops while a load is under way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>關卡地圖資訊.</summary>
public class MissionMap : MissionGridMapAbstract
{
    /// <summary>
    /// Per-cell results worked out once in OnStart; all three lists use cell numbers.
    /// </summary>
    private class MapDetail
    {
        public List<long> NodeIdsData;
        public List<int> RoadActiveIndexs;
        public List<int> DisableSmallNodeIndexs;

        public MapDetail(List<long> nodeIdsData, List<int> roadActiveIndexs, List<int> disableSmallNodeIndexs)
        {
            NodeIdsData = nodeIdsData;
            RoadActiveIndexs = roadActiveIndexs;
            DisableSmallNodeIndexs = disableSmallNodeIndexs;
        }
    }

    public static Color LockNodeColor
    {
        get
        {
            // Grey at full alpha, applied to the cloned locked-node materials.
            return new Color32(125, 125, 125, 255);
        }
    }

    private const string PARTNER_IDLE_ANIM = "Idle_NoWeapon";

    private GameObject partnerTag = null;
    private Animator partnerAnimator = null;
    private bool isCreatingPartnerTag = false;

    private Vector3 partnerMapRot = new Vector3(-45f, -180f, 0f);
    private Vector3 partnerListRot = new Vector3(-45f, 160f, 15f);

    /// <summary>
    /// Cache of grey clones keyed by source material name, so materials that share a name also
    /// share one clone.
    /// </summary>
    private Dictionary<string, Material> lockNodeMat = null;

    public Material GetLockNodeMat(Material mat)
    {
        if (lockNodeMat == null)
            lockNodeMat = new Dictionary<string, Material>();

        if (lockNodeMat.ContainsKey(mat.name))
            return lockNodeMat[mat.name];

        // The source material is left untouched, and only the copy gets the new shader and colour.
        Material newMat = new Material(mat);
        newMat.shader = Shader.Find("Teldatia/Unlit/Colored Transparent");
        newMat.color = LockNodeColor;
        lockNodeMat.Add(mat.name, newMat);
        return newMat;
    }

    private Dictionary<long, MissionMapItem> nodeDict = null;
    private MapDetail mapDetail = null;

    public MissionMapItem GetMissionMapItem(long nodeId)
    {
        // Returns null before the first RefreshMapStatus, or for IDs that are not on this map.
        if (nodeDict == null)
            return null;

        if (!nodeDict.ContainsKey(nodeId))
        {
            return null;
        }

        return nodeDict[nodeId];
    }

    public MissionMapItem GetMissionMapItemByIndex(int index)
    {
        if (MapGrids == null || MapGrids.Count <= 0)
            return null;

        if (index < 0 || index >= MapGrids.Count)
            return null;
        
        // Returns null for empty slots and for grid objects that are not MissionMapItems.
        return MapGrids[index] as MissionMapItem;
    }

    protected override IEnumerator OnStart(object param)
    {
        // param must be a Dictionary keyed by cell index; any other type makes this cast throw.
        Dictionary<int, MissionGridDetail> map = (Dictionary<int, MissionGridDetail>)param;

        List<long> nodeIdsData = new List<long>();

        for (int i = 0; i < MapGrids.Count; i++)
        {
            // -1 marks cells with no detail or no grid object, which the road tool treats as
            // empty.
            if (!map.ContainsKey(i))
            {
                nodeIdsData.Add(-1);
                continue;
            }
            
            if (MapGrids[i] == null)
            {
                nodeIdsData.Add(-1);
                continue;
            }

            // The list grows in step with i, so nodeIdsData[i] below is the ID just added. Items
            // are initialized before the road tool runs, because its pathfinding reads each grid
            // object's GridType and NodeID.
            nodeIdsData.Add(map[i].NodeID);

            (MapGrids[i] as MissionMapItem).Initialize(map[i].GridType, nodeIdsData[i]);
        }
        
        // Both lists reflect the node data and lock state at this moment; RefreshMapStatus reuses
        // them without recomputing.
        List<int> roadActiveIndexs = MissionActiveRoadTool.GetActiveRoadIndex(nodeIdsData, this);
        List<int> disableSmallNodeIndexs = MissionActiveRoadTool.GetDisableSmallNodeIndex(nodeIdsData, this);
        mapDetail = new MapDetail(nodeIdsData, roadActiveIndexs, disableSmallNodeIndexs);

        // Hides any partner model left over from an earlier setup.
        SetPartnerModel(null, Vector3.zero);

        RefreshMapStatus();

        yield return null;
    }

    private void SetPartnerModel(MissionMapItem missionMapItem, Vector3 rot, Action endFunc = null)
    {
        // Requests made while a model is loading are dropped, and so is their endFunc.
        if (isCreatingPartnerTag)
            return;

        // A null item means hide the partner instead of placing it.
        bool bVisible = missionMapItem != null;

        if (bVisible)
        {
            Packet.Partner partner = TeldatiaModuleManager.dataModule.missionService.GetTeamLeaderPartner();
            string partnerModelAssetId = partner.detail.model;

            // Shared completion for each successful load branch: it runs the caller's callback,
            // then clears the busy flag.
            Action loadEndFunc = () =>
            {
                if (endFunc != null)
                    endFunc();

                isCreatingPartnerTag = false;
            };

            Action createAction = () =>
            {
                isCreatingPartnerTag = true;
                ViewManager.Inst.StartCoroutine(
                    TeldatiaModuleManager.assetModule.LoadAsset<GameObject>(partnerModelAssetId, prefab =>
                        {
                            // When the load fails, the flag is cleared but endFunc is not called.
                            if(prefab == null)
                            {
                                isCreatingPartnerTag = false;
                                return;
                            }
                                
                            partnerTag = CreateUtils.CreateByPrefab(prefab, transform);
                            partnerAnimator = partnerTag.GetComponent<Animator>();
                            partnerAnimator.Play(PARTNER_IDLE_ANIM);
                            missionMapItem.SetAsLastNode(partnerTag.transform, rot);

                            // With no wing model, or no WingRoot child to hold one, the load
                            // finishes without a wing.
                            if(string.IsNullOrEmpty(partner.wingModel))
                            {
                                loadEndFunc();
                                return;
                            }

                            GameObject wingRoot = partnerTag.FindInChildren("WingRoot");
                            if(wingRoot == null)
                            {
                                loadEndFunc();
                                return;
                            }

                            ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(partner.wingModel, wingPrefab => {
                                if(wingPrefab == null)
                                {
                                    loadEndFunc();
                                    return;    
                                }

                                GameObject wingTag = CreateUtils.CreateByPrefab(wingPrefab, wingRoot.transform);
                                ParticleSystem[] particleSystems = wingTag.GetComponentsInChildren<ParticleSystem>();
                                if (particleSystems != null)
                                {
                                    // The wing's particle objects are switched off on the map.
                                    foreach (ParticleSystem x in particleSystems)
                                        x.gameObject.SetActive(false);
                                }
                                loadEndFunc();
                            }));
                        }));
            };

            if (partnerTag == null)
                createAction();
            else
            {
                // The existing model is reused only when its object name equals the current
                // leader's model asset ID; otherwise it is destroyed and the new one is loaded.
                if (partnerModelAssetId.Equals(partnerTag.name))
                {
                    missionMapItem.SetAsLastNode(partnerTag.transform, rot);
                    partnerTag.SetActive(true);
                    partnerAnimator.Play(PARTNER_IDLE_ANIM);
                    if (endFunc != null)
                        endFunc();
                }
                else
                {
                    Destroy(partnerTag);
                    createAction();
                }
            }
        }
        else {
            if (partnerTag == null)
                return;

            // Hidden rather than destroyed, so a later call with the same model can reuse it.
            partnerTag.SetActive(false);
        }
    }

    public void MovePartnerModel(MissionMapItem missionMapItem)
    {
        SetPartnerModel(missionMapItem, partnerMapRot);
    }

    public void RefreshMapStatus()
    {
        // Rebuilt on every call; each NodeID may appear only once per map, because Dictionary.Add
        // throws on a repeated key.
        nodeDict = new Dictionary<long, MissionMapItem>();
        NodeData lastNode = TeldatiaModuleManager.dataModule.missionService.GetLastNodeData(0);
        for (int i = 0; i < MapGrids.Count; i++)
        {
            if (MapGrids[i] == null)
                continue;

            // These lookups come from the MapDetail made in OnStart, so OnStart must run before
            // any refresh.
            bool roadActive = mapDetail.RoadActiveIndexs.Contains(i);
            bool disableSmallNode = mapDetail.DisableSmallNodeIndexs.Contains(i);

            (MapGrids[i] as MissionMapItem).SetMapItem(roadActive, disableSmallNode);

            if (mapDetail.NodeIdsData[i] > 0L)
            {
                nodeDict.Add(mapDetail.NodeIdsData[i], (MapGrids[i] as MissionMapItem));

                // The partner goes to the cell holding the last node, facing the list rotation on
                // the Node page and the map rotation elsewhere.
                if (lastNode != null && mapDetail.NodeIdsData[i] == lastNode.id)
                {
                    SetPartnerModel((MapGrids[i] as MissionMapItem)
                        , MissionCountryView.Page == MissionCountryView.MissionPage.Node ? partnerListRot : partnerMapRot);
                }
            }
        }
    }

    public void OnClick_LargeNode(NodeData nodeData)
    {
        // IDs that are not on this map are logged and ignored, and no cells are hidden.
        if (!nodeDict.ContainsKey(nodeData.id))
        {
            TeldatiaDebug.LogError("MissionMap.OnNodeType0Click(): 此國家無此關卡，NodeID = " + nodeData.id);
            return;
        }

        // A locked node gets no partner move, but the other cells are still hidden below.
        if (!nodeData.IsLock())
        {
            Action endFunc = () =>
            {
                // Runs only after the partner model is in place, so partnerTag exists when the
                // tween starts.
                StartCoroutine(PartnerZoomInRot());   
            };
            SetPartnerModel(nodeDict[nodeData.id], partnerMapRot, endFunc);
        }

        CloseNodeWithoutTarget(nodeData.id);
    }

    private IEnumerator PartnerZoomInRot()
    {
        // Tweens the rotation of the model's parent, not the model itself, over 0.6 seconds toward
        // the list view angle.
        HOTween.To(partnerTag.transform.parent, 0.6f, new TweenParms().Prop("localRotation", Quaternion.Euler(partnerListRot)).Ease(EaseType.EaseInQuad));
        yield return null;
    }

    public IEnumerator PartnerZoomOut()
    {
        // There is nothing to rotate when no model exists or it is hidden.
        if (partnerTag == null || !partnerTag.activeSelf)
            yield break;

        HOTween.To(partnerTag.transform.parent, 0.6f, new TweenParms().Prop("localRotation", Quaternion.Euler(partnerMapRot)).Ease(EaseType.EaseOutQuad));
        yield return null;
    }

    /// <summary>
    /// Deactivates every grid object whose NodeID differs from nodeId, including road cells;
    /// ZoomOut reactivates them.
    /// </summary>
    private void CloseNodeWithoutTarget(long nodeId)
    {
        //關閉其他關卡
        for (int i = 0; i < MapGrids.Count; i++)
        {
            if (MapGrids[i] == null)
                continue;
            if ((MapGrids[i] as MissionMapItem).NodeID == nodeId)
                continue;

            (MapGrids[i] as MissionMapItem).gameObject.SetActive(false);
        }
    }

    public void Complete(NodeData nodeData)
    {
        if (!nodeDict.ContainsKey(nodeData.id))
        {
            TeldatiaDebug.LogError("MissionMap.Complete(): 此國家無此關卡，NodeID = " + nodeData.id);
            return;
        }

        // Closes the node's info before repositioning the partner.
        nodeDict[nodeData.id].CloseNodeInfo();

        if (!nodeData.IsLock())
        {
            // Sets the list rotation directly, without the tween that OnClick_LargeNode uses.
            SetPartnerModel(nodeDict[nodeData.id], partnerListRot);
        }

        CloseNodeWithoutTarget(nodeData.id);
    }

    public IEnumerator ZoomOut()
    {
        // Refreshes road state, node state and partner placement before showing the cells that
        // CloseNodeWithoutTarget hid.
        RefreshMapStatus();

        for (int i = 0; i < MapGrids.Count; i++)
        {
            if (MapGrids[i] == null)
                continue;

            (MapGrids[i] as MissionMapItem).gameObject.SetActive(true);
        }

        yield return null;
    }

    public void OnActivateAngelEye(bool isActive)
    {
        // Passes the flag to each existing MissionMapItem and skips empty slots.
        for (int i = 0; i < MapGrids.Count; i++)
        {
            if (MapGrids[i] == null)
                continue;

            (MapGrids[i] as MissionMapItem).OnActivateAngelEye(isActive);
        }
    }
}
