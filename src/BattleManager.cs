/*
 * Holds the shared state of one battle (data, config, team and battle type) together with its
 * sub-managers and view, and exposes them through static accessors that read from the most
 * recently awakened instance. Awake sets Instance and OnDestroy clears it, so every static manager
 * accessor needs a live BattleManager. Loot, stage, buff and actor managers are added as
 * components on this GameObject through generic setters. The camera manager, effect manager and
 * view are passed in already built. GetBattleModel fetches the BattleModel lazily from the view
 * and caches it.
 */
using UnityEngine;
using Assets.Scripts.Battle.Model;
using Packet;


public class BattleManager : MonoBehaviour {

    /// <summary>
    /// Filled in Awake from the module manager, so it is null on any instance whose Awake has not
    /// yet run.
    /// </summary>
    protected DataModule dataModule;

	#region Manager
	private LootManager _lootManager;
	private CameraManager _cameraManager;
	private StageManager _stageManager;
	private BuffManager _buffManager;
	private EffectManager _effectManager;
	private ActorManager _actorManager;
	private ICommonBattleView _battleView;


	public static BattleManager Instance{ get; protected set; }
	public static LootManager lootManager{ get { return Instance._lootManager; } }
	public static StageManager stageManager{get{return Instance._stageManager;} }
	public static CameraManager cameraManager{ get { return Instance._cameraManager; } }
	public static BuffManager buffManager{ get { return Instance._buffManager; } }
	public static EffectManager effectManager{ get { return Instance._effectManager; } }
	public static ICommonBattleView battleView{ get { return Instance._battleView; } }
	public static ActorManager actorManager{ get { return Instance._actorManager; } }
	#endregion

	
	#region Interface
	public BattleData battleData{ get; protected set; }
	public Packet.Partner[] team{ get; protected set; }
	public BattleConfig battleConfig{ get; protected set; }
	public CommonBattleType commonBattleType { get; protected set; }
	#endregion

    /// <summary>
    /// Cache for GetBattleModel; it stays null while the view is not a BattleView.
    /// </summary>
    private BattleModel _battleMode;
    public static BattleModel GetBattleModel()
    {
        if (Instance == null)
            return null;

        // The lookup is repeated on each call until a BattleModel is found. A view of any other
        // type always yields null.
        if (Instance._battleView is BattleView && Instance._battleMode == null)
        {
            Instance._battleMode = (Instance._battleView as BattleView).GetComponent<BattleModel>();
        }

        return Instance._battleMode;
    }

	/// <summary>
	/// If several BattleManagers awaken, the last one wins the static slot.
	/// </summary>
	void Awake() {
		Instance = this;
        //模块注入
        dataModule = TeldatiaModuleManager.dataModule;
	}

	void OnDestroy () {
		Instance = null;
	}

	#region Method

	public void SetBattleData( BattleData battleData, BattleConfig battleConfig = null ) {

        this.battleData = battleData;
		// A null config is replaced with a default BattleConfig, so battleConfig is never null
		// after this call.
		this.battleConfig = battleConfig ?? new BattleConfig();
	}

	public void SetTeam(Packet.Partner[] team ){

        this.team = team;
	}

	#region Set Manager

	/// <summary>
	/// Each call adds a new component of type T. Calling it twice leaves two components and keeps a
	/// reference only to the newer one.
	/// </summary>
	public void SetLootManager<T>() where T : LootManager {
		Instance._lootManager = Instance.gameObject.AddComponent<T>();
	}

	public void SetStageManager<T>() where T : StageManager {
		Instance._stageManager = Instance.gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Unlike the loot, stage, buff and actor managers, this one is not created here; the caller
	/// owns the instance passed in.
	/// </summary>
	public void SetCameraManager(CameraManager cameraManager ){

		_cameraManager = cameraManager;
	}

    public void SetEffectManager(EffectManager effectManager)
    {
        _effectManager = effectManager;
    }

	public void SetBuffManager<T>() where T : BuffManager {
		Instance._buffManager = Instance.gameObject.AddComponent<T>();
	}

	public void SetActorManager<T>() where T : ActorManager {
		Instance._actorManager = Instance.gameObject.AddComponent<T>();
	}

	public void SetBattleView(ICommonBattleView  commonBattleView  ){
		
		_battleView = commonBattleView;
	}


    public void SetCommonBattleType(CommonBattleType commonBattleType)
    {
        this.commonBattleType = commonBattleType;
    }
	#endregion

	#endregion

}
