/*
 * Names the battle animation states; values count from 0 in declaration order, and None comes
 * last, so it holds the highest value.
 */
namespace Assets.Scripts.Battle.Model
{
	public enum AnimStateName
	{
		Run,
		Roll,
		Att01,
		Att02,
		Att03,
		MainSkill_01,
		MainSkill_02,
		Beaten,
		Idle,
		Victory,
		Down,
		Dead,
		Stay,
		Up,
		SpecialSkill_01,
		SpecialSkill_02,
		SpecialSkill_03,
		ComboSkill_01,
		ComboSkill_02,
		Born,
		Change,
		Start,
		StandUp,
		Skill01,
		Skill02,
		Skill03,
		Skill04,
		Skill05,
		Drag,
		None
	}
}
