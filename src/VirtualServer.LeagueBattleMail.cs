/*
 * VirtualServer answers league, league-battle, mail, battle-helper and battle request packets
 * itself. Each handler is a coroutine: it builds a response from fields of this partial class and
 * from the data module's tables, usually waits a short fixed time, then queues it with AddPacket,
 * sometimes followed by broadcast packets. Handlers share state through these fields:
 * leagueFoundation (funds), selfLeague, selfClass, isWorshiped, leagueLogs, leagueResearchs, the
 * lb-prefixed league-battle round fields and mailList. League battle rounds are driven by the
 * clock through LeagueBattlePhase, which starts rounds and settles results. The mail handlers
 * build mailList lazily and change or remove mails as they are read or their attachments received.
 */
using Packet;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Constants;

public partial class VirtualServer : INetwork {
  //聯盟
  IEnumerator OnLeagueGetInfomationPacket(LeagueGetInfomationPacket packet) {
    // Funds come from leagueFoundation, which task, research, worship, feast and battle-join
    // handlers change, so repeated info requests show their running effect. Contribution and exp
    // are fixed values.
    LeagueGetInfomationPacketRes resPacket = new LeagueGetInfomationPacketRes() { errorCode = 0, foundation = leagueFoundation, totalContribution = 1000000, exp = 1000000 };
    resPacket.myInfo = new LeagueMyInfo();
    resPacket.myInfo.isWorshiped = isWorshiped;
    resPacket.myInfo.isStudyResearch = false;
    // The cast between the two member-class enums goes by numeric value, so selfClass maps to the
    // LeagueMyInfo value with the same number.
    resPacket.myInfo.leagueMemberClass = (LeagueMyInfo.LeagueMemberClass)selfClass;
    resPacket.announcement = "這是測試用簡介";
    // Five fixed entries, each with its time converted to server time, always come before the
    // entries collected by AddLeagueLog.
    resPacket.logs.Add(new LeagueEventLog() {
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(new System.DateTime(2015, 3, 12,20,0,5)),
      content = "AAAA批准BBBB加入聯盟"
    });
    resPacket.logs.Add(new LeagueEventLog() {
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(new System.DateTime(2015, 5, 5,18,0,20)),
      content = "AAAA把BBBB踢出聯盟"
    });
    resPacket.logs.Add(new LeagueEventLog() {
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(new System.DateTime(2015, 8, 22,9,0,0)),
      content = "AAAA開啟了聯盟餐宴"
    });
    resPacket.logs.Add(new LeagueEventLog() {
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(new System.DateTime(2015, 10, 15,12,0,0)),
      content = "AAAA修改了聯盟公告"
    });
    resPacket.logs.Add(new LeagueEventLog() {
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(new System.DateTime(2015, 12, 28, 15, 10, 0)),
      content = "AAAA修改了聯盟簡介"
    });
    // Logged actions follow in the order they were added, after the fixed entries.
    resPacket.logs.AddRange(leagueLogs);

    // A missing league is rebuilt with id 300 and level 1. For example, after OnLeagueExitPacket
    // or OnLeagueDisbandPacket set selfLeague to null, the next info request creates and keeps a
    // fresh league.
    if (selfLeague != null) {
      resPacket.leagueInfo = selfLeague;
    }
    else { 
      selfLeague = CreateLeagueInfo();
      selfLeague.id = 300;
      selfLeague.lv = 1;
      resPacket.leagueInfo = selfLeague;
      
    }
    // The response is queued only after half a second, so the client gets it at least that long
    // after the request.
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  

  /// <summary>
  /// Broadcasts an answer to a join request. The default league id 300 matches the id given to a
  /// freshly created selfLeague.
  /// </summary>
  IEnumerator OnLeagueJoinAnswerPacketBc(int id=300) {
    LeagueJoinAnswerPacketBc resPacket = new LeagueJoinAnswerPacketBc() { leagueId = id,
      feastEndTime = -1
    };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  /// <summary>
  /// What happened in the league, kept for the information's event log.
  /// </summary>
  void AddLeagueLog(string content) {
    // Each entry is stamped with the time module's current time in server units and appended in
    // call order.
    leagueLogs.Add(new LeagueEventLog() { time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now), content = content });
  }

  IEnumerator OnLeagueEditDescriptionPacket(LeagueEditDescriptionPacket sendPacket) {
    LeagueEditDescriptionPacketRes resPacket = new LeagueEditDescriptionPacketRes() { errorCode = 0};    
    // The description is stored only when a league exists, but the log entry below is written
    // either way.
    if (selfLeague != null) {
      selfLeague.description = sendPacket.description;
    }
    AddLeagueLog("修改了聯盟簡介：" + sendPacket.description);
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  /// <summary>
  /// Announcement edit, level upgrade, join and cancel join answer success after the usual wait and
  /// change no field.
  /// </summary>
  IEnumerator OnLeagueEditAnnouncementPacket(LeagueEditAnnouncementPacket sendPacket) {
    LeagueEditAnnouncementPacketRes resPacket = new LeagueEditAnnouncementPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  IEnumerator OnLeagueUpgradeLvPacket(LeagueUpgradeLvPacket sendPacket) {
    LeagueUpgradeLvPacketRes resPacket = new LeagueUpgradeLvPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueJoinPacket(LeagueJoinPacket packet) {
    LeagueJoinPacketRes resPacket = new LeagueJoinPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);

  }

  IEnumerator OnLeagueCancelJoinPacket(LeagueCancelJoinPacket packet) {
    LeagueCancelJoinPacketRes resPacket = new LeagueCancelJoinPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);

  }

  /// <summary>
  /// Looks up the mission whose id matches the task id. LINQ First throws when none matches, so an
  /// unknown task id produces no response. The funds grow by the mission's league fund, and the
  /// response carries a league-coin pack built by LeagueCoin.
  /// </summary>
  IEnumerator OnLeagueExecuteTaskPacket(LeagueExecuteTaskPacket sendPacket) {
    // The task's mission gives the league its fund and the member its league coins.
    LeagueMissionData mission = TeldatiaModuleManager.dataModule.LoadSourceData<LeagueMissionData>().First(x => x.id == sendPacket.taskId);
    leagueFoundation += mission.gainLeagueFund;
    LeagueExecuteTaskPacketRes resPacket = new LeagueExecuteTaskPacketRes() { errorCode = 0, leagueCoin = LeagueCoin(mission.gainLeagueCoin) };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  IEnumerator OnLeagueGetResearchListPacket(LeagueGetResearchListPacket sendPacket) {
    LeagueGetResearchListPacketRes resPacket = new LeagueGetResearchListPacketRes() { errorCode = 0 };
    // The research list is seeded only on the first request. OnLeagueBuyResearchPacket adds to it
    // only when it already exists, so a purchase before any list request changes nothing.
    if (leagueResearchs == null) {
      leagueResearchs = new List<LeagueResearch>();
      // Three starting researches with fixed types, levels and exp; research types 1 to 3 are the
      // only ones a study can find until one is bought.
      leagueResearchs.Add(new LeagueResearch() { researchType = 1, lv = 5, exp = 193499 });
      leagueResearchs.Add(new LeagueResearch() { researchType = 2, lv = 5, exp = 193500 });
      leagueResearchs.Add(new LeagueResearch() { researchType = 3, lv = 3, exp = 128999 });
    }
    // Copies, as the client keeps what it receives and adds its studies' exp itself.
    resPacket.researchs.AddRange(leagueResearchs.Select(x => new LeagueResearch() { researchType = x.researchType, lv = x.lv, exp = x.exp }));
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  /// <summary>
  /// A study needs an existing research of the given type and investment data for the given type.
  /// Either missing gives errorCode -1. Otherwise HoldsCost decides between success and
  /// Leag_NoMoney.
  /// </summary>
  IEnumerator OnLeagueStudyResearchPacket(LeagueStudyResearchPacket sendPacket) {
    // The investment of the chosen number gives the research its experience, and the league its
    // fund and experience.
    LeagueInvestmentData investment = TeldatiaModuleManager.dataModule.leagueService.getLeagueInvestmentData((int)LeagueEnum.eLeagueInvestmentStatic.LeagueInvestment, (int)sendPacket.type);
    LeagueResearch research = leagueResearchs == null ? null : leagueResearchs.FirstOrDefault(x => x.researchType == sendPacket.researchId);
    // The conditional operator binds more loosely than ||, so the two null checks decide -1 first.
    // Short-circuiting keeps HoldsCost from being called with a null investment.
    LeagueStudyResearchPacketRes resPacket = new LeagueStudyResearchPacketRes() { errorCode = research == null || investment == null ? -1 : HoldsCost(investment) ? 0 : (int)ErrorCodeEnum.Leag_NoMoney };
    // On success the research gains exp, for example type 2 going from 193500 to 193500 plus
    // gainResearchInvestment, and the funds grow. HoldsCost only compares amounts, and nothing
    // here removes the cost from the bag.
    if (resPacket.errorCode == 0) {
      research.exp += investment.gainResearchInvestment;
      leagueFoundation += investment.gainLeagueFund;
      resPacket.leagueCoin = LeagueCoin(investment.gainLeagueCoin);
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  IEnumerator OnLeagueOpenFeastPacket(LeagueOpenFeastPacket sendPacket) {
    LeagueOpenFeastPacketRes resPacket = new LeagueOpenFeastPacketRes() { errorCode = 0 };
    // The opening cost for the feast at the current level is subtracted with no check, so
    // leagueFoundation can drop below zero.
    leagueFoundation -= TeldatiaModuleManager.dataModule.leagueService.getLeagueFeastDataNow().feastOpen;
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);

    // The feast lasts the parameter's minutes from now.
    System.DateTime _EndTime = TeldatiaModuleManager.timeModule.Now.AddMinutes(ParameterData.Find(ParameterEnum.LEAGUE_FEAST_TIME));
    long ServerEndTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(_EndTime);

    AddPacket(new LeagueOpenFeastPacketBc() { feastEndTime = ServerEndTime });


  }
  IEnumerator OnLeagueEatFeastPacket(LeagueEatFeastPacket sendPacket) {
    LeagueEatFeastPacketRes resPacket = new LeagueEatFeastPacketRes() { errorCode = 0 };
    // The points the feast of the league's level recovers.
    LeagueFeastData feast = TeldatiaModuleManager.dataModule.leagueService.getLeagueFeastDataNow();
    // Four packs with ids 1 to 4, one per recovered point type, with amounts taken from the feast
    // data of the current level.
    resPacket.point.Add(new Pack() { id = 1, itemId = ItemId.ACTION_POINT, amount = feast.apRecover });
    resPacket.point.Add(new Pack() { id = 2, itemId = ItemId.PVP_COIN, amount = feast.bpRecover });
    resPacket.point.Add(new Pack() { id = 3, itemId = ItemId.INFINITE_TICKET, amount = feast.ipRecover });
    resPacket.point.Add(new Pack() { id = 4, itemId = ItemId.COBATTLE_COIN, amount = feast.cpRecover });


    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  /// <summary>
  /// Broadcasts a feast end at a fixed moment converted to server time. The broadcast sent by
  /// OnLeagueOpenFeastPacket instead runs from the current time.
  /// </summary>
  IEnumerator OnLeagueOpenFeastPacketBc() {
    System.DateTime _EndTime = new System.DateTime(2016, 1, 25, 23, 0, 0);
    long ServerEndTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(_EndTime);
    LeagueOpenFeastPacketBc resPacket = new LeagueOpenFeastPacketBc() { feastEndTime = ServerEndTime };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueTransferPresidentPacket(LeagueTransferPresidentPacket packet) {
    LeagueTransferPresidentPacketRes resPacket = new LeagueTransferPresidentPacketRes() { errorCode = 0 };
    // Only a president is demoted to normal. Any other class stays as it was, and the response is
    // success either way.
    if (selfClass == LeagueMemberInfo.LeagueMemberClass.PRESIDENT) {
      selfClass = LeagueMemberInfo.LeagueMemberClass.NORMAL;
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueAppointVicePresidentPacket(LeagueAppointVicePresidentPacket packet) {
    LeagueAppointVicePresidentPacketRes resPacket = new LeagueAppointVicePresidentPacketRes() { errorCode = 0 };
    // Only a log entry naming the member id is written; no member class changes.
    AddLeagueLog("任命玩家" + packet.memberId + "為副盟主");
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueExitPacket(LeagueExitPacket packet) {
    LeagueExitPacketRes resPacket = new LeagueExitPacketRes() { errorCode = 0 };
    // Leaving and disbanding both drop selfLeague, so the next info request builds a new one.
    selfLeague = null;
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueDisbandPacket(LeagueDisbandPacket packet) {
    LeagueDisbandPacketRes resPacket = new LeagueDisbandPacketRes() { errorCode = 0 };
    selfLeague = null;
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  /// <summary>
  /// Dismissing a vice president only answers success.
  /// </summary>
  IEnumerator OnLeagueDismissVicePresidentPacket(LeagueDismissVicePresidentPacket packet) {
    LeagueDismissVicePresidentPacketRes resPacket = new LeagueDismissVicePresidentPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  /// <summary>
  /// Builds six random applicants from the player service's random first- and second-name arrays
  /// and GetVirtualPartner.
  /// </summary>
  IEnumerator OnLeagueJoinListPacket(LeagueJoinListPacket packet) {
    DataModule dataModule = TeldatiaModuleManager.dataModule;
    var firstNameList = dataModule.playerService.GetRandomFirstName();
    var secondNameList = dataModule.playerService.GetRandomSecondName();

    LeagueJoinListPacketRes resPacket = new LeagueJoinListPacketRes() { errorCode = 0 };

    System.Func<LeagueApplicantInfo> createInfo = () => {
      LeagueApplicantInfo info = new LeagueApplicantInfo();
      // Integer Random.Range excludes its maximum, so lv runs from 1 to 9 and each name index from
      // 1 to Length - 1.
      info.lv = UnityEngine.Random.Range(1, 10);
      info.nickname = firstNameList[UnityEngine.Random.Range(1, firstNameList.Length)]
      + secondNameList[UnityEngine.Random.Range(1, secondNameList.Length)];
      info.vipLv = 0;
      var p = GetVirtualPartner();
      info.partnerId = p.id;
      info.partnerPower = p.power;
      return info;
    };
    resPacket.applicants.Add(createInfo());
    resPacket.applicants.Add(createInfo());
    resPacket.applicants.Add(createInfo());
    resPacket.applicants.Add(createInfo());
    resPacket.applicants.Add(createInfo());
    resPacket.applicants.Add(createInfo());


    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  IEnumerator OnLeagueJoinAnswerPacket(LeagueJoinAnswerPacket packet) {
    LeagueJoinAnswerPacketRes resPacket = new LeagueJoinAnswerPacketRes() { errorCode = 0 };

    // Only an answer of 1 creates a member, carrying the applicant's playerId. Any other answer
    // leaves member unset.
    if (packet.answer == 1) {
      resPacket.member = CreateLeagueMemberInfo();
      resPacket.member.playerId = packet.playerId;
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  /// <summary>
  /// A random normal member. With integer Random.Range excluding the maximum, lv is 1 to 9,
  /// totalContribution 0 to 1998, todayContribution 0 to 198, playerId 1 to 99, and the name index
  /// 1 to Length - 2. The last login is one hour before now.
  /// </summary>
  LeagueMemberInfo CreateLeagueMemberInfo() {
    var lastnameArray = TeldatiaModuleManager.dataModule.playerService.GetRandomSecondName();
    LeagueMemberInfo member = new LeagueMemberInfo() {
      lv = UnityEngine.Random.Range(1, 10), nickname = lastnameArray[UnityEngine.Random.Range(1, lastnameArray.Length - 1)],
      totalContribution = UnityEngine.Random.Range(0, 1999),
      todayContribution = UnityEngine.Random.Range(0, 199),
      playerId = UnityEngine.Random.Range(1, 100),
      leagueMemberClass = LeagueMemberInfo.LeagueMemberClass.NORMAL,
      lastLoginTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddHours(-1)),
      partnerId = 2101000004L
    };
    return member;
  }


  IEnumerator OnLeagueGetMemberListPacket(LeagueGetMemberListPacket packet) {
    LeagueGetMemberListPacketRes resPacket = new LeagueGetMemberListPacketRes() { errorCode = 0 };
    // The first entry is the player: the real playerId from the player service and the class held
    // in selfClass.
    LeagueMemberInfo member = CreateLeagueMemberInfo();
    member.playerId = TeldatiaModuleManager.dataModule.playerService.playerId;
    member.leagueMemberClass = selfClass;
    resPacket.members.Add(member);

    // Seven random normal members follow, then one vice president, nine entries in all.
    resPacket.members.Add(CreateLeagueMemberInfo());
    resPacket.members.Add(CreateLeagueMemberInfo());
    resPacket.members.Add(CreateLeagueMemberInfo());
    resPacket.members.Add(CreateLeagueMemberInfo());
    resPacket.members.Add(CreateLeagueMemberInfo());
    resPacket.members.Add(CreateLeagueMemberInfo());
    resPacket.members.Add(CreateLeagueMemberInfo());

    var virtualP = CreateLeagueMemberInfo();
    virtualP.leagueMemberClass = LeagueMemberInfo.LeagueMemberClass.VICE_PRESIDENT;
    resPacket.members.Add(virtualP);
    


    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueRemoveMemberPacket(LeagueRemoveMemberPacket packet) {
    LeagueRemoveMemberPacketRes resPacket = new LeagueRemoveMemberPacketRes() { errorCode = 0 };
    // Removing a member only writes a log entry naming the member id.
    AddLeagueLog("把玩家" + packet.memberId + "踢出聯盟");
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueWorshipPacket(LeagueWorshipPacket packet) {
    List<LeagueInvestmentData> worshipList = TeldatiaModuleManager.dataModule.leagueService.GetWorshipList();
    LeagueWorshipPacketRes resPacket = new LeagueWorshipPacketRes();

    // Unknown worship types answer with errorCode -1 and leave leagueCoin unset; a second worship
    // and one short of its cost are refused.
    LeagueInvestmentData worshipInfo = worshipList.FirstOrDefault(x => x.id == packet.type);
    // The once-only check runs before the cost check, so a repeated worship reports
    // Leag_noMoreTimes even when the player could not pay. A successful worship sets isWorshiped,
    // which the league info then reports.
    if (worshipInfo != null && isWorshiped) {
      resPacket.errorCode = (int)ErrorCodeEnum.Leag_noMoreTimes;
    }
    else if (worshipInfo != null && !HoldsCost(worshipInfo)) {
      resPacket.errorCode = (int)ErrorCodeEnum.Leag_NoMoney;
    }
    else if (worshipInfo != null) {
      resPacket.errorCode = 0;
      // A successful worship returns a league-coin pack and adds the worship's league fund to
      // leagueFoundation.
      resPacket.leagueCoin = LeagueCoin(worshipInfo.gainLeagueCoin);
      leagueFoundation += worshipInfo.gainLeagueFund;
      isWorshiped = true;
    }
    else {
      resPacket.errorCode = -1;
    }

    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  private IEnumerator OnLeagueGetTaskListPacket(LeagueGetTaskListPacket packet) {
    // The collection initializer adds ids 1, 2 and 3 to taskIds. These are the ids
    // OnLeagueExecuteTaskPacket looks up in the mission data.
    LeagueGetTaskListPacketRes resPacket = new LeagueGetTaskListPacketRes() { errorCode = 0, taskIds = { 1, 2, 3 } };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  private IEnumerator OnLeagueBuyResearchPacket(LeagueBuyResearchPacket packet) {
    LeagueBuyResearchPacketRes resPacket = new LeagueBuyResearchPacketRes() { errorCode = 0 };
    // A research is added at level 1 with default exp only when the list exists and holds no
    // research of that type. The open cost from the parameter is then taken from the funds.
    // Duplicates and a missing list still answer success.
    if (leagueResearchs != null && !leagueResearchs.Any(x => x.researchType == packet.researchType)) {
      leagueResearchs.Add(new LeagueResearch() { researchType = packet.researchType, lv = 1 });
      leagueFoundation -= (int)ParameterData.Find(ParameterEnum.LEAGUE_RESEARCH_OPEN_COST);
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  bool HoldsCost(LeagueInvestmentData investment) {
    // True when the bag amount of the investment's money item reaches the cost; equality passes.
    // For example, cost 100 with 100 held returns true.
    return TeldatiaModuleManager.dataModule.bagService.FindByItemId(investment.useMoney.id).amount >= investment.cost;
  }

  Pack LeagueCoin(int amount) {
    // The item id comes from the COIN_ID_LEAGUE parameter, and each pack built here carries the
    // fixed pack id 123456.
    return new Pack() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_LEAGUE), amount = amount, id = 123456 };
  }

  //聯盟戰
  // A round's join, pairing and fight last these seconds; the next round's join opens a while
  // after the fight ends.
  const int LEAGUE_BATTLE_JOIN_SECONDS = 5;
  /// <summary>
  /// With the round's join at time T, pairing starts at T+5 s, the fight at T+65 s, it ends at
  /// T+245 s, and the next round's join opens at T+305 s.
  /// </summary>
  const int LEAGUE_BATTLE_PAIR_SECONDS = 60;
  const int LEAGUE_BATTLE_FIGHT_SECONDS = 180;
  const int LEAGUE_BATTLE_NEXT_JOIN_SECONDS = 60;
  /// <summary>
  /// Action points are refilled to this maximum at each round's start, and the fight state reports
  /// it as actionPointMax.
  /// </summary>
  const int LEAGUE_BATTLE_ACTION_POINT_MAX = 10;

  /// <summary>
  /// Phase boundaries of the current round. A default lbJoinTime means no round has started yet.
  /// </summary>
  System.DateTime lbJoinTime, lbPairTime, lbOpenTime, lbEndTime;
  /// <summary>
  /// lbJoined is set by a paid join. lbFought is set once, when LeagueBattlePhase settles the round
  /// after its end.
  /// </summary>
  bool lbJoined;
  bool lbFought;
  /// <summary>
  /// Action points spent by attacks and defences during the fight.
  /// </summary>
  int lbActionPoint;
  /// <summary>
  /// lbMyScore sums the resources of grids taken this round; lbBreakTeams counts defending teams
  /// beaten.
  /// </summary>
  int lbMyScore, lbBreakTeams;
  /// <summary>
  /// Win, loss and tie counts across rounds. They are never reset by a new round.
  /// </summary>
  int lbWin, lbLose, lbTie;
  /// <summary>
  /// Grid index to GridState value, filled for every grid of the TerritoryWarData table when a
  /// round starts.
  /// </summary>
  Dictionary<int, int> lbGridStates = new Dictionary<int, int>();
  /// <summary>
  /// Grid index to the teams standing on that grid, enemy or own.
  /// </summary>
  Dictionary<int, List<LeagueBattleTeamData>> lbGridTeams = new Dictionary<int, List<LeagueBattleTeamData>>();
  /// <summary>
  /// Flag index to the grid index it marks; setting a flag again moves it.
  /// </summary>
  Dictionary<int, int> lbFlags = new Dictionary<int, int>();

  /// <summary>
  /// The round's phase at this time: join until pairing, then open until the fight, then fight
  /// until its end, then over until the next round's join.
  /// </summary>
  LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState LeagueBattlePhase() {
    System.DateTime now = TeldatiaModuleManager.timeModule.Now;
    // The first call starts a round now. A later call starts the next round at exactly the old end
    // plus the next-join delay, not at now. After a long gap each call therefore moves on by one
    // round, and a call made in between reports Over.
    if (lbJoinTime == default(System.DateTime) || now >= lbEndTime.AddSeconds(LEAGUE_BATTLE_NEXT_JOIN_SECONDS)) {
      NewLeagueBattleRound(lbJoinTime == default(System.DateTime) ? now : lbEndTime.AddSeconds(LEAGUE_BATTLE_NEXT_JOIN_SECONDS));
    }
    if (now < lbPairTime) {
      return LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Join;
    }
    if (now < lbOpenTime) {
      return LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Open;
    }
    if (now < lbEndTime) {
      return LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Fight;
    }
    // Settles once, only for a joined league, against the resources the enemy still holds. For
    // example, lbMyScore 30 against enemy grids worth 20 adds a win, and equal values add a tie.
    if (lbJoined && !lbFought) {
      lbFought = true;
      int enemyScore = LeagueBattleEnemyScore();
      if (lbMyScore > enemyScore) { lbWin++; } else if (lbMyScore < enemyScore) { lbLose++; } else { lbTie++; }
    }
    return LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Over;
  }

  /// <summary>
  /// A round whose join opens at that time. The map starts with our start cell first, the
  /// enemy's last, and the enemy holding the cells between that have a town.
  /// </summary>
  void NewLeagueBattleRound(System.DateTime joinTime) {
    // The phase times chain from the join time using the round constants.
    lbJoinTime = joinTime;
    lbPairTime = joinTime.AddSeconds(LEAGUE_BATTLE_JOIN_SECONDS);
    lbOpenTime = lbPairTime.AddSeconds(LEAGUE_BATTLE_PAIR_SECONDS);
    lbEndTime = lbOpenTime.AddSeconds(LEAGUE_BATTLE_FIGHT_SECONDS);
    // Every per-round value is reset. The result counters lbWin, lbLose and lbTie carry over.
    lbJoined = false;
    lbFought = false;
    lbActionPoint = LEAGUE_BATTLE_ACTION_POINT_MAX;
    lbMyScore = 0;
    lbBreakTeams = 0;
    lbFlags.Clear();
    lbGridStates.Clear();
    lbGridTeams.Clear();
    TerritoryWarData[] grids = TeldatiaModuleManager.dataModule.LoadSourceData<TerritoryWarData>();
    // Index 0 is our start and the last index is the enemy's start. Between them, type-1 grids
    // start held by the enemy with one team each, and all other grids are empty. With a single
    // grid, only our start exists.
    for (int i = 0; i < grids.Length; ++i) {
      lbGridTeams[i] = new List<LeagueBattleTeamData>();
      if (i == 0) {
        lbGridStates[i] = (int)LeagueBattleGetGridStatePacketRes.GridState.StartPos;
      }
      else if (i == grids.Length - 1) {
        lbGridStates[i] = (int)LeagueBattleGetGridStatePacketRes.GridState.EnemyStartPos;
      }
      else if (grids[i].type == 1) {
        lbGridStates[i] = (int)LeagueBattleGetGridStatePacketRes.GridState.OtherTeam;
        lbGridTeams[i].Add(LeagueBattleTeam(i, "敵方" + i, false));
      }
      else {
        lbGridStates[i] = (int)LeagueBattleGetGridStatePacketRes.GridState.None;
      }
    }
  }

  LeagueBattleTeamData LeagueBattleTeam(int gridIndex, string playerName, bool own) {
    // The team id is the grid index times 100 plus the number of teams already on that grid, so
    // grid 3 with one team gives 301.
    LeagueBattleTeamData team = new LeagueBattleTeamData() { teamId = gridIndex * 100 + lbGridTeams[gridIndex].Count, playerName = playerName, playerRank = 1, own = own,
      leagueMemberClass = LeagueBattleTeamData.LeagueMemberClass.NORMAL, characterList = new RivalPartnerInfo() };
    if (own) {
      team.playerRank = TeldatiaModuleManager.dataModule.playerService.Level;
      // Own teams carry the player's level as rank and the five partners with the highest
      // PartnerStrength.
      team.characterList.partnerDatas.AddRange(TeldatiaModuleManager.dataModule.partnerService.partners.OrderByDescending(PartnerStrength).Take(5));
    }
    else {
      // An enemy team has one partner of level 1 plus the grid index and star rank 1, so its
      // strength is gridIndex + 1. Grid 4's enemy team has strength 5.
      team.characterList.partnerDatas.Add(new Partner() { id = 2101000001, lv = 1 + gridIndex, starRank = 1 });
    }
    return team;
  }

  /// <summary>
  /// A partner's strength in the league battle: its level times its star rank.
  /// </summary>
  static int PartnerStrength(Partner partner) {
    return partner.lv * partner.starRank;
  }

  LeagueBattleLeagueData LeagueBattleLeague(bool mine) {
    if (mine) {
      // Our league reports the round counters and is leader when selfClass is president.
      return new LeagueBattleLeagueData() { leagueName = TeldatiaModuleManager.dataModule.leagueService.LeagueName, leaguePartnerId = 2101000004L,
        leagueWin = lbWin, leagueLose = lbLose, leagueTie = lbTie, isLeader = selfClass == LeagueMemberInfo.LeagueMemberClass.PRESIDENT };
    }
    // The enemy league mirrors us: our losses are its wins and our wins its losses, with ties
    // shared.
    return new LeagueBattleLeagueData() { leagueName = "敵方聯盟", leaguePartnerId = 2101000001L, leagueWin = lbLose, leagueLose = lbWin, leagueTie = lbTie };
  }

  LeagueBattleGridData LeagueBattleGrid(int gridIndex) {
    // myPartnerNumbers sums the partner counts of own teams on the grid. Two own teams of five
    // partners give 10.
    return new LeagueBattleGridData() { gridIndex = gridIndex, state = lbGridStates[gridIndex],
      type = TeldatiaModuleManager.dataModule.LoadSourceData<TerritoryWarData>()[gridIndex].type,
      myPartnerNumbers = lbGridTeams[gridIndex].Where(x => x.own).Sum(x => x.characterList.partnerDatas.Count) };
  }

  /// <summary>
  /// The resources of the grids a side holds; the enemy's score is its grids' resources, as ours
  /// grows by the resource of each grid we take.
  /// </summary>
  int LeagueBattleResource(LeagueBattleGetGridStatePacketRes.GridState side) {
    TerritoryWarData[] grids = TeldatiaModuleManager.dataModule.LoadSourceData<TerritoryWarData>();
    // Only grids whose state equals the side count. The enemy's start cell is EnemyStartPos, not
    // OtherTeam, so its resource never adds to the enemy score.
    return lbGridStates.Where(x => x.Value == (int)side).Sum(x => grids[x.Key].resoure);
  }

  int LeagueBattleEnemyScore() {
    return LeagueBattleResource(LeagueBattleGetGridStatePacketRes.GridState.OtherTeam);
  }

  LeagueBattleScoreBcPacket LeagueBattleScore() {
    // myNumber is always 1. Action points, our score and both sides' held resources come from the
    // current round.
    return new LeagueBattleScoreBcPacket() { myNumber = 1, myScore = lbMyScore, actionPoint = lbActionPoint,
      myResource = LeagueBattleResource(LeagueBattleGetGridStatePacketRes.GridState.MyTeam), enemyResource = LeagueBattleEnemyScore() };
  }

  private IEnumerator OnLeagueBattleGetBattleOpenStatePacket(LeagueBattleGetBattleOpenStatePacket packet) {
    LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState state = LeagueBattlePhase();
    LeagueBattleGetBattleOpenStatePacketRes resPacket = new LeagueBattleGetBattleOpenStatePacketRes() {
      errorCode = 0,
      joinTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(state == LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Over ? lbEndTime.AddSeconds(LEAGUE_BATTLE_NEXT_JOIN_SECONDS) : lbJoinTime),
      pairTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(lbPairTime),
      openTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(lbOpenTime),
      endTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(lbEndTime),
      isJoin = lbJoined,
      leagueMoney = leagueFoundation,
      state = state,
      leagueData = LeagueBattleLeague(true)
    };
    // Battle handlers wait a single frame instead of a fixed delay.
    yield return null;
    AddPacket(resPacket);
  }

  /// <summary>
  /// The league joins the round, paying the parameter's cost from its funds; the join is
  /// broadcast.
  /// </summary>
  private IEnumerator OnLeagueBattleJoinBattlePacket(LeagueBattleJoinBattlePacket packet) {
    LeagueBattleJoinBattlePacketRes resPacket = new LeagueBattleJoinBattlePacketRes() { errorCode = 0 };
    int cost = (int)ParameterData.Find(ParameterEnum.LEAGUE_JOIN_TERRITORY_WAR_COST);
    if (LeagueBattlePhase() != LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Join || lbJoined) {
      resPacket.errorCode = -420103;
    }
    else if (leagueFoundation < cost) {
      resPacket.errorCode = -420102;
    }
    else {
      leagueFoundation -= cost;
      lbJoined = true;
    }
    yield return null;
    AddPacket(resPacket);
    // The join broadcast with the league id follows the response only on success.
    if (resPacket.errorCode == 0) {
      AddPacket(new LeagueBattleJoinPacketBc() { leagueId = TeldatiaModuleManager.dataModule.leagueService.LeagueId });
    }
  }

  private IEnumerator OnLeagueBattleGetFightStatePacket(LeagueBattleGetFightStatePacket packet) {
    LeagueBattlePhase();
    // A league that has not joined gets -420103, but the rest of the fight data is still filled
    // in.
    LeagueBattleGetFightStatePacketRes resPacket = new LeagueBattleGetFightStatePacketRes() { errorCode = lbJoined ? 0 : -420103,
      fightState = (int)LeagueBattleGetFightStatePacketRes.FightState.Normal, actionPointMax = LEAGUE_BATTLE_ACTION_POINT_MAX,
      myLeagueData = LeagueBattleLeague(true), pkLeagueData = LeagueBattleLeague(false), score = LeagueBattleScore() };
    // When no grid is held by the enemy team, the fight state reports OtherTeamOver.
    if (!lbGridStates.ContainsValue((int)LeagueBattleGetGridStatePacketRes.GridState.OtherTeam)) {
      resPacket.fightState = (int)LeagueBattleGetFightStatePacketRes.FightState.OtherTeamOver;
    }
    // Every grid of the round and every set flag are listed.
    foreach (int gridIndex in lbGridStates.Keys) {
      resPacket.gridDatas.Add(LeagueBattleGrid(gridIndex));
    }
    foreach (KeyValuePair<int, int> flag in lbFlags) {
      resPacket.flagDatas.Add(new LeagueBattleFlagBcPacket() { flagIndex = flag.Key, gridIndex = flag.Value });
    }
    yield return null;
    AddPacket(resPacket);
  }

  private IEnumerator OnLeagueBattleGetGridStatePacket(LeagueBattleGetGridStatePacket packet) {
    LeagueBattlePhase();
    // An index not on the map gives -1 with no grid or team data.
    LeagueBattleGetGridStatePacketRes resPacket = new LeagueBattleGetGridStatePacketRes() { errorCode = lbGridStates.ContainsKey(packet.gridIndex) ? 0 : -1 };
    if (resPacket.errorCode == 0) {
      resPacket.gridData = LeagueBattleGrid(packet.gridIndex);
      resPacket.teamData.AddRange(lbGridTeams[packet.gridIndex]);
    }
    yield return null;
    AddPacket(resPacket);
  }

  /// <summary>
  /// Attacks, defends or gives up a grid during the fight. An attack on a grid beside ours costs
  /// the grid's action points; our five strongest partners against the defending team decide it, and a won grid becomes ours with its resource added to our score. The score and the
  /// fight action are broadcast.
  /// </summary>
  private IEnumerator OnLeagueBattleSetGridAtkPacket(LeagueBattleSetGridAtkPacket packet) {
    // The checks run one frame after the request. Outside the fight, before joining, or for a grid
    // not on the map, a fresh -420103 response is queued without grid data and no score broadcast
    // follows.
    LeagueBattleSetGridAtkPacketRes resPacket = new LeagueBattleSetGridAtkPacketRes() { errorCode = 0 };
    TerritoryWarData[] grids = TeldatiaModuleManager.dataModule.LoadSourceData<TerritoryWarData>();
    int state;
    yield return null;
    if (LeagueBattlePhase() != LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Fight || !lbJoined || !lbGridStates.TryGetValue(packet.gridIndex, out state)) {
      AddPacket(new LeagueBattleSetGridAtkPacketRes() { errorCode = -420103 });
      yield break;
    }
    TerritoryWarData grid = grids[packet.gridIndex];
    string playerName = TeldatiaModuleManager.dataModule.playerService.Nickname;
    if (packet.action == (int)LeagueBattleSetGridAtkPacketRes.Action.Atk) {
      // Neighbor indexes below zero are skipped. A grid counts as beside ours when a neighbor is
      // our start or held by our team.
      bool besideOurs = new Assets.Scripts.LeagueBattle.Model.GridMapModel().FindNeighbors(packet.gridIndex)
        .Any(x => x >= 0 && (lbGridStates[x] == (int)LeagueBattleGetGridStatePacketRes.GridState.StartPos || lbGridStates[x] == (int)LeagueBattleGetGridStatePacketRes.GridState.MyTeam));
      // Attacking our own grid, a grid whose state value is below Monster's, or a grid not beside
      // ours gives -420107. Lacking the grid's attack cost in action points gives -420110.
      if (state == (int)LeagueBattleGetGridStatePacketRes.GridState.MyTeam || state < (int)LeagueBattleGetGridStatePacketRes.GridState.Monster || !besideOurs) {
        resPacket.errorCode = -420107;
      }
      else if (lbActionPoint < grid.wpCostAttack) {
        resPacket.errorCode = -420110;
      }
      else {
        lbActionPoint -= grid.wpCostAttack;
        // Our power is the summed strength of the five strongest partners. For example, strengths
        // 10, 8, 6, 5, 4, 3 give 33, which beats grid 4's enemy team of strength 5.
        int power = TeldatiaModuleManager.dataModule.partnerService.partners.OrderByDescending(PartnerStrength).Take(5).Sum(PartnerStrength);
        // The defender is the team named by teamId, else the grid's first team. With no team at
        // all the attack wins, and a tie in strength also goes to the attacker.
        LeagueBattleTeamData defender = lbGridTeams[packet.gridIndex].FirstOrDefault(x => x.teamId == packet.teamId) ?? lbGridTeams[packet.gridIndex].FirstOrDefault();
        resPacket.isWin = defender == null || power >= defender.characterList.partnerDatas.Sum(PartnerStrength);
        if (resPacket.isWin) {
          if (defender != null) {
            lbGridTeams[packet.gridIndex].Remove(defender);
            lbBreakTeams++;
          }
          // A grid changes hands only once its last team is removed. Only then does its resource
          // add to lbMyScore.
          if (lbGridTeams[packet.gridIndex].Count == 0) {
            lbGridStates[packet.gridIndex] = (int)LeagueBattleGetGridStatePacketRes.GridState.MyTeam;
            lbMyScore += grid.resoure;
          }
        }
        // The fight action broadcast is queued before the response. actionId 0 marks a win and 1 a
        // loss; the arguments are the player's nickname and "1" or "2" by grid type.
        AddPacket(new LeagueBattleFightActionPacketBc() { actionId = resPacket.isWin ? 0 : 1,
          argument = { playerName, grid.type == 1 ? "1" : "2" }, time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now) });
      }
    }
    else if (state != (int)LeagueBattleGetGridStatePacketRes.GridState.MyTeam) {
      resPacket.errorCode = -420107;
    }
    else if (packet.action == (int)LeagueBattleSetGridAtkPacketRes.Action.Def) {
      // A defence needs the grid's defence cost in action points and a free team slot below
      // teamNumbers, else -420110.
      if (lbActionPoint < grid.wpCostDefence || lbGridTeams[packet.gridIndex].Count >= grid.teamNumbers) {
        resPacket.errorCode = -420110;
      }
      else {
        lbActionPoint -= grid.wpCostDefence;
        lbGridTeams[packet.gridIndex].Add(LeagueBattleTeam(packet.gridIndex, playerName, true));
      }
    }
    else {
      // Giving up removes every team with that id and costs no action points. The grid stays ours
      // even when left empty.
      lbGridTeams[packet.gridIndex].RemoveAll(x => x.teamId == packet.teamId);
    }
    resPacket.gridData = LeagueBattleGrid(packet.gridIndex);
    AddPacket(resPacket);
    // Only a successful action is followed by a score broadcast.
    if (resPacket.errorCode == 0) {
      AddPacket(LeagueBattleScore());
    }
  }

  /// <summary>
  /// The leader sets a flag on a grid; the flag is broadcast.
  /// </summary>
  private IEnumerator OnLeagueBattleSetFlagPacket(LeagueBattleSetFlagPacket packet) {
    LeagueBattleSetFlagPacketRes resPacket = new LeagueBattleSetFlagPacketRes() { errorCode = 0 };
    // Only a president may set a flag, and only on a grid of the map; otherwise the answer is -1
    // and nothing is broadcast.
    if (selfClass != LeagueMemberInfo.LeagueMemberClass.PRESIDENT || !lbGridStates.ContainsKey(packet.gridIndex)) {
      resPacket.errorCode = -1;
    }
    else {
      lbFlags[packet.flagIndex] = packet.gridIndex;
    }
    yield return null;
    AddPacket(resPacket);
    if (resPacket.errorCode == 0) {
      AddPacket(new LeagueBattleFlagBcPacket() { flagIndex = packet.flagIndex, gridIndex = packet.gridIndex });
    }
  }

  /// <summary>
  /// The last fought round's result: ours against the enemy's score, and the players by score.
  /// </summary>
  private IEnumerator OnLeagueBattleGetRankingPacket(LeagueBattleGetRankingPacket packet) {
    LeagueBattlePhase();
    // The result is 0 only once the round has been settled. When the next round starts, lbFought
    // resets and the answer is -420103 again. finalResult compares the current score with the
    // enemy's held resources, the same comparison the settlement made.
    LeagueBattleGetRankingPacketRes resPacket = new LeagueBattleGetRankingPacketRes() { errorCode = lbFought ? 0 : -420103,
      finalResult = lbMyScore > LeagueBattleEnemyScore() ? LeagueBattleGetRankingPacketRes.FinalResult.WIN : lbMyScore < LeagueBattleEnemyScore() ? LeagueBattleGetRankingPacketRes.FinalResult.LOSE : LeagueBattleGetRankingPacketRes.FinalResult.TIE,
      fightingDate = TeldatiaModuleManager.timeModule.ConvertToServerTime(lbOpenTime),
      myLeagueData = LeagueBattleLeague(true), pkLeagueData = LeagueBattleLeague(false) };
    if (lbFought) {
      // A settled round lists one entry, the player, and marks the lucky gift when the score is
      // above zero.
      resPacket.playerResultList.Add(new LeagueBattleRankData() { rank = 1, leaderPartnerId = 2101000004L, playerName = TeldatiaModuleManager.dataModule.playerService.Nickname,
        leagueName = TeldatiaModuleManager.dataModule.leagueService.LeagueName, playerLv = TeldatiaModuleManager.dataModule.playerService.Level, score = lbMyScore, breakTeamNumber = lbBreakTeams, isGetLuckyGift = lbMyScore > 0 });
    }
    yield return null;
    AddPacket(resPacket);
  }

  /// <summary>
  /// Builds the sample mails only when mailList is null. Every mail starts with state 2 and a time
  /// set relative to now. from decides what a receive does: 0 removes the mail and 1 marks it with
  /// state 4.
  /// </summary>
  private void CreateMailList() {
    if (mailList == null) {
      mailList = new List<Mail>();
      // This mail carries eleven attachments, mixing ItemId constants with raw item ids.
      Mail info = new Mail();
      info.title = "長內容";
      info.from = 1;
      info.fromText = "營運長";
      info.content = "這個信件內容有點長，這個信件內容有點長，這個信件內容有點長，這個信件內容有點長";
      info.id = 10;
      info.state = 2;
      info.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-1));
      info.attachments.Add(new MailAttachment() { itemId = ItemId.SHOP_COIN, amount = 1 });
      info.attachments.Add(new MailAttachment() { itemId = ItemId.MONEY, amount = 10 });
      info.attachments.Add(new MailAttachment() { itemId = ItemId.ACTION_POINT, amount = 12 });
      info.attachments.Add(new MailAttachment() { itemId = 1705000002L, amount = 15 });
      info.attachments.Add(new MailAttachment() { itemId = ItemId.EXPAND_TICKET, amount = 16 });
      info.attachments.Add(new MailAttachment() { itemId = ItemId.CD_CLEAR_TICKET, amount = 1017 });
      info.attachments.Add(new MailAttachment() { itemId = ItemId.RAID_TICKET, amount = 1018 });
      info.attachments.Add(new MailAttachment() { itemId = ItemId.ACTIVITY_KACHA_TICKET, amount = 1019 });
      info.attachments.Add(new MailAttachment() { itemId = ItemId.MONEY_KACHA_TICKET, amount = 1020 });
      info.attachments.Add(new MailAttachment() { itemId = ItemId.NORMAL_KACHA_TICKET, amount = 1021 });
      info.attachments.Add(new MailAttachment() { itemId = 1705000003L, amount = 15 });
      mailList.Add(info);

      // A mail with no attachments, so reading it moves it straight to state 4.
      info = new Mail();
      info.title = "短內容";
      info.from = 1;
      info.fromText = "營運長";
      info.content = "這個信件內容非常短";
      info.id = 11;
      info.state = 2;
      info.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-2));
      mailList.Add(info);



      // 無附件
      info = new Mail();
      info.title = "信件標題十二個字";
      info.from = 0;
      info.fromText = "信件系統";
      info.content = "純文字信件\n公會已報名領地戰！！\n開戰時間：[ff00ff]一小時後[-]\n純文字信件\n公會已報名領地戰！！\n開戰時間：[ff00ff]一小時後[-]\n純文字信件\n公會已報名領地戰！！\n開戰時間：[ff00ff]一小時後[-]";
      info.id = 13;
      info.state = 2;
      info.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddHours(-1));

      mailList.Add(info);


      // Mails 14 to 19 repeat two patterns: one currency attachment, or money plus one raw item
      // id. Mail 19 uses from 0, so receiving removes it.
      info = new Mail();
      info.title = "過年發紅包！";
      info.from = 1;
      info.fromText = "Alex";
      info.content = "[330000]過年囉！[-]\n快來信箱收[aa0000]紅包[-]";
      info.id = 14;
      info.state = 2;
      info.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-10));
      info.attachments.Add(new MailAttachment() { itemId = ItemId.SHOP_COIN, amount = 500 });
      mailList.Add(info);

      info = new Mail();
      info.title = "領地徵收結算5！";
      info.from = 1;
      info.fromText = "[ff0000]阿福[-]";
      info.content = "[330000]過年囉！[-]\n快來信箱收錢包\n[330000]過年囉！[-]\n快來信箱收錢包\n[330000]過年囉！[-]\n快來信箱收錢包";
      info.id = 15;
      info.state = 2;
      info.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-10).AddHours(-1));
      info.attachments.Add(new MailAttachment() { itemId = ItemId.MONEY, amount = 1500 });
      info.attachments.Add(new MailAttachment() { itemId = 1700000007L, amount = 15 });
      mailList.Add(info);


      info = new Mail();
      info.title = "過年發紅包6！";
      info.from = 1;
      info.fromText = "Alex";
      info.content = "[330000]過年囉！[-]\n快來信箱收[aa0000]紅包[-]";
      info.id = 16;
      info.state = 2;
      info.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-10));
      info.attachments.Add(new MailAttachment() { itemId = ItemId.SHOP_COIN, amount = 500 });
      mailList.Add(info);

      info = new Mail();
      info.title = "領地徵收結算7！";
      info.from = 1;
      info.fromText = "[ff0000]阿福[-]";
      info.content = "[330000]過年囉！[-]\n快來信箱收錢包\n[330000]過年囉！[-]\n快來信箱收錢包\n[330000]過年囉！[-]\n快來信箱收錢包";
      info.id = 17;
      info.state = 2;
      info.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-10).AddHours(-1));
      info.attachments.Add(new MailAttachment() { itemId = ItemId.MONEY, amount = 1500 });
      info.attachments.Add(new MailAttachment() { itemId = 1700000007L, amount = 15 });
      mailList.Add(info);

      info = new Mail();
      info.title = "過年發紅包8！";
      info.from = 1;
      info.fromText = "Alex";
      info.content = "[330000]過年囉！[-]\n快來信箱收[aa0000]紅包[-]";
      info.id = 18;
      info.state = 2;
      info.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-10));
      info.attachments.Add(new MailAttachment() { itemId = ItemId.SHOP_COIN, amount = 500 });
      mailList.Add(info);

      info = new Mail();
      info.title = "領地徵收結算9！";
      info.from = 0;
      info.fromText = "[ff0000]阿福[-]";
      info.content = "[330000]過年囉！[-]\n快來信箱收錢包\n[330000]過年囉！[-]\n快來信箱收錢包\n[330000]過年囉！[-]\n快來信箱收錢包";
      info.id = 19;
      info.state = 2;
      info.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-10).AddHours(-1));
      info.attachments.Add(new MailAttachment() { itemId = ItemId.MONEY, amount = 1500 });
      info.attachments.Add(new MailAttachment() { itemId = 1700000007L, amount = 15 });
      mailList.Add(info);
    }
  }
  private void CreateSortTestMailList() {
    // Replaces any existing list. Five mails at -1, -2, -3, -2.5 and -1.5 hours are added out of
    // time order.
    mailList = new List<Mail>();
    var now = TeldatiaModuleManager.timeModule.Now;
    Mail mailInfo;
    mailInfo = new Mail() {
      title = "-1",
      state = 2,
      from = 0,
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(now.AddHours(-1)),      
    };
    mailList.Add(mailInfo);

    mailInfo = new Mail() {
      title = "-2",
      state = 2,
      from = 0,
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(now.AddHours(-2))
    };
    mailList.Add(mailInfo);

    mailInfo = new Mail() {
      title = "-3",
      state = 2,
      from = 0,
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(now.AddHours(-3))
    };
    mailList.Add(mailInfo);

    mailInfo = new Mail() {
      title = "-2.5",
      state = 2,
      from = 0,
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(now.AddHours(-2.5))
    };
    mailList.Add(mailInfo);

    mailInfo = new Mail() {
      title = "-1.5",
      state = 2,
      from = 0,
      time = TeldatiaModuleManager.timeModule.ConvertToServerTime(now.AddHours(-1.5))
    };
    mailList.Add(mailInfo);

    // Forty more mails use a random whole hour from -10 to -2, as integer Random.Range excludes
    // -1. Times repeat, and each title shows its offset.
    for (int i = 0; i < 40; i++) {
      int seed = UnityEngine.Random.Range(-10, -1);
      mailInfo = new Mail() {
        title = seed.ToString(),
        state = 2,
        from = 0,
        time = TeldatiaModuleManager.timeModule.ConvertToServerTime(now.AddHours((double)seed))
      };
      mailList.Add(mailInfo);
    }
  }

  IEnumerator OnMailListPacket(MailListPacket packet) {
    MailListPacketRes resPacket = new MailListPacketRes();

#region === VIRTUAL MAIL 2015/12版後 ===
    // The list is built on first use, and every mail in it goes into the response together with
    // the current server time.
    if (mailList == null) CreateMailList();
    foreach (var data in mailList) {
      resPacket.mails.Add(data);
    }
    resPacket.serverTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now);
#endregion
    yield return new UnityEngine.WaitForSeconds(1.0f);
    AddPacket(resPacket);
  }

