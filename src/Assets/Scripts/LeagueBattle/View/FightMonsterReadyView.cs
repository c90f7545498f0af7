/*
 * Shows a boss monster's detail panel with name, level, element icon, race name, a seven-star rank
 * row and a 3D model, plus fight and close buttons. Awake caches the fourteen star objects by
 * hierarchy path, and Start hands the controller's handler to addNotify and hooks up the buttons.
 * UpdateView fills the widgets and starts an asynchronous model load whose callback places the
 * model inside the panel. Show(false) hides the panel and destroys any loaded model, and the two
 * buttons send Fight or Close click events through notify.
 */
using UnityEngine;
using System;
using Packet;
using Assets.Scripts.LeagueBattle.Event;

namespace Assets.Scripts.LeagueBattle.View
{
    public class FightMonsterReadyView : BaseComponet
    {
        private const string BOSS_ANIM_NAME = "Idle";

        public UILabel labelLv;
        public UILabel labelName;
        public UILabel labelTypeName;
        public UISprite spriteElementIcon;
        private GameObject[] gbLightStarts;
        private GameObject[] gbDarkStarts;

        public UIButton buttonFight;
        public UIButton buttonClose;

        private GameObject bossModel;

        public UIPanel panel;
        public void Awake()
        {

            // Each star slot has a lit object and a dark object, found as StarImg_1 to StarImg_7
            // under BossStars and under BossStars/StarDeep; Transform.Find returns null for a
            // missing path, so the .gameObject access throws if the prefab lacks one.
            gbLightStarts = new GameObject[7];
            gbDarkStarts = new GameObject[7];
            for (int i = 0; i < 7; ++i)
            {
                gbLightStarts[i] = transform.Find("Panel/Info/BossStars/StarImg_" + (i + 1)).gameObject;
                gbDarkStarts[i] = transform.Find("Panel/Info/BossStars/StarDeep/StarImg_" + (i + 1)).gameObject;
            }
        }

        void Start()
        {
            // Passes the controller's OnNotification to addNotify, which the notify calls in the
            // click handlers below go through.
            addNotify(new System.EventHandler(BaseApp.GetControl(gameObject).OnNotification));
            buttonFight.onClick.Add(new EventDelegate(ButtonFight_OnClick));
            buttonClose.onClick.Add(new EventDelegate(ButtonClose_OnClick));
        }

        public override void Show(bool show)
        {
            panel.gameObject.SetActive(show);

            // The model only exists after a finished load, so hiding before that destroys nothing.
            if (!show && bossModel != null)
            {
                DestroyImmediate(bossModel);
            }

        }


        public void UpdateView(MonsterData bossData, bool isCanAtk)
        {
            labelName.text = bossData.name;
            labelLv.text = bossData.level + string.Empty;

            buttonFight.gameObject.SetActive(isCanAtk);
            // Star i is lit when rank is greater than i: rank 3 lights stars 1 to 3 and darkens 4
            // to 7, rank 0 or less leaves all seven dark, and rank 7 or more lights them all.
            for (int i = 0; i < 7; ++i)
            {
                if (bossData.rank > i)
                {
                    gbLightStarts[i].SetActive(true);
                    gbDarkStarts[i].SetActive(false);
                }
                else
                {
                    gbLightStarts[i].SetActive(false);
                    gbDarkStarts[i].SetActive(true);
                }
            }

            TeldatiaModuleManager.guiModule.ChangeSprite(spriteElementIcon, bossData.elementType.iconAtlas, bossData.elementType.iconSprite);
            labelTypeName.text = bossData.race.raceName;

            // Runs when the asset load finishes; a null prefab leaves no model on screen.
            Action<GameObject> loadFinish = prefab =>
            {
                if (prefab == null) return;
                bossModel = CreateUtils.CreateByPrefab(prefab, panel.transform, true);
                // The model sits at a fixed offset inside the panel, turned 180 degrees around Y
                // and scaled up 50 times.
                bossModel.transform.localPosition = new Vector3(0f, -95f, -75f);
                bossModel.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
                bossModel.transform.localScale = new Vector3(50f, 50f, 50f);

                // Only the root, its children and its grandchildren move to the "2D UI" layer;
                // deeper descendants keep their prefab layer.
                bossModel.layer = LayerMask.NameToLayer("2D UI");
                for (int i = 0; i < bossModel.transform.childCount; ++i)
                {
                    var child = bossModel.transform.GetChild(i).gameObject;
                    child.layer = LayerMask.NameToLayer("2D UI");
                    for (int j = 0; j < child.transform.childCount; ++j)
                    {
                        child.transform.GetChild(j).gameObject.layer = LayerMask.NameToLayer("2D UI");
                    }
                }
                var animator = bossModel.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.Play(BOSS_ANIM_NAME);
                }
                // Switches off the whole GameObject carrying each particle system, including any
                // other components on that object.
                var particleSystems = bossModel.GetComponentsInChildren<ParticleSystem>();
                if (particleSystems != null)
                {
                    foreach (var particleSystem in particleSystems)
                    {
                        particleSystem.gameObject.SetActive(false);
                    }
                }
            };
            // The load runs as a coroutine on this component, so Unity stops it if this GameObject
            // is disabled before it finishes.
            StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(bossData.model, loadFinish));

        }

        public void ButtonFight_OnClick()
        {
            notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.Fight));
        }

        public void ButtonClose_OnClick()
        {
            notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.Close));
        }

    }

}
