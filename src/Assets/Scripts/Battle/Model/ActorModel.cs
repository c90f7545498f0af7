namespace Assets.Scripts.Battle.Model
{
	/// <summary>
	/// The battle state of one actor: its id in the battle, its attributes (each a current value
	/// and a maximum) and its states.
	/// </summary>
	public class ActorModel
	{
		public class Attribute
		{
			public float value;
			public float max;

			public void Set(float full)
			{
				value = max = full;
			}
		}

		public class Attributes
		{
			public Attribute hp = new Attribute();
			public Attribute sp = new Attribute();
			public Attribute physicalAtk = new Attribute();
			public Attribute magicAtk = new Attribute();
			public Attribute physicalDef = new Attribute();
			public Attribute magicDef = new Attribute();
			public Attribute atkSpeed = new Attribute();
			public Attribute moveSpeed = new Attribute();
		}

		public class States
		{
			public bool isUlt;
		}

		public int id;
		public Attributes attributes = new Attributes();
		public States states = new States();
		public float currentSpeed;
		public Actor lastAttacker;
		public SkillData[] skillDatas = new SkillData[0];

		public bool IsDie()
		{
			return attributes.hp.value <= 0;
		}

		public float GetPercentHP()
		{
			return attributes.hp.max <= 0 ? 0f : attributes.hp.value / attributes.hp.max;
		}

		public float GetPercentSP()
		{
			return attributes.sp.max <= 0 ? 0f : attributes.sp.value / attributes.sp.max;
		}
	}
}