  IEnumerator OnReadMailPacket(ReadMailPacket packet) {
    ReadMailPacketRes resPacket = new ReadMailPacketRes() { errorCode = 0 };
#region === VIRTUAL MAIL 2015/12版後 ===
    // Relies on mailList having been built and on the id existing. A mail with attachments waits
    // in state 3 for them to be received; one without goes to state 4.
    Mail mail = mailList.Find(x => x.id == packet.mailId);
    if (mail.attachments.Count > 0) {
      mail.state = 3;//附件待領
    }
    else {
      mail.state = 4;//標記為刪除狀態
    }
#endregion

    // Reading waits three seconds, longer than the other mail handlers.
    yield return new UnityEngine.WaitForSeconds(3.0f);
    AddPacket(resPacket);
  }

  IEnumerator OnDeleteMailPacket(DeleteMailPacket packet) {
    DeleteMailPacketRes resPacket = new DeleteMailPacketRes() { errorCode = 0 };
    // Every mail whose id is in the request's list is removed; ids not present are ignored.
    mailList.RemoveAll(x => packet.mailId.Contains(x.id));
    yield return new UnityEngine.WaitForSeconds(1.0f);
    AddPacket(resPacket);
  }

  
  /// <summary>
  /// 收件夾領取附件
  /// </summary>
  /// <param name="packet"></param>
  /// <returns></returns>
  IEnumerator OnReceiveAttachmentPacket(ReceiveMailAttachmentPacket packet) {
    List<long[]> defaultItemAmounts = new List<long[]>();
    ReceiveMailAttachmentPacketRes resPacket = new ReceiveMailAttachmentPacketRes() { errorCode = 0, items = new Acquisition() };
#region === VIRTUAL MAIL 2015/12版後 ===
    // An unknown id answers -1 with no packs, leaves the list alone and skips the later amount
    // check.
    Mail mail = mailList.FirstOrDefault(x => x.id == packet.mailId);
    if (mail != null) {      
      for (int i = 0; i < mail.attachments.Count; ++i) {        
        // The pack id is the bag's existing pack for that item when one is found with an id other
        // than -1; otherwise a random id is used.
        int packid = GetRandomPackId();
        Pack packItem = TeldatiaModuleManager.FindModule<DataModule>().bagService.FindByItemId(mail.attachments[i].itemId);
        if (packItem != null && packItem.id != -1) {
          packid = packItem.id;
        }
        resPacket.items.packs.Add(new Pack() { itemId = mail.attachments[i].itemId, id = packid, amount = mail.attachments[i].amount });
        // Each entry records the item id, the bag amount before receipt (0 when the bag has no
        // such pack) and the amount received, for the check below.
        defaultItemAmounts.Add(new long[] { mail.attachments[i].itemId, packItem == null ? 0 : packItem.amount, mail.attachments[i].amount });
      }
    }
    else{
      resPacket.errorCode = -1;
    }

    // Mails whose from is neither 0 nor 1 keep their state.
    if (mail != null && mail.from == 0) {
      //回傳來源為0是系統信件，讀過直接刪除
      mailList.Remove(mail);
    }
    else if (mail != null && mail.from == 1) {
      //回傳來源為1是GM信件，讀過後標記為刪除狀態
      mail.state = 4;
    }
    if (mail != null) {
      // CountAction runs once for each mail received, however many attachments it had.
      CountAction(SYSTEM_MAIL);
    }

#endregion
    yield return new UnityEngine.WaitForSeconds(1.0f);
    AddPacket(resPacket);

    // The check runs 0.3 s after the response is queued, so the bag amounts it compares are read
    // after that delay.
    yield return new UnityEngine.WaitForSeconds(0.3f);

    //檢查附件是否有增加
    if (resPacket.errorCode == 0 && defaultItemAmounts != null && defaultItemAmounts.Count > 0) {
      for (int i = 0; i < defaultItemAmounts.Count; ++i) {
        // The stored longs are cast back to int for the before and received amounts.
        CheckItemAmount(defaultItemAmounts[i][0], (int)defaultItemAmounts[i][1], (int)defaultItemAmounts[i][2], "領取信附件");
      }
    }
  }

