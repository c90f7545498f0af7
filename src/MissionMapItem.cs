/*
 * One cell of a country map grid that can show a road piece, a stage node and a monster marker.
 * Initialize(int) clears a reused cell, and Initialize(int, long) stores its grid type and node
 * id. SetMapItem then decides what is visible and builds models through the preload manager.
 * SetNode reads the node's settings and picks the large-node or monster-node presentation,
 * including lock state, level requirement and remind badge. Clicks and angel eye toggles read the
 * state SetNode leaves behind, chiefly nodeData and IsNodeOpening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionMapItem : MissionGridObjectAbstract
{
    [SerializeField]
    private GameObject node;
    [SerializeField]
    private Transform node2D;
    [SerializeField]
    private UILabel nodeName;
    [SerializeField]
    private GameObject lockIcon;
    [SerializeField]
    private GameObject levelGroup;
    [SerializeField]
    private UILabel openLevel;
    [SerializeField]
    private BoxCollider mainCollider;
    [SerializeField]
    private Transform modelAnchor;
    [SerializeField]
    private GameObject monsterObject;
    [SerializeField]
    private Animator monsterAnimator;
    [SerializeField]
    private UISprite monsterTipImg;

    private UISprite[] monsterSprites;
    private GameObject nodeFbx;
    /// <summary>
    /// Set once the lock material has been put on nodeFbx. It makes SetNode rebuild the model, so
    /// an unlocked node does not keep the locked look.
    /// </summary>
    private bool isNodeFbxLock = false;
    private RemindObject remindObject;

    /// <summary>
    /// Set true at the start of each SetNode run. For monster nodes it drops to false when the
    /// player level is too low or the node is missing from the unlock list. OnGridClick uses it to
    /// choose between opening the node and showing the lock message.
    /// </summary>
    private bool IsNodeOpening = false;
    public NodeData nodeData { get; private set; }
    /// <summary>
    /// Queries the service on every read and uses nodeData.id, so it needs SetNode to have set
    /// nodeData.
    /// </summary>
    public List<MissionData> MissionDatas { get { return TeldatiaModuleManager.dataModule.missionService.GetShowMissionDatas(nodeData.id); } }

    [SerializeField]
    private GameObject road;
    private GameObject roadFBX;

    private bool isOpenRoad = false;
    private bool isOpenNode = false;
    private bool isLoadActive = false;
    private bool isNodeDisable = false;

    /// <summary>
    /// Clears the flags and hides road, node and monster so a reused cell shows nothing from its
    /// previous grid. The road model is destroyed here. The node model is kept and is only replaced
    /// in SetNode when its model name differs or it carries the lock material.
    /// </summary>
    public override void Initialize(int index)
    {
        Index = index;

        isOpenRoad = false;
        isOpenNode = false;
        isLoadActive = false;
        isNodeDisable = false;

        road.SetActive(false);
        if (roadFBX != null) Destroy(roadFBX);

        node.SetActive(false);
        monsterObject.SetActive(false);
    }
    public void Initialize(int gridType, long nodeId)
    {
        GridType = gridType;
        NodeID = nodeId;
        // A positive node id gives a name such as "Node_12" for Index 12. Otherwise the name is
        // just "12".
        name = (NodeID > 0 ? "Node_" : string.Empty) + Index;
    }
    public void SetMapItem(bool isLoadActive, bool isNodeDisable)
    {
        // Only grid types -9 to -1 are roads, and they are hidden while angel eye is open. Nodes
        // need a positive id and must not be disabled.
        isOpenRoad = (GridType > -10) && (GridType < 0) && (!TeldatiaModuleManager.dataModule.angelEyeService.IsOpeningAngelEye);
        isOpenNode = (NodeID > 0) && (!isNodeDisable);

        road.SetActive(isOpenRoad);
        node.SetActive(isOpenNode);

        this.isLoadActive = isLoadActive;
        this.isNodeDisable = isNodeDisable;

        if (isOpenNode)
        {
            SetNode(NodeID);
            // Sets the node's local position to (0, 0, 1).
            node.transform.localPosition = Vector3.forward;
        }
        else
        {
            DestroyNodeFBX();
        }

        if (isOpenRoad)
        {
            // The asset id pads the grid type's absolute value to three digits. GridType -7 gives
            // "RoadActive_007" when isLoadActive is set and "RoadNormal_007" otherwise.
            string assetId = (isLoadActive ? "RoadActive_" : "RoadNormal_") + Mathf.Abs(GridType).ToString().PadLeft(3, '0');
            SetRoadFBX(assetId);
        }
    }
    private void SetRoadFBX(string assetId)
    {
        if (roadFBX != null)
        {
            if (assetId == roadFBX.name) return; //同ㄧ道路，不需重設
            Destroy(roadFBX);
        }

        roadFBX = MissionCountryView.Inst.MissionPreloadManager.GetFBX_Inst(assetId, road.transform);
    }
    private void DestroyNodeFBX()
    {
        if (nodeFbx != null)
            Destroy(nodeFbx);
    }
    private void SetNode(long nodeId)
    {
        // A node without settings, or one that belongs to a country other than LastCountryID, is
        // logged and has its model destroyed and its object hidden.
        nodeData = TeldatiaModuleManager.dataModule.missionService.GetNodeData(nodeId);
        if (nodeData == null)
        {
            TeldatiaDebug.LogError("MissionNode.SetStatus()：Settings找不到關卡，NodeId = " + nodeId);
            DestroyNodeFBX();
            node.SetActive(false);
            return;
        }
        if (nodeData.belong.id != TeldatiaModuleManager.dataModule.missionService.LastCountryID)
        {
            TeldatiaDebug.LogError("MissionNode.SetStatus()：此關卡不屬於當前國家(地圖編輯器的NodeId錯誤)，NodeId = " + nodeId);
            DestroyNodeFBX();
            node.SetActive(false);
            return;
        }

        MissionListData missionListData = null;
        Packet.MissionList missionList = null;
        IsNodeOpening = true;

        if (ExtNodeData.IsNodeType_Monster(nodeData))
        {
            // Monster nodes drop any large-node model because they use the monster marker instead.
            DestroyNodeFBX();
            //天使之眼時，強制X怪物關卡。
            if (TeldatiaModuleManager.dataModule.angelEyeService.IsOpeningAngelEye)
            {
                node.SetActive(false);
                return;
            }

            missionListData = nodeData.missionListGroup[0];
            missionList = ExtMissionListData.MissionList(missionListData);
            // The monster shows only when its first mission list has no record or no progress, and
            // every precondition is type 1 with an unlocked mission list. Any other precondition
            // type hides it. An empty precondition list keeps it shown.
            bool isShowMonster = (missionList == null) || (missionList.progress <= 0);
            if (isShowMonster)
            {
                foreach (ConditionData precondition in missionListData.precondition)
                {
                    if (precondition.type != 1)
                    {
                        isShowMonster = false;
                        break;
                    }
                    if (ExtMissionListData.IsLockMission(precondition.missionList))
                    {
                        isShowMonster = false;
                        break;
                    }
                }
            }

            if (isShowMonster == false)
            {
                node.SetActive(false);
                return;
            }
        }


        //大關卡
        //此方法先做再Active，否則有TWEEN動畫會有問題
        Action ActionForLargeNode = () =>
        {
            // The model is created under this cell's transform, raised 50 units and tilted 50
            // degrees around x.
            nodeFbx = MissionCountryView.Inst.MissionPreloadManager.GetFBX_Inst(nodeData.model, transform);
            isNodeFbxLock = false;
            nodeFbx.transform.localPosition = Vector3.up * 50;
            nodeFbx.transform.localRotation = Quaternion.Euler(50f, 0f, 0f);
        };

        //怪物關卡
        if (ExtNodeData.IsNodeType_Monster(nodeData))
        {
            monsterObject.SetActive(true);
        }
        else
        {
            monsterObject.SetActive(false);
            // An existing model is reused when its name matches nodeData.model and it does not
            // carry the lock material; otherwise it is replaced.
            if (nodeFbx == null)
            {
                ActionForLargeNode();
            }
            else if (nodeData.model != nodeFbx.name || isNodeFbxLock)
            {
                DestroyNodeFBX();
                ActionForLargeNode();
            }
        }

        node.SetActive(true);



        if (ExtNodeData.IsNodeType_Large(nodeData))
        {
            // The level group and lock icon are monster-only, so large nodes hide them. A locked
            // node swaps its renderer material for the lock variant.
            bool isLock = ExtNodeData.IsLock(nodeData);
            levelGroup.SetActive(false);
            lockIcon.SetActive(false);
            if (isLock)
            {
                nodeFbx.GetComponent<Renderer>().material = MissionCountryView.Inst.MissionMap.GetLockNodeMat(nodeFbx.GetComponent<Renderer>().material);
                isNodeFbxLock = true;
            }

            OpenNodeName(nodeData == null ? string.Empty : nodeData.name);

            // A positive prompt count shows the remind badge. A count of zero closes any existing
            // badge.
            int missionTipCount = TeldatiaModuleManager.dataModule.missionService.GetNodePromptCount(nodeData);
            if (missionTipCount > 0)
            {
                bool isDynamic = MissionUnlockManager.IsNodeRemindDynamic(nodeData);
                if (remindObject == null)
                {
                    ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(typeof(RemindObject).Name, prefab =>
                    {
                        if (prefab == null)
                            return;
                        // The second check stops a duplicate badge when several SetNode calls
                        // start loads before the first one finishes.
                        if (remindObject != null)
                            return;

                        remindObject = CreateUtils.CreateByPrefab(prefab, node2D, new Vector3(47, -15, 0f), true).GetComponent<RemindObject>();
                        remindObject.ShowRemind(missionTipCount, isDynamic);
                        // A badge that arrives while the Node page is open is closed right away.
                        if (MissionCountryView.Page.Equals(MissionCountryView.MissionPage.Node))
                        {
                            remindObject.Close();
                        }
                    }));
                }
                else
                {
                    remindObject.ShowRemind(missionTipCount, isDynamic);
                }
            }
            else if (remindObject != null)
            {
                remindObject.Close();
            }
        }
        else if (ExtNodeData.IsNodeType_Monster(nodeData))
        {
            CloseNodeInfo();

            bool isMonsterNodeOpening_OnCountryClick = false;
            List<NodeData> UnlockMonsterNodeList = TeldatiaModuleManager.dataModule.missionService.GetUnlockMonsterNodeList(nodeData.belong.id);
            // A null unlock list is treated as if the node is not unlocked.
            if (UnlockMonsterNodeList == null)
            {
                isMonsterNodeOpening_OnCountryClick = true;
            }
            else
            {
                NodeData unLockNode = UnlockMonsterNodeList.FirstOrDefault(x => x.id == nodeData.id);
                isMonsterNodeOpening_OnCountryClick = (unLockNode == null);
            }

            int playerLevel = TeldatiaModuleManager.dataModule.playerService.Level;
            bool isPlayerLevelOk = (playerLevel >= ExtNodeData.OpenLevel(nodeData));
            if (isPlayerLevelOk && !isMonsterNodeOpening_OnCountryClick)
            {
                monsterAnimator.enabled = monsterTipImg.enabled = true;
            }
            else
            {
                IsNodeOpening = false;
                monsterAnimator.enabled = monsterTipImg.enabled = false;
            }


            // The lock icon follows only the level check. Missing from the unlock list is shown by
            // the sprite tint instead.
            lockIcon.SetActive(!isPlayerLevelOk);

            if (monsterSprites == null)
            {
                monsterSprites = monsterObject.GetComponentsInChildren<UISprite>();
            }
            // Sprites take the lock color whenever the node is not in the unlock list, even when
            // the level requirement is met.
            Color tempColor = isMonsterNodeOpening_OnCountryClick ? MissionMap.LockNodeColor : Color.white;
            foreach (UISprite monsterSprite in monsterSprites)
            {
                monsterSprite.color = tempColor;
            }

            levelGroup.SetActive(true);
            openLevel.text = ExtNodeData.OpenLevel(nodeData).ToString();

            node.SetActive(true);
        }
    }

    public void SetAsLastNode(Transform model, Vector3 rot)
    {
        CreateUtils.SetParent(model, modelAnchor);
        modelAnchor.localRotation = Quaternion.Euler(rot);
    }

    public void CloseNodeInfo()
    {
        nodeName.gameObject.SetActive(false);
        if (remindObject != null)
            remindObject.Close();
    }
    private void OpenNodeName(string _nodeName)
    {
        nodeName.gameObject.SetActive(true);
        nodeName.text = _nodeName;
    }

    public void OnGridClick()
    {
        // Clicks act only on the Country page with the main list hidden, and never while angel eye
        // is open.
        if (MissionCountryView.Page != MissionCountryView.MissionPage.Country || MissionCountryView.Inst.isShowMainList)
            return;

        //開啟天使之眼時，可能會打開Node
        if (TeldatiaModuleManager.dataModule.angelEyeService.IsOpeningAngelEye)
            return;

        if (isOpenNode)
        {
            TeldatiaModuleManager.audioMoule.PlaySE("se_ui_01");
            if (ExtNodeData.IsNodeType_Large(nodeData))
            {
                MissionCountryView.Inst.OnClick_LargeNode(this);
                CloseNodeInfo();
            }
            else if (this.gameObject.activeSelf)
            {
                if (IsNodeOpening)
                {
                    // A monster click uses the first mission of the node's first mission list.
                    MissionListData missionListData = nodeData.missionListGroup[0];
                    MissionData missionData = missionListData.missionGroup[0];
                    MissionCountryView.Inst.OnClick_MonsterNode(nodeData.id, missionData);
                }
                else
                {
                    FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MISSION_NODE_LOCK));
                }
            }
        }
    }

    public void OnActivateAngelEye(bool isActive)
    {
        // Large nodes show their name label, model anchor and remind badge exactly when isActive
        // is true. Other nodes are not touched. Unity's bool check on these references skips any
        // that are unassigned or destroyed.
        bool visible = isActive;
        if ((nodeData != null) && ExtNodeData.IsNodeType_Large(nodeData))
        {
            if (nodeName)
            {
                nodeName.gameObject.SetActive(visible);
            }
            if (modelAnchor)
            {
                modelAnchor.gameObject.SetActive(visible);
            }
            if (remindObject)
            {
                remindObject.gameObject.SetActive(visible);
            }
        }
    }
}
