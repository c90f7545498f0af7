/*
 * Runs a boss's entrance as one coroutine. It freezes the battle by stopping BGM, disabling input,
 * pausing monsters and the friend, and making the boss invincible. It then loads and plays an
 * optional camera-effect prefab while the boss plays its born animation. Afterwards it shows a 2D
 * effect, starts the boss BGM and tweens the effect camera back to the main camera's position.
 * Finally it restores the camera, layers and battle state and fills the boss HP bar. Setup steps
 * store state (CameraEffectObj, cutOffComponent, defaultLayer, defaultHeroLayer) that the later
 * teardown steps read back.
 */
using Assets.Scripts.Battle.Model;
using System.Collections;
using UnityEngine;

public class BornShow : MonoBehaviour
{
	protected const float hpAddTime = 0.5f;

	[Tooltip("登場用的鏡頭ID")]
	protected string CameraAssetId = "BossBornRoot_Camera";

	protected Vector3 bornPosition = Vector3.zero;

	/// <summary>
	/// Stays -1 unless BossEnterSetupCamera records the boss's own layer (only when ShowBackground
	/// is false); EnterCameraEffectFinished restores from it.
	/// </summary>
	protected int defaultLayer = -1;

	protected GameObject CameraEffectObj;

	private RaycastCutOff cutOffComponent;

	/// <summary>
	/// Captured by ShowHero(false) and read by ShowHero(true), so heroes must be hidden before they
	/// are shown again.
	/// </summary>
	private int defaultHeroLayer;

	private float BossBornShowTime = 4f;

	private float MoveCameraToPlayerTime = 1.5f;

	/// <summary>
	/// When false, the effect camera renders only the "CameraEffectOnly" layer and the boss is
	/// moved onto that layer for the duration of the effect.
	/// </summary>
	private bool ShowBackground = true;

	private float MoveTopToHide = 1000f;

	private Boss _boss;

	/// <summary>
	/// Looks up the Boss component on this GameObject on first access and caches it.
	/// </summary>
	private Boss Boss
	{
		get
		{
			if (_boss == null)
			{
				_boss = GetComponent<Boss>();
			}
			return _boss;
		}
	}

	/// <summary>
	/// IsBossShowing stays true for the whole sequence and is cleared only on the last step. The
	/// boss is placed at bossLocalPos one frame after its born animation starts.
	/// </summary>
	public virtual IEnumerator BossEnterShow(Vector3 bossLocalPos)
	{
		BattleManager.stageManager.IsBossShowing = true;
		// The monster data's camera id replaces the field's default. The value "-1" means no
		// camera effect, which skips both the asset load and the camera setup.
		CameraAssetId = GetComponent<Monster>().monsterData.bornCameraAssetId;
		Boss.AddInvincibleBuff();
		TeldatiaModuleManager.audioMoule.StopBGM();
		BattleManager.stageManager.EnableInput(isOn: false, isCanvas: true);
		BattleManager.stageManager.PauseAllMonsters();
		BattleManager.stageManager.PauseFriend();
		if (BattleManager.stageManager.thisHero.IsFever())
		{
			BattleManager.stageManager.thisHero.ThrowBallCancel();
		}
		AssetWork assetWork = TeldatiaModuleManager.assetModule.CreateWork();
		if (CameraAssetId != "-1")
		{
			assetWork.list.Add(CameraAssetId);
		}
		yield return StartCoroutine(assetWork.Wait());
		BattleManager.battleView.BossEnterUiMove(_isEnter: false);
		ShowHero(bShow: false);
		PlayBornAction();
		// Waits one frame between starting the born animation and moving the boss into place.
		yield return null;
		base.transform.localPosition = bossLocalPos;
		if (CameraAssetId != "-1")
		{
			yield return StartCoroutine(BossEnterSetupCamera());
		}
		LoadingAnimation.Close();
		yield return new WaitForSeconds(BossBornShowTime);
		yield return StartCoroutine(Enter2DEffect());
		PlayBattleBossBgm();
		yield return new WaitForFixedUpdate();
		// CameraEffectObj is null when the id was "-1" or the prefab lookup failed, so the copy,
		// tween and teardown of the effect camera are all skipped.
		if (CameraEffectObj != null)
		{
			// Gives the effect camera the main camera's settings but keeps its own pose, field of
			// view and culling mask, so the later tween moves a camera that otherwise renders like
			// the main one.
			CopyCameraSettingToOtherCamera(CameraEffectObj.GetComponentInChildren<Camera>().gameObject, BattleManager.cameraManager.mainCamera);
			yield return new WaitForFixedUpdate();
			yield return StartCoroutine(MoveCameraToPlayer());
			if (cutOffComponent != null)
			{
				cutOffComponent.StopCut();
				NGUITools.Destroy(cutOffComponent);
			}
			EnterCameraEffectFinished();
		}
		BattleManager.battleView.BossEnterUiMove(_isEnter: true);
		BattleManager.battleView.ShowBossInfoBar(_isOn: true, Boss);
		// The HP bar finishes filling before input is re-enabled and monsters resume.
		yield return StartCoroutine(HpBarAddFull());
		BattleManager.stageManager.EnableInput(isOn: true, isCanvas: true);
		yield return new WaitForFixedUpdate();
		BattleManager.stageManager.ResumeAllMonsters();
		PlayBattleAction();
		BattleManager.stageManager.ResumeFriend();
		ShowHero(bShow: true);
		Boss.RemoveInvincibleBuff();
		BattleManager.stageManager.IsBossShowing = false;
	}