  /// <summary>
  /// Every attachment not yet received, one pack an attachment; the mails then go as a single
  /// receive takes them (system mail removed, GM mail marked read and received).
  /// </summary>
  IEnumerator OnGetAllMailAttachmentPacket(GetAllMailAttachmentPacket packet) {
    if (mailList == null) CreateMailList();
    GetAllMailAttachmentPacketRes resPacket = new GetAllMailAttachmentPacketRes() { items = new Acquisition() };
    // ToList takes a snapshot because the loop removes mails from mailList. Removing from a list
    // while enumerating a Where over it throws InvalidOperationException.
    foreach (Mail mail in mailList.Where(x => x.attachments.Count > 0 && x.state != 4).ToList()) {
      foreach (MailAttachment attachment in mail.attachments) {
        Pack packItem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(attachment.itemId);
        // Attachments of the same item merge into one pack across mails. On a fresh list,
        // SHOP_COIN totals 1 + 500 + 500 + 500 = 1501 and MONEY 10 + 1500 × 3 = 4510.
        Pack pack = resPacket.items.packs.FirstOrDefault(x => x.itemId == attachment.itemId);
        if (pack == null) {
          // The bag's pack id is used when it is above zero; otherwise a random id is used.
          resPacket.items.packs.Add(new Pack() { itemId = attachment.itemId, id = packItem.id > 0 ? packItem.id : GetRandomPackId(), amount = attachment.amount });
        }
        else {
          pack.amount += attachment.amount;
        }
      }
      // A mail is handled as a single receive handles it, and CountAction runs once per mail
      // taken.
      if (mail.from == 0) {
        mailList.Remove(mail);
      }
      else {
        mail.state = 4;
      }
      CountAction(SYSTEM_MAIL);
    }
    yield return new UnityEngine.WaitForSeconds(1.0f);
    AddPacket(resPacket);
  }

