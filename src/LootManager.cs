/*
 * Spawns loot objects for defeated monsters and collects them in order. Add spawns the battle's
 * random items from BattleData plus the monster's fixed loot ids. Each spawn loads the asset if it
 * is missing and takes an instance from the effect manager's pool. The instance is parented under
 * LootRoot and registered in loots. SchduleObtain queues loot, and Update obtains at most one per
 * frame. Empty drops destroyed entries before it reports.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战场掉落物管理
/// </summary>
public class LootManager : MonoBehaviour {

	/// <summary>
	/// Created in Awake under StageRoot.go, so a StageRoot must exist when this component is added.
	/// </summary>
	public GameObject lootRoot{ get; private set; }
	public int treasureAmount;

	public List<Loot> loots;

	/// <summary>
	/// A FIFO queue of loot waiting to be obtained, drained by Update.
	/// </summary>
	private Queue< Loot > queue;

    void Awake() {
		
		queue = new Queue< Loot >();
		loots = new List<Loot>();
        lootRoot = new GameObject("LootRoot");
        lootRoot.transform.parent = StageRoot.go.transform;
        lootRoot.transform.localPosition = Vector3.zero;
	}

	// Update is called once per frame
	void Update () {

        // One loot per frame: three scheduled loots take three frames.
        if(queue.Count>0){
			Loot loot = queue.Dequeue();
			loot.BeObtained();
		}
    }
    
	public void Remove(Loot loot){
		loots.Remove(loot);
	}

	/// <summary>
	/// 增加新的掉落物品
	/// </summary>
	public GameObject Add( Monster monster, Vector3 pos){
        DataModule dataModule = TeldatiaModuleManager.dataModule;

        // The monster data is not read. Every call returns BattleData.GetBattleItems, so each
        // monster passed to Add spawns that whole list.
        Packet.ItemAmount[] randomItems = GetRandomItems( monster.monsterData);
        //生成掉落的随机物品
		foreach( Packet.ItemAmount itemAmount in randomItems) {

			// An amount of 3 starts three separate spawn coroutines, while zero or a negative
			// amount starts none.
			for( int i = 1; i <= itemAmount.amount; i++ ){
                StartCoroutine(Instantiate(itemAmount.item, pos, null));
            }
        }
        //生成掉落的固定物品
		foreach (long itemId in monster.loots)
        {
            ItemData itemData = dataModule.bagService.GetItemDataById(itemId);
            StartCoroutine(Instantiate(itemData, pos, null));
        }
		
		// Always returns null, because spawning finishes later inside the coroutines.
		return null;
    }

	/// <summary>
	/// 获取本场战斗的掉落物品
	/// </summary>
	/// <returns>The random items.</returns>
	/// <param name="monsterData">Monster data.</param>
	protected Packet.ItemAmount[] GetRandomItems( MonsterData monsterData ){
        BattleData battleData  = BattleManager.Instance.battleData;
        return battleData.GetBattleItems();
	}

	/// <summary>
    /// 生成物品
    /// </summary>
	/// <returns>The instantiate.</returns>
	/// <param name="itemData">Item data.</param>
	/// <param name="pos">Position.</param>
	protected IEnumerator Instantiate( ItemData itemData, Vector3 pos, System.Action<Loot> callback = null ){
		
        string assetId = itemData.lootModel;

        IAssetModule assetModule = TeldatiaModuleManager.assetModule;

        // The asset module's indexer serves cached assets. On a miss the asset is loaded and then
        // read again.
        GameObject original = assetModule[assetId] as GameObject;
        
		if (original == null) {
			
			AssetWork assetWork = assetModule.CreateWork();
			assetWork.Add(assetId);
			yield return StartCoroutine(assetWork.Wait());
			original = assetModule[assetId] as GameObject;
		}

        // Uses the effect manager's pool, so EffectManager.Initialize must have created it before
        // loot spawns.
        GameObject clone = BattleManager.effectManager.recycleGameObjectPool.Dequeue(original, pos, true);
        clone.transform.parent = lootRoot.transform;
		// Random.Range over ints excludes the upper bound, giving a yaw from 0 to 359 degrees.
		clone.transform.rotation = Quaternion.Euler( new Vector3( 0, Random.Range( 0, 360), 0 ) ); 

        // The loot prefab must carry a Loot component on itself or a child, because the next line
        // uses it.
        Loot loot = clone.GetComponentInChildren<Loot>();

        loot.itemData = itemData;

		// Staggers each loot with a random delayTime between 0.05 and 0.35.
		loot.delayTime=Random.Range(0.05f,0.35f);
		loots.Add(loot);

		if (callback != null) {

			callback(loot);
		}
    }

	public void GetAllLootToTarget(Actor target)
    {
        foreach (Loot loot in loots)
        {
            if (loot == null)
                continue;
            // This is the same value TrialTowerAdd assigns to its spawns. Null entries are
            // skipped.
            loot.distance = int.MaxValue;
        }
    }
    /// <summary>
    /// 外放的是否为空
    /// </summary>
	/// <value><c>true</c> if empty; otherwise, <c>false</c>.</value>
	public bool  Empty{
		get{ 
			if(loots==null) return true;
			// Unity's overloaded == treats destroyed objects as null, so this getter also prunes
			// destroyed loot from the list.
			loots.RemoveAll (x=>x==null);
			if(loots.Count <= 0)return true;
			return false;
		}
	}

	/// <summary>
	/// 保证掉落物被排队依次获得
	/// </summary>
	/// <param name="loot">Loot.</param>
	public void SchduleObtain( Loot loot ){

		queue.Enqueue( loot );
	}

    public void TrialTowerAdd(Vector3 pos)
    {
        IBagService bagService= TeldatiaModuleManager.dataModule.bagService;
        // These are the HP and SP recovery items, whose ids are looked up through ParameterData.
        ItemData[] items = new ItemData[2]
        {
            bagService.GetItemDataById(ParameterData.Find(ParameterEnum.TRIAL_HP_RECOVER_ITEMID)),
            bagService.GetItemDataById(ParameterData.Find(ParameterEnum.TRIAL_SP_RECOVER_ITEMID))
        };

        foreach (ItemData itemData in items )
        {
            // The callback runs after the loot is registered and sets its distance to
            // int.MaxValue.
            StartCoroutine(Instantiate(itemData, pos, (loot) => { loot.distance = int.MaxValue; }));
        }
    }
}
