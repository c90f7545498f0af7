/// <summary>
/// Combat definition referenced by PartnerData.paraclete. Its fields fall into groups. The first is
/// asset, icon and sound names. Next comes a three-step combo, with a string array, per-step damage
/// strings, rate multipliers and delays. A thrown attack has its own type, rate, interval, range
/// and speed, plus two BuffData, each paired with a float trigger value. A residue part has an
/// effect, born way and timing, and one buff. Last are the bullet and shooting timings, snipe
/// follow speed and penetrate.
/// </summary>
public class ParacleteData
{
		public long id;
		public string name;
		public int paracleteType;
		public int weaponType;
		public string assetId;
		public string baseTreasure;
		public string[] combo;
		public string combo1Dmage;
		public string combo2Dmage;
		public string combo3Dmage;
		public string[] swordEffect;
		public string knockEffect;
		public string knockEffectHeavy;
		public string atlasName;
		public string icon;
		public string soundAttack;
		public string soundThrown;
		public string soundHit;
		public string soundThrownHit;
		public int attackType;
		public float atkRate;
		public float combo2AtkRate;
		public float combo3AtkRate;
		public float motionSpeedAverge;
		public float atkRange;
		public float atkSpeedBasic;
		public float atkReload;
		public int atkBuffTarget;
		public float atkBuffTriggerPr;
		public BuffData atkBuff;
		public float firstAtkDelay;
		public float secondAtkDelay;
		public float thirdAtkDelay;
		public int thrownAttackType;
		public float thrownAtkRate;
		public float thrownAtkInterval;
		public int thrownAtkRange;
		public int thrownMoveSpeed;
		public int thrownBuffTarget;
		public float thrownBuff1TriggerPr;
		public BuffData thrownBuff1;
		public float thrownBuff2TriggerPr;
		public BuffData thrownBuff2;
		public string residueEffect;
		public int residueBornWay;
		public float residueBornTime;
		public float residueLifeTime;
		public int residueBuffTarget;
		public float residueBuffTriggerPr;
		public BuffData residueBuff;
		public float bulletLifeTime;
		public float ShootingInterval;
		public int ShootingBullets;
		public float bulletInterval;
		public int snipeFollowSpeed;
		public int penetrate;
}