  private IEnumerator OnGetMailAmountPacket(GetMailAmountPacket packet)
  {
    GetMailAmountPacketRes resPacket = new GetMailAmountPacketRes();
    // A random count from 0 to 50; integer Random.Range excludes 51. The response is queued before
    // the coroutine yields.
    resPacket.mailAmount = UnityEngine.Random.Range(0, 51);
    AddPacket(resPacket);
    yield return null;
  }

  /// <summary>
  /// Three players offer a partner of their own to help in battle: strangers, as the player has no
  /// friends at login, each with one of the partners sent at login, at the same level.
  /// </summary>
  IEnumerator OnGetBattleHelperListPacket(GetBattleHelperListPacket packet) {
    GetBattleHelperListPacketRes resPacket = new GetBattleHelperListPacketRes();
    Partner[] partners = TeldatiaModuleManager.dataModule.partnerService.partners;
    // Fewer than three helpers come back when the player has fewer partners. Helper ids run 1 to 3
    // and player ids 20000 to 20002.
    for (int i = 0; i < 3 && i < partners.Length; ++i) {
      resPacket.battleHelpers.Add(new BattleHelper() {
        id = i + 1,
        playerId = 20000 + i,
        state = Constants.BattleAdjustSystemConstants.BattleHelperStatus_NotFriend,
        partner = new Partner() { id = partners[i].id, lv = partners[i].lv, starRank = partners[i].starRank, treasureSid = -1, holyTreasureSid = -1 }
      });
    }
    AddPacket(resPacket);

    yield return null;
  }

  IEnumerator OnBattlePacket(BattlePacket packet) {
    BattlePacketRes battlePacketRes = new BattlePacketRes();

    long[] battleIds = new long[]{
      1501001012, 1501001014, 1501001016, 1501200001, 1501301011, 
      1501301012, 1501001022, 1501001025, 1501200002, 1501301021, 
      1501301022, 1501001032, 1501001034, 1501001036, 1501001038, 
      1501301031, 1501301032, 1501001052, 1501301051, 1501200003, 
      1501001042, 1501001044, 1501001046, 1501200004, 1501301041, 
      1501200005, 1501301061, 1501301062, 1501200006, 1501200007, 
      1501200008, 1501200009, 1501200010, 1501200011, 1501400001, 
      1501400002, 1501400003, 1501400004, 1501400005, 1501800001, 
      1501800002};
    // Integer Random.Range excludes Length, so any table entry can be picked and none out of
    // range.
    battlePacketRes.battleId = battleIds[UnityEngine.Random.Range(0,battleIds.Length)];

    // Six reward entries, each from a separate GetVirtualItemAmount call.
    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());

    AddPacket(battlePacketRes);

    yield return null;
  }
}
