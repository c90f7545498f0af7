using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The actors of the battle: it makes the team's heroes and the rounds' monsters on the stage, each
/// with an id in the battle and its AI controller.
/// </summary>
public class ActorManager : MonoBehaviour
{
	public List<Hero> heros = new List<Hero>();
	public List<Monster> monsters = new List<Monster>();
	public Dictionary<int, Actor> all = new Dictionary<int, Actor>();

	int lastId;

	/// <summary>
	/// One hero a filled team slot, at the partner's total ability; the battle helper's partner
	/// (slot 3) with the helper's equipment. The heroes wait off the stage until taken out.
	/// </summary>
	public void CreateHeroes(Packet.Partner[] team)
	{
		IBattleService battleService = TeldatiaModuleManager.dataModule.battleService;
		IPartnerService partnerService = TeldatiaModuleManager.dataModule.partnerService;
		CreateTeam(team, Constants.GroupList.HERO, (partner, i) => i == TeamService.FriendTeamIndex
			? partnerService.GetRivalPartnerTotalAbility(partner, battleService.BattleHelperEquipments, battleService.BattleHelperTreasures, battleService.BattleHelperHolyTreasures, battleService.BattleHelperStarSum, battleService.BattleHelperLeagueResearchList)
			: partnerService.GetMyPartnerTotalAbility(partner));
	}

	/// <summary>
	/// One hero of the group a filled slot of the team, at the ability given for its partner and
	/// slot; an empty slot stays null.
	/// </summary>
	public Hero[] CreateTeam(Packet.Partner[] team, int group, System.Func<Packet.Partner, int, PartnerTotalAbility> ability)
	{
		Hero[] teamHeroes = new Hero[team.Length];
		for (int i = 0; i < team.Length; i++)
		{
			if (team[i] == null)
				continue;
			Packet.Partner partner = team[i];
			int index = i;
			PartnerTotalAbility partnerAbility = ability(partner, i);
			Hero hero = Create<Hero>("Hero" + i, x => x.Setup(partner, index, partnerAbility));
			hero.group = group;
			hero.gameObject.SetActive(false);
			heros.Add(hero);
			teamHeroes[i] = hero;
		}
		return teamHeroes;
	}

	/// <summary>
	/// A monster at the point; one of the boss class comes as a Boss, with its shows.
	/// </summary>
	public Monster CreateMonster(MonsterData monsterData, Vector3 position)
	{
		bool isBoss = monsterData.monsterClass == Constants.MonsterClass.Boss;
		Monster monster = isBoss ? Create<Boss>("Boss", x => x.Setup(monsterData)) : Create<Monster>("Monster" + (lastId + 1), x => x.Setup(monsterData));
		monster.transform.parent = StageRoot.monsterRoot.transform;
		monster.transform.position = position;
		if (isBoss)
		{
			monster.gameObject.AddComponent<BornShow>();
			monster.gameObject.AddComponent<BossDeadShow>();
		}
		monsters.Add(monster);
		return monster;
	}

	/// <summary>
	/// The actor, set up before its AI starts.
	/// </summary>
	T Create<T>(string name, System.Action<T> setup) where T : Actor
	{
		GameObject go = new GameObject(name);
		go.transform.parent = StageRoot.go.transform;
		// Its body takes the blows.
		go.AddComponent<BoxCollider>();
		T actor = go.AddComponent<T>();
		actor.model.id = ++lastId;
		all.Add(actor.model.id, actor);
		setup(actor);
		AIController ai = go.AddComponent<AIController>();
		// An actor its data names no AI for runs with none loaded.
		if (!string.IsNullOrEmpty(actor.GetAIName()))
			StartCoroutine(ai.Initialize());
		return actor;
	}

	public void Remove(Actor actor)
	{
		heros.Remove(actor as Hero);
		monsters.Remove(actor as Monster);
		all.Remove(actor.model.id);
	}
}
