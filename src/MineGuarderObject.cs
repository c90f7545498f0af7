/*
 * Shows one mine guard partner: name, level, star rank, job icon and its 3D model loaded under
 * modelParent. Both SetPartner overloads clear the widgets through Init, fill them from the
 * partner and start LoadModel. The overload with hp also sets the job name and an HP bar. Once the
 * model is loaded, it plays the Dead state if hp is 0 or less. LoadModel keeps the current model
 * when its name equals the partner's model asset; otherwise it destroys it and instantiates the
 * new prefab.
 */
using UnityEngine;
using System.Collections;
using Packet;
using System;
using System.Collections.Generic;

public class MineGuarderObject : MonoBehaviour
{
    // +++ private +++
    private GameObject model;
    private Partner partner;

    // +++ SerializeField | Inspector 指派 +++
    [SerializeField]
    private UISlider partnerHpSlider;
    [SerializeField]
    private UILabel jobNameText;
    [SerializeField]
    private UILabel partnerNameText;
    [SerializeField]
    private UILabel partnerLvText;
    [SerializeField]
    private TeldatiaUIStars partnerRank;
    [SerializeField]
    private UISprite partnerJobIcon;
    [SerializeField]
    private Transform modelParent;

    //-------------------
    // 外部功能
    //-------------------
    public void SetPartner(Partner _partner, int hp)
    {
        // A null partner returns before Init, so the previous display is left untouched.
        if(null == _partner) return;
        partner = _partner;

        this.Init();
        this.SetPartner();
        this.SetHP(hp);

        this.jobNameText.text = _partner.detail.jobType.name;

        this.StartCoroutine(this.LoadModel(hp));        
    }

    public void SetPartner(Partner _partner)
    {
        if(null == _partner) return;
        partner = _partner;
        this.Init();
        this.SetPartner();

        this.StartCoroutine(this.LoadModel());
    }


    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Init hides the HP bar, and only SetHP shows it again, so the overload without hp leaves
        // it hidden.
        this.partnerHpSlider.gameObject.SetActive(false);
        this.jobNameText.text = string.Empty;
        this.partnerNameText.text = string.Empty;
        this.partnerLvText.text = string.Empty;
        this.partnerRank.gameObject.SetActive(false);
        this.partnerJobIcon.enabled = false;
    }

    /// <summary>
    /// 設定夥伴資料
    /// </summary>
    private void SetPartner()
    {
        this.partnerNameText.text = partner.detail.name;
        this.partnerLvText.text = partner.lv.ToString();
        this.partnerRank.value = partner.starRank;
        this.partnerRank.gameObject.SetActive(true);
        this.partnerJobIcon.spriteName = partner.detail.jobType.icon;
        this.partnerJobIcon.enabled = true;
        // Filling the partner also activates the whole object, so an inactive guard slot becomes
        // visible.
        this.gameObject.SetActive(true);
    }
    private void SetHP(int hp )
    {
        IPartnerService partnerService = TeldatiaModuleManager.dataModule.partnerService;
        Debug.Log("須補上對方所有角色星等總合");
        // The total is computed from the partner alone, with empty lists and 0 for the other
        // arguments; its hp is the denominator for the slider value.
        PartnerTotalAbility totalAbility = partnerService.GetRivalPartnerTotalAbility(partner
                                                                              , new List<Equipment>()
                                                                              , new List<Treasure>()
                                                                              , new List<HolyTreasure>()
                                                                              , 0
                                                                              , new List<LeagueResearch>());
        TeldatiaDebug.LogWarning("MineGuarderObject.SetHP()：" +
                             "PartnerTotalAbility能力取得的部分，" +
                             "尚未放入真實的 List<Equipment> 與 List<Treasure> 去計算");
        //以服務生成敵人的HP
        this.partnerHpSlider.value = hp / totalAbility.hp;
        this.partnerHpSlider.gameObject.SetActive(true);
    }

    private IEnumerator LoadModel(int hp)
    {
        // Waits until the model load has finished, so the Dead state is played on the freshly
        // created model.
        yield return this.StartCoroutine(this.LoadModel());

        // Living guards keep their default animation; a missing model or Animator ends the
        // coroutine without a message.
        if(hp > 0) yield break;
        if(null == this.model) yield break;
        
        Animator modelAnim = this.model.GetComponent<Animator>();
        if(null == modelAnim) yield break;

        modelAnim.Play("Dead");
    }

    /// <summary>
    /// 讀取角色模型
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadModel()
    {
        IPartnerService partnerService = TeldatiaModuleManager.dataModule.partnerService;
        PartnerData partnerData = partnerService.GetPartnerDataByID(this.partner.detail.id);

        // Without partner data, any old model is destroyed and nothing is loaded in its place.
        if(null == partnerData)
        {
            if(null != this.model) UnityEngine.Object.DestroyImmediate(this.model);
            yield break;
        }

        if(null != this.model)
        {
            // The reload is skipped when the existing model's name equals the model asset name.
            if(this.model.name == partnerData.model) yield break;

            UnityEngine.Object.DestroyImmediate(this.model);
        }

        yield return this.StartCoroutine(
            TeldatiaModuleManager.assetModule.LoadAsset(
                partnerData.model, prefab =>
                {
                    // A null prefab leaves model null, since any previous model was already
                    // destroyed above.
                    if(null == prefab) return;
                    this.model = CreateUtils.CreateByPrefab(prefab, this.modelParent, true);
                }
            )
        );
    }
}
