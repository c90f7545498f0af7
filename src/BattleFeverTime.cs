/// <summary>
/// Fever time.
/// </summary>
using UnityEngine;

public class BattleFeverTime : MonoBehaviour {
	public float fever;
	public int feverMax;
	protected int feverDecreasing;
	public bool isFeverTime;

	public UISprite feverSprite;
	public GameObject feverMaxEffect;
	public GameObject feverLightAnim;
	public GameObject feverLight;

	[HideInInspector]public Hero lastAddHero;


	protected virtual void Start(){
		feverMax = (int)ParameterData.Find (ParameterEnum.FEVER_LAUNCH);
		// Drain rate per second is the launch value divided by the times value, truncated to an
		// int; for example 100 / 8 = 12.5 becomes 12, so a full gauge lasts about 8.3 seconds.
		feverDecreasing = (int)(ParameterData.Find (ParameterEnum.FEVER_LAUNCH) / ParameterData.Find (ParameterEnum.FEVER_TIMES));
		SetFeverCount (0);
	}

	void Update()
	{
		if (isFeverTime) {
			// The gauge drains by rate times frame time, and SetFeverCount clamps it at 0, so the
			// check below ends fever on the frame the gauge empties.
			SetFeverCount (fever - feverDecreasing * Time.deltaTime);
			if (fever <= 0) {
				StopFeverTime ();
			}
		}
	}

	public void SetFeverCount( float count)
	{
		fever = count;
		// Keeps the gauge within 0 to feverMax, so the sprite fill stays between 0 and 1.
		fever = Mathf.Max (0f, Mathf.Min (fever, feverMax));

		if (feverSprite != null) {
			feverSprite.fillAmount = (float)fever / feverMax * 1.0f;
		}
	}

	public void AddFever(int value, Hero hero)
	{
		// Gains are dropped while fever is running or the gauge is full, so lastAddHero only
		// records a hero whose gain was accepted.
		if (isFeverTime || (fever>= feverMax) )
		{
			return ;
		}
		SetFeverCount (fever + value);
		// Because later adds return early, the full-gauge effect and sound fire only on the add
		// that fills the gauge.
		if (fever >= feverMax) {
			if (feverMaxEffect != null) {
				feverMaxEffect.SetActive (true);
			}
			FeverMaxPlaySound ();
		}
		lastAddHero = hero;
    }
    protected virtual void FeverMaxPlaySound()
    {
        TeldatiaModuleManager.audioMoule.PlaySE("se_soul_full");
    }

	public virtual void StartFeverTime()
	{
		// Sets the flag without checking the gauge; CanStartFever reports whether starting is
		// allowed.
		isFeverTime = true;
		if (feverLightAnim != null) {
			feverLightAnim.SetActive (true);
		}
		if (feverLight != null) {
			feverLight.SetActive (true);
		}
		if (feverMaxEffect != null) {
			feverMaxEffect.SetActive (false);
		}

		StartFeverTimeSet ();
	}

	protected virtual void StartFeverTimeSet(){
		//effect
		BattleManager.effectManager.PlayFeverBormAt(BattleManager.stageManager.thisHero.effectRoot.transform.position);
		Hero fh = BattleManager.stageManager.friendHero;
		if (fh != null && !fh.model.IsDie())
		{
			BattleManager.effectManager.PlayFeverBormAt(fh.effectRoot.transform.position);
		}
        TeldatiaModuleManager.audioMoule.PlaySE("se_soul_blast");
        foreach (Hero item in BattleManager.actorManager.heros)
        {
            // Dead heroes get no buff here, but StopFeverTimeSet removes the buff from every
            // non-null hero, dead or alive.
            if (item == null || (item != null && item.model.IsDie()))
            {
                continue;
            }
            item.AddFeverBuff();
        }
    }
    private void StopFeverTime()
    {
        isFeverTime = false;
        if (feverLight != null) {
			feverLight.SetActive (false);
		}
		StopFeverTimeSet ();
    }
	protected virtual void StopFeverTimeSet(){		
		foreach (Hero item in BattleManager.actorManager.heros)
		{
			if (item == null)
			{
				continue;
			}
			item.RemoveFeverBuff();
		}
	}
    protected virtual void FeverMax()
    {
    }

	public bool CanStartFever()
	{
		// True when the gauge is full or fever is already running.
		return fever >= feverMax || isFeverTime;
	}
}
