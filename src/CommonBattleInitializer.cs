/*
 * Builds a battle scene in a fixed order. It creates a StageRoot under "3DRoot" and a
 * BattleManager under StageRoot, then stores the data, view and type. InitializeRoutine then
 * creates the managers and gestures and runs five overridable coroutine hooks one after another.
 * Finally it starts the stage manager's ReadyRoutine. Subclasses change manager types by
 * overriding the Create methods, and the base hooks finish at once. OnDestroy removes the
 * GestureManager that CreateGestures added.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 普通战斗初始化器
/// </summary>
public class CommonBattleInitializer :MonoBehaviour {

    /// <summary>
    /// Assigned at the start of InitializeRoutine rather than in Awake. CreateGestures depends on
    /// InitializeRoutine having run first.
    /// </summary>
    protected FingerGesturesModule fingerGesturesModule;

    protected IAssetModule assetModule;

    protected DataModule dataModule;

    void Awake () {
        dataModule = TeldatiaModuleManager.dataModule;
    }

    void OnDestroy() {
		//battle
		FingerGesturesModule gesturesModule = TeldatiaModuleManager.fingerGesturesModule;

		if( gesturesModule != null ){
			// Removes the component added by CreateGestures, so a later battle can add a fresh
			// one.
			Destroy( gesturesModule.gameObject.GetComponent<GestureManager>() );
		}

	}

    public IEnumerator Initialize( BattleData battleData, ICommonBattleView battleView, BattleConfig battleConfig,  CommonBattleType commonBattleType)
    {
        // Must come first because CreateBattleManager parents the new object under StageRoot.go.
        CreateStageRoot();

        //创建战斗的manager
        BattleManager battleManager = CreateBattleManager();

        battleManager.SetBattleData(battleData, battleConfig);

        battleManager.SetBattleView(battleView);

        battleManager.SetCommonBattleType(commonBattleType);

        // The caller of Initialize resumes only after every hook in InitializeRoutine has
        // finished.
        yield return StartCoroutine(InitializeRoutine());

	}

	protected virtual IEnumerator InitializeRoutine(){

        fingerGesturesModule = TeldatiaModuleManager.fingerGesturesModule;
        assetModule  = TeldatiaModuleManager.assetModule;


        IGUIModule guiModule = TeldatiaModuleManager.guiModule;


        // The Create calls below use BattleManager.Instance. That instance was already set,
        // because Unity runs Awake during AddComponent on an active object.
        SetTeam();

        CreateStageManager();
		CreateActorManager();
		CreateLootManager();

        CreateBuffManager();
		CreateGestures();

		// Each hook waits for the previous one, in this order: map, after-map, team, skill,
		// loading.
		yield return StartCoroutine(CreateMapRoutine());

		yield return StartCoroutine( AfterMapCreatedRoutine() );

		yield return StartCoroutine(CreateTeamRoutine());

		yield return StartCoroutine(CreateSkillRoutine());

		yield return StartCoroutine(BattleLoadingRoutine());

        BattleManager.battleView.SetClickedUIActived(false);

        // Started without being yielded, so Initialize completes without waiting for the stage to
        // be ready.
        StartCoroutine(BattleManager.stageManager.ReadyRoutine());

	}

    protected virtual void SetTeam(){
        
		BattleManager.Instance.SetTeam(dataModule.teamService.team);	//队伍数据
	}

    protected virtual void CreateLootManager(){

		BattleManager.Instance.SetLootManager<LootManager>();		//掉落数据
	}

    protected virtual void CreateActorManager()
    {
        BattleManager.Instance.SetActorManager<ActorManager>(); 	//角色管理器
    }

    protected virtual void CreateStageManager()
    {
        BattleManager.Instance.SetStageManager<StageManager>();	    //关卡管理器
	}

    protected virtual void CreateBuffManager(){

		BattleManager.Instance.SetBuffManager<BuffManager>();		    //BUFF管理器
	}

    protected void CreateStageRoot()
    {
        var stageRoot = new GameObject(typeof(StageRoot).Name);
        // Requires an active object named "3DRoot" in the scene. Otherwise Find returns null and
        // reading transform throws.
        stageRoot.transform.parent = GameObject.Find("3DRoot").transform;
        stageRoot.transform.localPosition = Vector3.zero;
        stageRoot.AddComponent<StageRoot>();
    }

    protected BattleManager CreateBattleManager()
    {
        var battleRoot = new GameObject(typeof(BattleManager).Name);
        battleRoot.transform.parent = StageRoot.go.transform;
        battleRoot.transform.localPosition = Vector3.zero;
        battleRoot.transform.localRotation = Quaternion.Euler(Vector3.zero);

        //创建战斗的manager
        BattleManager battleManager = battleRoot.AddComponent<BattleManager>();

        return battleManager;
    }

    /// <summary>
    /// Uses fingerGesturesModule, so it must be called after InitializeRoutine has assigned it.
    /// </summary>
    protected virtual void CreateGestures()
    {
        fingerGesturesModule.gameObject.AddComponent<GestureManager>();
    }

    #region 子类重写部分
    /// <summary>
    /// All five hooks below do nothing in this class and exist for subclasses to override.
    /// </summary>
    protected virtual IEnumerator CreateTeamRoutine()
    {
        yield break;
    }

    protected virtual IEnumerator CreateSkillRoutine()
    {
        yield break;
    }

    protected virtual IEnumerator CreateMapRoutine()
    {
        yield break;
    }

    protected virtual IEnumerator AfterMapCreatedRoutine()
    {
        yield break;
    }

    protected virtual IEnumerator BattleLoadingRoutine()
    {
        yield break;
    }
    #endregion
}