	protected IEnumerator BossEnterSetupCamera()
	{
		// If the asset is missing, the method exits before disabling the main camera and leaves
		// CameraEffectObj null.
		GameObject cameraEffectPrefab = TeldatiaModuleManager.assetModule[CameraAssetId] as GameObject;
		if (cameraEffectPrefab == null)
		{
			yield break;
		}
		CameraEffectObj = CreateUtils.CreateByPrefab(cameraEffectPrefab, base.transform, true);
		Camera cam = CameraEffectObj.GetComponentInChildren<Camera>();
		// Reuses a RaycastCutOff already on the effect camera or adds one, then aims it at the
		// boss.
		cutOffComponent = cam.gameObject.GetComponent<RaycastCutOff>();
		if (cutOffComponent == null)
		{
			cutOffComponent = cam.gameObject.AddComponent<RaycastCutOff>();
		}
		cutOffComponent.hitTarget = base.gameObject;
		cutOffComponent.StartCut();
		if (!ShowBackground)
		{
			Camera _camera = CameraEffectObj.GetComponentInChildren<Camera>();
			int effectLayer = LayerMask.NameToLayer("CameraEffectOnly");
			// Turns the layer index into a one-bit mask; for example, layer 9 gives 1 << 9 = 512,
			// so only that layer is drawn.
			_camera.cullingMask = 1 << effectLayer;
			defaultLayer = base.gameObject.layer;
			GameObjectExtensions.SetLayerRecursively(base.gameObject, effectLayer);
		}
		// Only the effect camera renders from here on; EnterCameraEffectFinished turns the main
		// camera back on.
		BattleManager.cameraManager.EnableMainCamera(isOn: false);
	}

	protected void EnterCameraEffectFinished()
	{
		BattleManager.cameraManager.EnableMainCamera(isOn: true);
		Object.DestroyImmediate(CameraEffectObj);
		// Cleared after destruction so later checks of CameraEffectObj see no effect object.
		CameraEffectObj = null;
		if (!ShowBackground)
		{
			GameObjectExtensions.SetLayerRecursively(base.gameObject, defaultLayer);
		}
	}

	private IEnumerator Enter2DEffect()
	{
		// The battle view returns how long the effect lasts; the coroutine waits 0.2 s more before
		// switching it off.
		float delayTime = BattleManager.battleView.BossEnter2DEffect(isOn: true);
		yield return new WaitForSeconds(delayTime + 0.2f);
		BattleManager.battleView.BossEnter2DEffect(isOn: false);
	}

	private IEnumerator MoveCameraToPlayer()
	{
		// Disabling the animator stops it from driving the camera transform, so the move toward
		// the main camera position can take over.
		Animator anim = CameraEffectObj.transform.GetComponentInChildren<Animator>();
		anim.enabled = false;
		yield return StartCoroutine(BattleManager.cameraManager.MoveTargetToMainCameraPos(CameraEffectObj.transform.GetComponentInChildren<Camera>().gameObject.transform, MoveCameraToPlayerTime));
	}

	/// <summary>
	/// Animates the displayed boss HP from 0 up to the current HP percentage. Each step adds one
	/// frame's Time.deltaTime to t and then waits 0.03 s. When f passes 1 on the last step,
	/// Mathf.Lerp clamps it, so the final ratio equals the real percentage. The do-while always
	/// sends at least one update.
	/// </summary>
	private IEnumerator HpBarAddFull()
	{
		float seconds = 0.5f;
		float t = 0f;
		do
		{
			t += Time.deltaTime;
			float f = t / seconds;
			float ratio = Mathf.Lerp(0f, Boss.model.GetPercentHP(), f);
			BattleManager.battleView.UpdateBossHp(ratio);
			yield return new WaitForSeconds(0.03f);
		}
		while (!(t > seconds));
	}

	public void PlayBornAction()
	{
		Boss.AnimatorPlay(AnimStateName.Born.ToString());
	}

	public void PlayBattleAction()
	{
		Boss.Resume();
	}

	/// <summary>
	/// Camera.CopyFrom overwrites every setting of defaultCamera with copyCamera's. The position,
	/// rotation, field of view and culling mask are saved first and written back afterwards.
	/// </summary>
	public void CopyCameraSettingToOtherCamera(GameObject defaultCamera, Camera copyCamera)
	{
		Vector3 position = defaultCamera.transform.position;
		Quaternion rotation = defaultCamera.transform.rotation;
		float fieldOfView = defaultCamera.GetComponent<Camera>().fieldOfView;
		int cullingMask = defaultCamera.GetComponent<Camera>().cullingMask;
		defaultCamera.GetComponent<Camera>().CopyFrom(copyCamera);
		defaultCamera.transform.position = position;
		defaultCamera.transform.rotation = rotation;
		defaultCamera.GetComponent<Camera>().fieldOfView = fieldOfView;
		defaultCamera.GetComponent<Camera>().cullingMask = cullingMask;
	}

	/// <summary>
	/// Hiding saves the current hero's layer and moves all heroes onto "CameraEffectOnly". Showing
	/// moves them back to the saved layer.
	/// </summary>
	public void ShowHero(bool bShow)
	{
		if (bShow)
		{
			BattleManager.stageManager.SendHerosToOtherLayer(defaultHeroLayer, bShow);
			return;
		}
		int num = LayerMask.NameToLayer("CameraEffectOnly");
		defaultHeroLayer = BattleManager.stageManager.thisHero.gameObject.layer;
		BattleManager.stageManager.SendHerosToOtherLayer(num, bShow);
	}

	private void PlayBattleBossBgm()
	{
		// A bossBGM of "-1" falls back to the fixed battle track.
		if (BattleManager.Instance.battleData.bossBGM != "-1")
		{
			TeldatiaModuleManager.audioMoule.PlayBGM(BattleManager.Instance.battleData.bossBGM, false);
		}
		else
		{
			TeldatiaModuleManager.audioMoule.PlayBGM("bgm_battle_03", false);
		}
	}
}
