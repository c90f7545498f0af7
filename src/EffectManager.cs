/*
 * Preloads battle effect prefabs, warms a recycle pool with copies, and plays effects by taking
 * pooled instances at given positions. Initialize must finish before any Play method is called. It
 * creates the pool, loads a fixed set of effect assets and pre-instantiates copies of them, then
 * loads buff assets. A hero's own hit effects are loaded on first use and cached by asset id in
 * monsterBeaten. The move marker is a single toggled object, not pooled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EffectManager : MonoBehaviour
{
    /// <summary>
    /// Created as a child of this object in CreatRecycleGameObjectPool. LootManager also draws loot
    /// instances from it.
    /// </summary>
    public RecycleGameObjectPool recycleGameObjectPool;

    public GameObject movePoint;
    public GameObject monsterBeaten_N;
	/// <summary>
	/// Keys are the hero's knock-effect asset ids. Values are the loaded prefabs, not instances.
	/// </summary>
	public Dictionary<string, GameObject> monsterBeaten = new Dictionary<string, GameObject>();
    public GameObject heroBeaten;
    public GameObject monsterDead;
    public GameObject monsterBorn01;
    public GameObject monsterBorn02;
    public GameObject feverBorn;

    public IEnumerator Initialize()
    {
        // The pool has to exist before CreateInitEffectRoutine starts enqueuing copies into it.
        this.CreatRecycleGameObjectPool();

        yield return StartCoroutine(CreateInitEffectRoutine());

        yield return StartCoroutine(CreateBuffRoutine());
    }

    private IEnumerator CreateInitEffectRoutine()
    {
        IAssetModule assetModule = TeldatiaModuleManager.assetModule;
        AssetWork work = assetModule.CreateWork();
        work.Add("Point_001");
        work.Add("MonsterBeaten_001");
        work.Add("CharBeaten_001");
        work.Add("Effect_Dead_005");
        work.Add("Effect_Born_006");
        work.Add("Effect_Born_007");
        work.Add("Effect_born_009");
        // Each Load below reads an asset only after the whole work has finished loading.
        yield return StartCoroutine(work.Wait());

        // A single instance parented under StageRoot and hidden until PlayMovePointAt shows it.
        movePoint = CreateUtils.CreateByPrefab(work.Load<GameObject>("Point_001"), StageRoot.go.transform, true);
        movePoint.SetActive(false);
        monsterBeaten_N = work.Load<GameObject>("MonsterBeaten_001");
        // Pre-instantiates three copies into the pool. Hero hits, born 02 and fever born get one
        // copy each.
        BeforeEnqueue(monsterBeaten_N, 3);
        heroBeaten = work.Load<GameObject>("CharBeaten_001");
        BeforeEnqueue(heroBeaten, 1);
        monsterDead = work.Load<GameObject>("Effect_Dead_005");
        BeforeEnqueue(monsterDead, 3);
        monsterBorn01 = work.Load<GameObject>("Effect_Born_006");
        BeforeEnqueue(monsterBorn01, 3);
        monsterBorn02 = work.Load<GameObject>("Effect_Born_007");
        BeforeEnqueue(monsterBorn02, 1);

        feverBorn = work.Load<GameObject>("Effect_born_009");
        BeforeEnqueue(feverBorn, 1);
    }

    private IEnumerator CreateBuffRoutine()//不需要创建effect 所以不需要返回 this
    {
        // Buff assets are only loaded here, with a null callback; nothing is instantiated.
        List<string> buffAssets = TeldatiaModuleManager.dataModule.battleService.GetBuffAssetIds();
        yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAssets(buffAssets.ToArray(), null));
    }

    private void CreatRecycleGameObjectPool()
    {
        GameObject recycleGameObjectPoolObject = new GameObject(typeof(RecycleGameObjectPool).Name);
        recycleGameObjectPoolObject.transform.parent = this.transform;
        recycleGameObjectPoolObject.transform.localPosition = Vector3.zero;
        recycleGameObjectPool = recycleGameObjectPoolObject.AddComponent<RecycleGameObjectPool>();
    }

    //战场中怪物出场
    public GameObject PlayMonsterBornAt(Vector3 pos, int monsterClass)
    {
        // go is never assigned, so this method always returns null, even though an effect plays.
        GameObject go = null;
        // Classes 1, 6 and 8 use monsterBorn01 and class 2 uses monsterBorn02. Any other value
        // plays nothing.
        switch (monsterClass)//为什么不用优雅的enum 来表示怪物种类
        {
            case 1://普通怪物
                DequeueEffect(monsterBorn01, pos);
                break;
            case 2://大怪物出场
                DequeueEffect(monsterBorn02, pos);
                break;
            case 8://首领怪物
                DequeueEffect(monsterBorn01, pos);
                break;
            case 6:
                DequeueEffect(monsterBorn01, pos);
                break;
        }

        return go;
    }

    //怪物死亡
    public GameObject PlayMonsterDeadAt(Vector3 pos)
    {
        GameObject go = DequeueEffect(monsterDead, pos);
        return go;
    }

    //显示角色移动的目的地标志
    public void PlayMovePointAt(Vector3 pos)
    {
        if (!movePoint.activeSelf)
            ShowMovePoint(true);
        // Only x and z come from pos; the height is fixed at 33.7.
        movePoint.transform.position = new Vector3(pos.x, 33.7f , pos.z);//GroundY MOVE_POINT_OFFSET
    }
    public void ShowMovePoint(bool show)
    {
        movePoint.SetActive(show);
    }
    //获取目的地标志
    public Transform GetMoveTargetPoint()
    {
        // Returns null while the marker is hidden, which signals that there is no current move
        // target.
        if (movePoint.activeSelf)
            return movePoint.transform;
        return null;
    }
    //怪物受击
    public void PlayMonsterBeatenAt(Vector3 pos)
    {
        DequeueEffect(monsterBeaten_N, pos);
    }
    /// <summary>
    /// 怪物受击
    /// </summary>
    public void PlayMonsterBeatenAt(Vector3 pos, Hero hero, bool isCrit)
    {
        string effectUrl = hero.partner.detail.paraclete.knockEffect;

        // A critical hit swaps in the heavy knock effect. Both effects come from the hero's
        // partner detail.
        if (isCrit)
            effectUrl = hero.partner.detail.paraclete.knockEffectHeavy;

        // "-1" selects the default pooled monsterBeaten_N effect instead of a per-hero asset.
        if (effectUrl == "-1")
        {
            PlayMonsterBeatenAt(pos);
        }
        else
        {
            if (monsterBeaten.ContainsKey(effectUrl))
            {
                // A recycleTime of 1 makes DequeueEffect attach an AutoRecycle with a duration of
                // 1.
                DequeueEffect(monsterBeaten[effectUrl], pos,1);
            }
            else
            {
                // The effect plays in the load callback, possibly on a later frame. If two hits
                // arrive before the load ends, both start a load, and the ContainsKey check keeps
                // the second Add from throwing.
                StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(effectUrl, (obj) =>
                    {
                        if (!monsterBeaten.ContainsKey(effectUrl))
                        {
                            monsterBeaten.Add(effectUrl, obj);
                        }
                        DequeueEffect(obj, pos,1);
                    }));
            }
        }
    }
    //角色受击
    public void PlayHeroBeatenAt(Vector3 pos)
    {
        DequeueEffect(heroBeaten, pos);
    }

    protected GameObject InstantiateAt(GameObject original, Vector3 pos, bool IsAddingLocalPosition = false)
    {   
        // Clones at pos with the prefab's own rotation and parents the clone under StageRoot. The
        // flag also adds the prefab's local offset to the world position.
        GameObject clone = Object.Instantiate(original, pos, original.transform.rotation) as GameObject;
        clone.transform.parent = StageRoot.go.transform;
        if (IsAddingLocalPosition)
            clone.transform.position += original.transform.localPosition;

        return clone;
    }

    /// <summary>
    /// Ends immediately without spawning anything.
    /// </summary>
    public IEnumerator DropCoins(Vector3 pos, float destroyTime = 3)
    {
        yield break;
    }
    //战场中播放夜战时怪物出场的特效
    public void PlayFeverBormAt(Vector3 pos)
    {
        DequeueEffect(feverBorn, pos);
    }

    public void BeforeEnqueue(GameObject effect, int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            GameObject obj = Instantiate(effect);
            // Strips Unity's "(Clone)" suffix, so the pooled copy carries the prefab's exact name.
            obj.name = obj.name.Replace("(Clone)", string.Empty);
            recycleGameObjectPool.Enqueue(obj);
        }
    }

    public GameObject DequeueEffect(GameObject effect, Vector3 pos, float recycleTime = 0)
    {
        GameObject go = recycleGameObjectPool.Dequeue(effect, pos, true);
        // With the default recycleTime of 0, no AutoRecycle is attached here.
        if (recycleTime > 0)
        {
            AutoRecycle ar = go.GetComponent<AutoRecycle>();
            // An AutoRecycle that already exists keeps its earlier duration; only a newly added
            // one gets recycleTime.
            if (ar == null)
            {
                ar = go.AddComponent<AutoRecycle>();
                ar.duration = recycleTime;
            }

        }
        return go;
    }
}
