/// <summary>
/// Stat row for a character id at one rank and level, chained to the next level's row via
/// nextLevel. It has MonsterData's stat fields, with integer move speed, plus spMax and
/// initialPower.
/// </summary>
public class PartnerBaseData
{
		public long id;
		public int charId;
		public int rank;
		public int level;
		public PartnerBaseData nextLevel;
		public float physicalDps;
		public float magicDps;
		public int physicalAtk;
		public int magicAtk;
		public int physicalDef;
		public int magicDef;
		public int cri;
		public int atkSpeed;
		public int hit;
		public int dodge;
		public int hp;
		public int spMax;
		public int moveSpeed;
		public int resistant;
		public int initialPower;
}
