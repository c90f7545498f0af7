/*
 * Plays a boss's death sequence. It stops hurt handling and the BGM, then follows one of two
 * paths. The ult path is taken when an ult is showing and the Ult component has a temporary
 * camera; otherwise the attack path runs. Each path loads a death-camera prefab, plays its
 * animation and the death action under a reduced time scale, drops loot and restores the time
 * scale. Afterwards the sequence waits, stops the cut-off and pulls all loot to the hero. AddAsset
 * fills Camera_Top and cameraCam, which ShowDeadCamera then uses. ShowDeadCamera sets rayCutOff,
 * which ShowStopCut later stops.
 */
using Assets.Scripts.Battle.Common;
using Assets.Scripts.Battle.Model;
using System;
using System.Collections;
using UnityEngine;

public class BossDeadShow : EliteDeadShow
{
	public bool testUltCamera;

	[Tooltip("PlayMaker設定的登場用動作事件")]
	protected string DeadPlayMakerEvent = "DEAD";

	/// <summary>
	/// The value DeadFinishedAction writes back to Time.timeScale; nothing in this class changes it
	/// from 1.
	/// </summary>
	private float oriTimeScale = 1f;

	private GameObject Camera_Top;

	private Camera cameraCam;

	private RaycastCutOff rayCutOff;

	private void Start()
	{
		base.Start();
	}

	public override IEnumerator StartDeadShow()
	{
		HurtManager.Instance.Stop();
		TeldatiaModuleManager.audioMoule.StopBGM();
		DeadStartSet();
		BattleManager.stageManager.IsBossDeadShow = true;
		// An ult camera that is already gone sends the sequence down the attack path even while
		// IsUltShow is set.
		if (BattleManager.stageManager.IsUltShow)
		{
			Camera ultCam = BattleManager.stageManager.thisHero.GetComponent<Ult>().GetTempCamera();
			if (ultCam == null)
			{
				yield return StartCoroutine(AttackToDeadShow());
			}
			else
			{
				yield return StartCoroutine(UltToDeadShow());
			}
		}
		else
		{
			yield return StartCoroutine(AttackToDeadShow());
		}
		yield return new WaitForSeconds(BattleParam.Inst.bossDropsTime);
		ShowStopCut();
		BattleManager.lootManager.GetAllLootToTarget(BattleManager.stageManager.thisHero);
		yield return new WaitForSeconds(0.3f);
		BattleManager.stageManager.IsBossDeadShow = false;
	}

	/// <summary>
	/// Loads the prefab and instantiates it as a sibling of the boss at the boss's local position.
	/// It registers the instance as the stage's Dead_Camera and keeps it inactive until
	/// ShowDeadCamera. If the prefab is not found, Camera_Top and cameraCam keep their previous
	/// values.
	/// </summary>
	private IEnumerator AddAsset(string cameraAsset)
	{
		AssetWork assetWork = TeldatiaModuleManager.assetModule.CreateWork();
		assetWork.list.Add(cameraAsset);
		yield return StartCoroutine(assetWork.Wait());
		GameObject cameraEffectPrefab = TeldatiaModuleManager.assetModule[cameraAsset] as GameObject;
		if (cameraEffectPrefab != null)
		{
			Camera_Top = UnityEngine.Object.Instantiate(cameraEffectPrefab);
			Camera_Top.transform.parent = base.gameObject.transform.parent;
			Camera_Top.transform.localPosition = base.gameObject.transform.localPosition;
			BattleManager.stageManager.Dead_Camera = Camera_Top;
			cameraCam = Camera_Top.GetComponentInChildren<Camera>();
			Camera_Top.SetActive(value: false);
		}
	}

	protected override IEnumerator UltToDeadShow()
	{
		yield return StartCoroutine(StopUltShow());
		yield return StartCoroutine(AddAsset("MonsterDeadCamera02"));
		Camera ultCam = BattleManager.stageManager.thisHero.GetComponent<Ult>().GetTempCamera();
		// Tweens from the ult camera to the death camera over bossTweenMoveTime before the ult
		// camera is hidden.
		yield return StartCoroutine(CreatTweenCamera(ultCam, cameraCam, BattleParam.Inst.bossTweenMoveTime));
		ultCam.gameObject.SetActive(value: false);
		ShowDeadCamera("MonsterDead_02");
		PlayDeadAction();
		// WaitForSeconds counts scaled time, so the waits below last longer in real time while
		// timeScale is reduced, until OnSetTimeScaleOne.
		UnityEngine.Time.timeScale = BattleParam.Inst.bossDeadShowTimeScale;
		yield return new WaitForSeconds(0.67f);
		OnDropLoots();
		yield return new WaitForSeconds(0.5f);
		OnSetTimeScaleOne();
		yield return new WaitForSeconds(1f);
	}

	protected override IEnumerator AttackToDeadShow()
	{
		yield return StartCoroutine(BattleManager.cameraManager.MoveTargetToCenter(base.transform));
		yield return StartCoroutine(AddAsset("MonsterDeadCamera01"));
		ShowDeadCamera("MonsterDead_01");
		PlayDeadAction();
		UnityEngine.Time.timeScale = BattleParam.Inst.bossDeadShowTimeScale;
		yield return new WaitForSeconds(1.17f);
		OnDropLoots();
		yield return new WaitForSeconds(0.5f);
		OnSetTimeScaleOne();
	}

	/// <summary>
	/// Swaps the tween camera for the animated death camera and disables the main camera. Hurt text
	/// and the raycast cut-off switch over only when a child Camera was found.
	/// </summary>
	private void ShowDeadCamera(string cameraAnim)
	{
		if (tweenCamera != null)
		{
			tweenCamera.SetActive(value: false);
		}
		Camera_Top.SetActive(value: true);
		Camera_Top.GetComponent<Animator>().Play(cameraAnim);
		BattleManager.cameraManager.EnableMainCamera(isOn: false);
		if (!(cameraCam != null))
		{
			return;
		}
		HurtTextManager.Instance.Change3DCamera(cameraCam);
		rayCutOff = cameraCam.gameObject.GetComponent<RaycastCutOff>();
		if (rayCutOff == null)
		{
			rayCutOff = cameraCam.gameObject.AddComponent<RaycastCutOff>();
		}
		rayCutOff.hitTarget = base.gameObject;
		rayCutOff.StartCut();
	}

	/// <summary>
	/// Marks the show as destroyed, resumes monsters, restores the time scale and hands hurt text
	/// back to the default camera by passing null.
	/// </summary>
	public IEnumerator DeadFinishedAction()
	{
		IsDestroy = true;
		BattleManager.stageManager.ResumeAllMonsters();
		UnityEngine.Time.timeScale = oriTimeScale;
		HurtTextManager.Instance.Change3DCamera(null);
		yield break;
	}

	private void OnDestroy()
	{
	}

	private void ShowStopCut()
	{
		if (rayCutOff != null)
		{
			rayCutOff.StopCut();
		}
	}

	private void OnStartMainCamera()
	{
	}
}
