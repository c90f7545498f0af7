/*
 * Drives one kingdom map. On its first call, SetMissionCountryMap indexes the MissionCountry
 * children by CountryID. On every call it refreshes each country's status, moves the master tag
 * onto the master country and places the team leader partner model beside the last country. The
 * partner model is loaded asynchronously and kept between calls, and OnEnable restarts its idle
 * animation. ShowNewCountryEffect passes effects to the listed countries and needs the index to
 * exist first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionKingdomMap : MonoBehaviour
{
    [SerializeField]
    private GameObject masterTag;
    [SerializeField]
    private Transform modelAnchor;

    /// <summary>
    /// Null until the first SetMissionCountryMap call and never rebuilt after it, so country
    /// children added later are not indexed.
    /// </summary>
    private Dictionary<long, MissionCountry> missionCountrys;

    private GameObject partnerModel;

    private const string PARTNER_IDLE_ANIM = "Idle_NoWeapon";
    private Animator partnerAnimator;

    public void SetMissionCountryMap()
    {
        if (missionCountrys == null)
        {
            MissionCountry[] mapAryItem = transform.GetComponentsInChildren<MissionCountry>();
            missionCountrys = new Dictionary<long, MissionCountry>();
            foreach (MissionCountry item in mapAryItem)
            {
                // When two children share a CountryID, the first one found is kept and the later
                // ones are logged and skipped.
                if (missionCountrys.ContainsKey(item.CountryID))
                {
                    TeldatiaDebug.LogWarning("MissionKingdomMap.SetMissionCountryMap(): 重複的MissionCountry,CountryID = " + item.CountryID);
                }
                else
                {
                    missionCountrys.Add(item.CountryID, item);
                }
            }
        }
             
        foreach (MissionCountry country in missionCountrys.Values)
        {
            country.SetStatus();
        }

        // Both steps look countries up in missionCountrys, so they run only after the index
        // exists.
        SetMasterTag();
        SetLastCountryModel();
    }

    private void OnEnable()
    {
        if (partnerAnimator != null)
        {
            partnerAnimator.Play(PARTNER_IDLE_ANIM);
        }
    }

    private void SetMasterTag()
    {
        long masterCountryId = TeldatiaModuleManager.dataModule.missionService.MasterCountryID;
        if (missionCountrys.ContainsKey(masterCountryId))
        {
            // The tag is reparented under the master country at a local offset of (0, 60, 0). When
            // the master country is not on this map, the tag is hidden.
            CreateUtils.SetParent(masterTag.transform, missionCountrys[masterCountryId].transform, Vector3.up * 60);
            masterTag.gameObject.SetActive(true);
        }
        else
        {
            masterTag.gameObject.SetActive(false);
        }
    }

    private void SetLastCountryModel()
    {
        Action deleteModel = () =>
        {
            if (partnerModel != null)
            {
                Destroy(partnerModel);
            }
        };

        // When the last country is not on this map, any existing partner model is destroyed and
        // nothing is loaded.
        long lastCountry = TeldatiaModuleManager.dataModule.missionService.LastCountryID;
        if (!missionCountrys.ContainsKey(lastCountry))
        {
            deleteModel();
            return;
        }

        Packet.Partner teamLeaderPartner = TeldatiaModuleManager.dataModule.missionService.GetTeamLeaderPartner();
        string modelName = teamLeaderPartner.detail.model;

        // Moves the anchor 40 units left of and below the last country and keeps its z. A country
        // at (200, 100) gives an anchor x of 160 and y of 60. Layer 8 is set on the model and its
        // direct children only.
        Action setModelPos = () =>
        {
            CreateUtils.SetParent(partnerModel.transform, modelAnchor);
            Vector3 modPos = modelAnchor.localPosition;
            modPos.x = missionCountrys[lastCountry].transform.localPosition.x - 40;
            modPos.y = missionCountrys[lastCountry].transform.localPosition.y - 40;
            modelAnchor.localPosition = modPos;

            partnerModel.layer = 8;
            foreach (Transform child in partnerModel.transform)
            {
                child.gameObject.layer = 8;
            }

            partnerAnimator.Play(PARTNER_IDLE_ANIM);
        };


        // An existing model is only repositioned when its name equals modelName. Otherwise the
        // prefab is loaded and swapped in.
        if ((partnerModel != null) && (partnerModel.name.Equals(modelName)))
        {
            setModelPos();
        }
        else
        {
            // The coroutine runs on ViewManager.Inst rather than on this object. A null prefab
            // leaves the previous model in place.
            ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<GameObject>(modelName, prefab =>
            {
                if (prefab == null)
                    return;

                // The old model is destroyed only after the new prefab has arrived, so a failed
                // load keeps the old one visible.
                deleteModel();
                partnerModel = CreateUtils.CreateByPrefab(prefab, modelAnchor);
                partnerAnimator = partnerModel.GetComponent<Animator>();
                setModelPos();

                //翅膀模型
                if (!string.IsNullOrEmpty(teamLeaderPartner.wingModel))
                {
                    // A model without a WingRoot child gets no wing, even when a wing model is
                    // set.
                    GameObject wingRoot = partnerModel.FindInChildren("WingRoot");
                    if (wingRoot == null)
                        return;

                    ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(teamLeaderPartner.wingModel, wingPrefab =>
                    {
                        if (wingPrefab == null)
                            return;

                        GameObject wing = CreateUtils.CreateByPrefab(wingPrefab, wingRoot.transform);
                        wing.layer = 8;
                        foreach (Transform child in wing.transform)
                        {
                            child.gameObject.layer = 8;
                        }

                        // Every particle system in the wing is switched off by deactivating its
                        // GameObject right after the wing is created.
                        ParticleSystem[] particleSystems = wing.GetComponentsInChildren<ParticleSystem>();
                        if (particleSystems != null)
                        {
                            foreach (ParticleSystem ps in particleSystems)
                            {
                                ps.gameObject.SetActive(false);
                            }
                        }
                    }));
                }
            }));
        }
    }

    /// <summary>
    /// 顯示新解鎖國家特效
    /// </summary>
    public void ShowNewCountryEffect(List<long> newCountryIds)
    {
        // Returns quietly until SetMissionCountryMap has built the index. Unknown country ids are
        // logged and skipped.
        if (missionCountrys == null)
            return;

        foreach (long countryId in newCountryIds)
        {
            if (!missionCountrys.ContainsKey(countryId))
            {
                TeldatiaDebug.LogWarning("MissionKingdomMap.ShowNewCountryEffect()：此國度地圖沒有此國家id ==「" + countryId + "」！");
                continue;
            }
            missionCountrys[countryId].ShowNewCountryEffect();
        }
    }
}
