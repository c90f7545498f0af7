/*
 * Drives the 3D scene of the trial tower: enemy stand positions for the current and upper floor,
 * reward statues and the camera animator. Start publishes the static instance, fetches the tower
 * service and prepares every enemy position with a model creator and a UISaveData component.
 * UpdateTeam and UpdateUpTeam store each defender in its position's UISaveData and queue its id in
 * partnerModelIds. The model-created callbacks read the defender back from the parent, remove the
 * id and start or skip the death animations. AllPartnerModelCreateFinished waits for that queue
 * and for waitDeadShowList to empty, then, if a reward can be taken, hides defeated enemies and
 * switches the right statue to its reward state.
 */
using Assets.Scripts.Battle.Model;
using Packet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrialTower3DManager : MonoBehaviour {
    /// <summary>
    /// 對手站立位置
    /// </summary>
    [Tooltip("對手站立位置")]
    public GameObject[] EnemyPosition;
    /// <summary>
    /// 上層對手站立位置
    /// </summary>
    [Tooltip("上層對手站立位置")]
    public GameObject[] EnemyPositionUpFloor;
    /// <summary>
    /// 層位置
    /// </summary>
    [Tooltip("3D樓層位置")]
    public GameObject FloorPosition;
    /// <summary>
    /// 上層層位置
    /// </summary>
    [Tooltip("上層3D樓層位置")]
    public GameObject FloorUpPosition;
    /// <summary>
    /// 獎勵位置
    /// </summary>
    [Tooltip("獎勵雕像位置")]
    public GameObject CupPosition;
    /// <summary>
    /// 上層獎勵位置
    /// </summary>
    [Tooltip("上層獎勵雕像位置")]
    public GameObject CupUpPosition;
    /// <summary>
    /// 鏡頭Animator
    /// </summary>
    [Tooltip("鏡頭Animator設定")]
    public Animator CameraAnimator;

    /// <summary>
    /// Assigned in Start, so it stays null until the first Start; the last instance to start
    /// replaces earlier ones.
    /// </summary>
    public static TrialTower3DManager trial3dManager;
    /// <summary>
    /// 獎勵物件
    /// </summary>
    private GameObject RewardObject;
    /// <summary>
    /// 目前層數據
    /// </summary>
    private TrialTowerService.FloorEnemyInfo floorInfo;
    /// <summary>
    /// 擊破連接點
    /// </summary>
    private List<UISaveData> partnerIdSaveDataList = new List<UISaveData>();
    /// <summary>
    /// Filled in SetupEnemyPosition from the non-null upper positions; UpdateUpTeam indexes it by
    /// defender slot.
    /// </summary>
    private List<UISaveData> PartnerIdSaveDataUpList = new List<UISaveData>();
    /// <summary>
    /// 塔的service
    /// </summary>
    private ITrialTowerService trialService;
    private Animator CupAnimator;
    private Animator CupUpAnimator;
    /// <summary>
    /// 是否進入爬塔動畫
    /// </summary>
    private bool IsGoUp;
    /// <summary>
    /// Ids whose delayed death animation is still running; AllPartnerModelCreateFinished polls
    /// until it is empty.
    /// </summary>
    private List<long> waitDeadShowList = new List<long>();
    /// <summary>
    /// Marks that at least one death animation started, so the finish coroutine also waits on
    /// waitDeadShowList.
    /// </summary>
    private bool hasDeadShow;
    /// <summary>
    /// 所有的PartnerModelId
    /// </summary>
    private List<long> partnerModelIds = new List<long>();
    /// <summary>
    /// Parents of defenders that were already dead on arrival; they are hidden once a reward
    /// becomes available.
    /// </summary>
    private List<GameObject> alreadyDeadParents = new List<GameObject>();

    // Use this for initialization
    void Start() {
        // The instance is published before SetupEnemyPosition, so callers can reach it during
        // setup.
        trial3dManager = this;
        trialService = TeldatiaModuleManager.dataModule.trialService;
        // 產生對手位置
        SetupEnemyPosition();
    }

    // Update is called once per frame
    void Update() {
    }
    /// <summary>
    /// 建立層
    /// </summary>
    public IEnumerator CreateFloor() {
        // Waits one frame at a time until Start has fetched the service, since this coroutine may
        // begin before Start.
        while (trialService == null) {
            yield return null;
        }
        floorInfo = trialService.FloorInfo;
        // The top map loads when the current floor or the next one is the top, so the climb to the
        // top already happens on that map.
        if (trialService.IsTopFloorNow() || trialService.IsNextFloorTop()) {
            yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadScene("TrialTowerMap_Top"));
        }
        else {
            yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadScene("TrialTowerMap_Middle"));
        }
    }
    /// <summary>
    /// 更新層資訊
    /// </summary>
    public void UpdateFloorInfo() {
        floorInfo = trialService.FloorInfo;
        // On the top floor the upper positions and upper statue are used and the camera jumps
        // straight to its "Top" state; otherwise the middle positions and statue are used.
        if (trialService.IsTopFloorNow()) {
            UpdateUpTeam();
            CreateCupUp(false);
            CameraAnimator.Play("Top");
        }
        else {
            UpdateTeam();
            CreateCup(false);
        }
    }
    /// <summary>
    /// 更新下一層
    /// </summary>
    public void UpdateFloorUpInfo() {
        // Set before UpdateUpTeam so that the creation callbacks for these models take the
        // start-animation branch.
        IsGoUp = true;
        floorInfo = trialService.FloorInfo;
        UpdateUpTeam();
    }



    /// <summary>
    /// 建立中層獎勵
    /// </summary>
    public void CreateCup(bool isTopMotion) {
        TrialTowerRewardData rewardData = null;
        // When true, the middle statue shows the old reward and the upper statue the current one;
        // when false, the middle shows the current reward and the upper the next. Each pair stays
        // one step apart.
        if (isTopMotion) {
            rewardData = trialService.GetOldRewardData();
        }
        else {
            rewardData = trialService.GetRewardDataNow();
        }
        UpdateRewardPrefab(CupPosition, (newCup) => {
            if (newCup == null) {
                return;
            }
            // Cached for UpdateCupState and PlayCupGetReward; a failed creation leaves the
            // previous value in place.
            CupAnimator = newCup.GetComponent<Animator>();
        }, rewardData);
    }
    /// <summary>
    /// 建立上層獎勵
    /// </summary>
    public void CreateCupUp(bool isTopMotion) {
        TrialTowerRewardData rewardData = null;
        if (isTopMotion) {
            rewardData = trialService.GetRewardDataNow();
        }
        else {
            rewardData = trialService.GetNextRewardData();
        }
        UpdateRewardPrefab(CupUpPosition, (newCup) => {
            if (newCup == null) {
                return;
            }
            CupUpAnimator = newCup.GetComponent<Animator>();
        }, rewardData);
    }

    /// <summary>
    /// 設置對手位置
    /// </summary>
    private void SetupEnemyPosition() {
        // Components are added only when missing, so positions set up in the scene without them
        // still work. Null entries are skipped and do not get a UISaveData entry in the list.
        for (int i = 0; i < EnemyPosition.Length; i++) {
            if (EnemyPosition[i] == null) {
                continue;
            }
            CreatePartnerModelAll psmScript = EnemyPosition[i].GetComponent<CreatePartnerModelAll>();
            if (psmScript == null) {
                psmScript = EnemyPosition[i].AddComponent<CreatePartnerModelAll>();
            }
            psmScript.onCreateFinished = OnCreatePartnerFinished;
            UISaveData saveData = EnemyPosition[i].GetComponent<UISaveData>();
            if (saveData == null) {
                saveData = EnemyPosition[i].AddComponent<UISaveData>();
            }
            partnerIdSaveDataList.Add(saveData);
        }
        for (int i = 0; i < EnemyPositionUpFloor.Length; i++) {
            if (EnemyPositionUpFloor[i] == null) {
                continue;
            }
            CreatePartnerModelAll psmScript = EnemyPositionUpFloor[i].GetComponent<CreatePartnerModelAll>();
            if (psmScript == null) {
                psmScript = EnemyPositionUpFloor[i].AddComponent<CreatePartnerModelAll>();
            }
            psmScript.onCreateFinished = OnCreatePartnerFinished;
            UISaveData saveData = EnemyPositionUpFloor[i].GetComponent<UISaveData>();
            if (saveData == null) {
                saveData = EnemyPositionUpFloor[i].AddComponent<UISaveData>();
            }
            PartnerIdSaveDataUpList.Add(saveData);
        }
    }

    /// <summary>
    /// 更新對手位置
    /// </summary>
    public void UpdateTeam() {
        // Nothing is queued when the tower is fully cleared or still in the search state;
        // UpdateUpTeam checks only the first of these.
        if (trialService.IsAllClear()) {//全破
            return;
        }
        if (trialService.IsSearchState()) {//未探索
            return;
        }
        for (int idx = 0; idx < floorInfo.defenders.Length; idx++) {
            // Defenders past the number of prepared positions are ignored, and null defenders are
            // neither queued nor shown.
            if (partnerIdSaveDataList.Count > idx) {
                if (floorInfo.defenders[idx] == null) {
                    continue;
                }
                //加入到所有夥伴modelId佇列
                partnerModelIds.Add(floorInfo.defenders[idx].id);

                CreatePartnerModelAll psmScript = EnemyPosition[idx].GetComponent<CreatePartnerModelAll>();
                psmScript.onCreateFinished = OnCreatePartnerFinished;
                CreatePartnerModelAll.SingleCreatPartner singleSetPartner = new CreatePartnerModelAll.SingleCreatPartner {
                    partner = floorInfo.defenders[idx],
                    enemyTreasures = trialService.EnemyTreasures,
                    enemyHolyTreasures = trialService.EnemyHolyTreasures
                };
                partnerIdSaveDataList[idx].SetData(singleSetPartner);
            }

        }
        // Started once after every id is queued, so the wait does not end early on an empty queue.
        StartCoroutine(AllPartnerModelCreateFinished());
    }

    /// <summary>
    /// 更新上層對手位置
    /// </summary>
    public void UpdateUpTeam() {
        if (trialService.IsAllClear()) {//全破
            return;
        }
        for (int idx = 0; idx < floorInfo.defenders.Length; idx++) {
            if (PartnerIdSaveDataUpList.Count > idx) {
                if (floorInfo.defenders[idx] == null) {
                    continue;
                }
                //加入到所有夥伴modelId佇列
                partnerModelIds.Add(floorInfo.defenders[idx].id);

                CreatePartnerModelAll psmScript = EnemyPositionUpFloor[idx].GetComponent<CreatePartnerModelAll>();
                // Upper positions report to OnCreateUpPartnerFinished, which honors IsGoUp.
                psmScript.onCreateFinished = OnCreateUpPartnerFinished;
                CreatePartnerModelAll.SingleCreatPartner singleSetPartner = new CreatePartnerModelAll.SingleCreatPartner {
                    partner = floorInfo.defenders[idx],
                    enemyTreasures = trialService.EnemyTreasures
                };
                PartnerIdSaveDataUpList[idx].SetData(singleSetPartner);
            }
        }
        StartCoroutine(AllPartnerModelCreateFinished());
    }
    /// <summary>
    /// 更新獎勵
    /// </summary>
    /// <param name="position">建立位置</param>
    public void UpdateRewardPrefab(GameObject position, Action<GameObject> createFinishedEvent = null, TrialTowerRewardData rewardData = null) {
        // Does nothing when the tower is fully cleared; with no reward data given, the current
        // reward is used.
        if (trialService.IsAllClear()) {//全破不做事
            return;
        }
        if (rewardData == null) {
            rewardData = trialService.GetRewardDataNow();
        }

        string rewardRoot = "EggRoot_001";//0:未知 1:道具 2:李蛋
        // rewardType 0 maps to EggRoot_003, 1 to EggRoot_002 and 2 to EggRoot_001; any other value
        // keeps EggRoot_001.
        switch (rewardData.rewardType) {
            case 0:
                rewardRoot = "EggRoot_003";
                break;
            case 1:
                rewardRoot = "EggRoot_002";
                break;
            case 2:
                rewardRoot = "EggRoot_001";
                break;
        }


        StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject(rewardRoot, position.transform, (newObj) => {
            if (createFinishedEvent != null) {
                createFinishedEvent(newObj);
                // The event is cleared after its first call, so it fires at most once for this
                // creation.
                createFinishedEvent = null;
            }
        }));
    }
    /// <summary>
    /// 夥伴播出創建完成
    /// </summary>
    public void OnCreatePartnerFinished(GameObject partnerModel) {
        if (partnerModel == null) {
            return;
        }
        // The rotation is reset to identity relative to the position, so the model faces the way
        // its stand position faces.
        partnerModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        CheckDeadThenShow(partnerModel);
    }
    /// <summary>
    /// 夥伴播出創建完成
    /// </summary>
    public void OnCreateUpPartnerFinished(GameObject partnerModel) {
        if (partnerModel == null) {
            return;
        }
        partnerModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // During the climb no death check is made; the id is removed here so the wait can finish.
        if (IsGoUp) {
            partnerModel.GetComponent<Animator>().Play(AnimStateName.Start.ToString());
            partnerModelIds.Remove(partnerModel.transform.parent.GetComponent<UISaveData>().GetData<CreatePartnerModelAll.SingleCreatPartner>().partner.id);
        }
        else {
            CheckDeadThenShow(partnerModel);
        }
    }

    /// <summary>
    /// 判斷是否有死亡參數
    /// </summary>
    private void CheckDeadThenShow(GameObject partnerModel) {

        // Finds this defender's HP entry by partner id; with no entry, the defender is treated as
        // alive.
        PartnerHP[] partnerhps = trialService.DefendTeamHpList;

        Partner partner = partnerModel.transform.parent.GetComponent<UISaveData>().GetData<CreatePartnerModelAll.SingleCreatPartner>().partner;
        PartnerHP ph = partnerhps.FirstOrDefault(x => x.partnerId == partner.id);
        if (ph != null && ph.HP <= 0) {
            // A defender that just died gets the delayed animation. One that was dead before is
            // jumped straight to its dead state: normalized time 100 starts the state far past its
            // length, so a non-looping clip shows its final pose.
            if (trialService.IsNewDead(partner.id)) {
                // The id goes into waitDeadShowList before the id is removed from partnerModelIds,
                // so the finish coroutine never sees both lists empty while the death animation is
                // still running.
                hasDeadShow = true;
                waitDeadShowList.Add(partner.id);
                StartCoroutine(DeadShow(partner.id, partnerModel));
            }
            else {
                alreadyDeadParents.Add(partnerModel.transform.parent.gameObject);
                partnerModel.GetComponent<Animator>().Play(AnimStateName.Dead.ToString(),0,100f);
            }
            partnerModelIds.Remove(partner.id);
        }
        else {
            partnerModelIds.Remove(partner.id);
        }
    }
    /// <summary>
    /// 移動到頂層動畫
    /// </summary>
    public void CameraMoveToTop() {
        if (CameraAnimator != null) {
            CameraAnimator.Play("FloorMove");
        }
    }
    /// <summary>
    /// 設置鏡頭到頂層
    /// </summary>
    public void CameraSetToTop() {
        if (CameraAnimator != null) {
            CameraAnimator.Play("Top");
        }
    }

    /// <summary>
    /// Waits 1s, plays the sound and death animation, then waits 0.5s more. When a reward is
    /// available, it shows the position's EffectRoot and hides the model. The id is removed last,
    /// so waiters resume about 1.5s after the show starts.
    /// </summary>
    IEnumerator DeadShow(long id, GameObject partnerModel) {
        yield return new WaitForSeconds(1f);
        TeldatiaModuleManager.audioMoule.PlaySE("se_char_sprint_02");
        partnerModel.GetComponent<Animator>().Play(AnimStateName.Dead.ToString());
        yield return new WaitForSeconds(0.5f);
        if (trialService.IsCanGetReward()) {
            Transform effect = partnerModel.transform.parent.FindChild("EffectRoot");
            if (effect == null) {
                TeldatiaDebug.LogWarning("Effect Root not exist");
            }
            else {
                effect.gameObject.SetActive(true);
            }
            partnerModel.SetActive(false);
        }
        waitDeadShowList.Remove(id);
    }

    /// <summary>
    /// 等待所有夥伴出現
    /// </summary>
    public IEnumerator WaitForPartnerModelCreated() {
        // Polls every fixed update until each queued model has reported creation.
        while (partnerModelIds.Count > 0) {
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// 所有夥伴Model建立完成。
    /// </summary>
    IEnumerator AllPartnerModelCreateFinished() {
        // Waits for all models first, then for any running death animations, and only then checks
        // the reward state.
        yield return StartCoroutine(WaitForPartnerModelCreated());

        if (hasDeadShow) {
            while (waitDeadShowList.Count > 0) {
                yield return new WaitForFixedUpdate();
            }
            hasDeadShow = false;
        }

        //隱藏前先播動畫
        if (trialService.IsCanGetReward()) {

            // Enemies that were already dead are hidden only when a reward can be taken; otherwise
            // they stay in their dead pose.
            foreach (GameObject go in alreadyDeadParents) {
                go.SetActive(false);
            }

            // A half-second pause sits between hiding the dead and showing the reward effect.
            yield return new WaitForSeconds(0.5f);
            TrialTowerView.Inst.ShowCanRewardEffect();
            // On the top floor the upper statue is the one switched.
            if (trialService.IsTopFloorNow()) {
                UpdateCupUpState();
            }
            else {
                UpdateCupState();
            }
        }
    }

    /// <summary>
    /// 中層寶物狀態
    /// </summary>
    private void UpdateCupState() {
        if (CupAnimator == null) {
            return;
        }
        if (trialService.IsCanGetReward()) {
            // The statue's animator and the position's animator get the same state, so the two
            // stay in step.
            CupAnimator.Play("Ture");
            CupPosition.GetComponent<Animator>().Play("Ture");
        }
        else {
            CupAnimator.Play("Idle");
            CupPosition.GetComponent<Animator>().Play("Idle");
        }
    }
    /// <summary>
    /// 上層寶物狀態
    /// </summary>
    private void UpdateCupUpState() {
        if (CupUpAnimator == null) {
            return;
        }
        if (trialService.IsCanGetReward()) {
            CupUpAnimator.Play("Ture");
            CupUpPosition.GetComponent<Animator>().Play("Ture");
        }
        else {
            CupUpAnimator.Play("Idle");
            CupUpPosition.GetComponent<Animator>().Play("Idle");
        }
    }
    /// <summary>
    /// 播中層的獎勵動畫
    /// </summary>
    public void PlayCupGetReward() {
        if (CupAnimator == null) {
            return;
        }
        // Plays the sound, then puts both animators into "Get".
        TeldatiaModuleManager.audioMoule.PlaySE("se_wing_03");
        CupAnimator.Play("Get");
        CupPosition.GetComponent<Animator>().Play("Get");
    }
    /// <summary>
    /// 播上層的獎勵動畫
    /// </summary>
    public void PlayCupUpGetReward() {
        if (CupUpAnimator == null) {
            return;
        }
        TeldatiaModuleManager.audioMoule.PlaySE("se_wing_03");
        CupUpAnimator.Play("Get");
        CupUpPosition.GetComponent<Animator>().Play("Get");
    }
    /// <summary>
    /// 上層獎勵直接回復Idle
    /// </summary>
    public void PlayCupUpFinishTurn() {
        if (CupUpAnimator == null) {
            return;
        }
        // Only the statue's animator is set to "Ture"; the position's animator is left in its
        // current state.
        CupUpAnimator.Play("Ture");
    }
}
