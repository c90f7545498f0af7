using Packet;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Constants;

public partial class VirtualServer : INetwork {
  //聯盟
  IEnumerator OnLeagueGetInfomationPacket(LeagueGetInfomationPacket packet) {
    LeagueGetInfomationPacketRes resPacket = new LeagueGetInfomationPacketRes() { errorCode = 0, foundation = 10000, totalContribution = 1000000, exp = 1000000 };
    resPacket.myInfo = new LeagueMyInfo();
    resPacket.myInfo.isWorshiped = false;
    resPacket.myInfo.isStudyResearch = false;
    // Two different enums are involved: selfClass is a LeagueMemberInfo.LeagueMemberClass, and
    // this cast maps it by numeric value. Both enums must keep the same numbers for each rank, or
    // the client shows the wrong rank.
    resPacket.myInfo.leagueMemberClass = (LeagueMyInfo.LeagueMemberClass)selfClass;
    resPacket.announcement = "這是測試用簡介";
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

    // selfLeague is created once and reused, so later info requests return the same object with id
    // 300 and level 1 until something else replaces it.
    if (selfLeague != null) {
      resPacket.leagueInfo = selfLeague;
    }
    else { 
      selfLeague = CreateLeagueInfo();
      selfLeague.id = 300;
      selfLeague.lv = 1;
      resPacket.leagueInfo = selfLeague;
      
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  

  /// <summary>
  /// The default id 300 matches the id given to selfLeague when it is first created.
  /// </summary>
  IEnumerator OnLeagueJoinAnswerPacketBc(int id=300) {
    LeagueJoinAnswerPacketBc resPacket = new LeagueJoinAnswerPacketBc() { leagueId = id,
      feastEndTime = -1
    };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueEditDescriptionPacket(LeagueEditDescriptionPacket sendPacket) {
    LeagueEditDescriptionPacketRes resPacket = new LeagueEditDescriptionPacketRes() { errorCode = 0};    
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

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

  IEnumerator OnLeagueExecuteTaskPacket(LeagueExecuteTaskPacket sendPacket) {
    LeagueExecuteTaskPacketRes resPacket = new LeagueExecuteTaskPacketRes() { errorCode = 0, leagueCoin = GetVirtualPack() };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  IEnumerator OnLeagueGetResearchListPacket(LeagueGetResearchListPacket sendPacket) {
    LeagueGetResearchListPacketRes resPacket = new LeagueGetResearchListPacketRes() { errorCode = 0 };
    resPacket.researchs.Add(new LeagueResearch() { researchType = 1, lv = 5, exp = 193499 });
    resPacket.researchs.Add(new LeagueResearch() { researchType = 2, lv = 5, exp = 193500 });
    resPacket.researchs.Add(new LeagueResearch() { researchType = 3, lv = 3, exp = 128999 });
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  IEnumerator OnLeagueStudyResearchPacket(LeagueStudyResearchPacket sendPacket) {
    LeagueStudyResearchPacketRes resPacket = new LeagueStudyResearchPacketRes() { errorCode = 0, leagueCoin = GetVirtualPack() };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  IEnumerator OnLeagueOpenFeastPacket(LeagueOpenFeastPacket sendPacket) {
    LeagueOpenFeastPacketRes resPacket = new LeagueOpenFeastPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);

    // The end time is a fixed calendar time, not relative to now, so it can already be in the
    // past.
    System.DateTime _EndTime = new System.DateTime(2016, 1, 29, 23, 0, 0);
    long ServerEndTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(_EndTime);

    // The broadcast follows the response in the same frame with no extra delay.
    AddPacket(new LeagueOpenFeastPacketBc() { feastEndTime = ServerEndTime });


  }
  IEnumerator OnLeagueEatFeastPacket(LeagueEatFeastPacket sendPacket) {
    LeagueEatFeastPacketRes resPacket = new LeagueEatFeastPacketRes() { errorCode = 0 };
    resPacket.point.Add(new Pack() { id = 1, itemId = ItemId.ACTION_POINT, amount = 1000000 });
    resPacket.point.Add(new Pack() { id = 2, itemId = ItemId.ACTION_POINT, amount = 1000000 });
    resPacket.point.Add(new Pack() { id = 3, itemId = ItemId.ACTION_POINT, amount = 1000000 });
    resPacket.point.Add(new Pack() { id = 4, itemId = ItemId.ACTION_POINT, amount = 1000000 });


    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  IEnumerator OnLeagueOpenFeastPacketBc() {
    // This is another fixed end time that differs from the one sent when a feast is opened.
    System.DateTime _EndTime = new System.DateTime(2016, 1, 25, 23, 0, 0);
    long ServerEndTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(_EndTime);
    LeagueOpenFeastPacketBc resPacket = new LeagueOpenFeastPacketBc() { feastEndTime = ServerEndTime };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueTransferPresidentPacket(LeagueTransferPresidentPacket packet) {
    LeagueTransferPresidentPacketRes resPacket = new LeagueTransferPresidentPacketRes() { errorCode = 0 };
    // Only a president is demoted to NORMAL. Any other rank is left as it is.
    if (selfClass == LeagueMemberInfo.LeagueMemberClass.PRESIDENT) {
      selfClass = LeagueMemberInfo.LeagueMemberClass.NORMAL;
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueAppointVicePresidentPacket(LeagueAppointVicePresidentPacket packet) {
    LeagueAppointVicePresidentPacketRes resPacket = new LeagueAppointVicePresidentPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueExitPacket(LeagueExitPacket packet) {
    LeagueExitPacketRes resPacket = new LeagueExitPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueDisbandPacket(LeagueDisbandPacket packet) {
    LeagueDisbandPacketRes resPacket = new LeagueDisbandPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueDismissVicePresidentPacket(LeagueDismissVicePresidentPacket packet) {
    LeagueDismissVicePresidentPacketRes resPacket = new LeagueDismissVicePresidentPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  IEnumerator OnLeagueJoinListPacket(LeagueJoinListPacket packet) {
    DataModule dataModule = TeldatiaModuleManager.dataModule;
    var firstNameList = dataModule.playerService.GetRandomFirstName();
    var secondNameList = dataModule.playerService.GetRandomSecondName();

    LeagueJoinListPacketRes resPacket = new LeagueJoinListPacketRes() { errorCode = 0 };

    System.Func<LeagueApplicantInfo> createInfo = () => {
      LeagueApplicantInfo info = new LeagueApplicantInfo();
      info.lv = UnityEngine.Random.Range(1, 10);
      // The random indices run from 1 to Length-1, so the first name in each array is never
      // picked.
      info.nickname = firstNameList[UnityEngine.Random.Range(1, firstNameList.Length)]
      + secondNameList[UnityEngine.Random.Range(1, secondNameList.Length)];
      info.vipLv = 0;
      var p = GetVirtualPartner();
      info.partnerId = p.id;
      info.partnerPower = p.power;
      return info;
    };
    // There are six applicants, each with its own random level, name and partner.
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

    // Only answer 1 returns a member, carrying the applicant's playerId. Any other answer leaves
    // member unset.
    if (packet.answer == 1) {
      resPacket.member = CreateLeagueMemberInfo();
      resPacket.member.playerId = packet.playerId;
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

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
    LeagueMemberInfo member = CreateLeagueMemberInfo();
    // The first member is the local player, carrying selfClass so the client can find its own
    // entry. Seven NORMAL members and one VICE_PRESIDENT follow, for nine in total.
    member.playerId = TeldatiaModuleManager.dataModule.playerService.playerId;
    member.leagueMemberClass = selfClass;
    resPacket.members.Add(member);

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
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  IEnumerator OnLeagueWorshipPacket(LeagueWorshipPacket packet) {
    List<LeagueInvestmentData> worshipList = TeldatiaModuleManager.dataModule.leagueService.GetWorshipList();
    LeagueWorshipPacketRes resPacket = new LeagueWorshipPacketRes();

    // Unknown worship types answer with errorCode -1 and leave leagueCoin unset.
    LeagueInvestmentData worshipInfo = worshipList.FirstOrDefault(x => x.id == (int)packet.type);
    if (worshipInfo != null) {
      resPacket.errorCode = 0;
      resPacket.leagueCoin = new Pack() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_LEAGUE), amount = worshipInfo.gainLeagueCoin, id = 123456 };
    }
    else {
      resPacket.errorCode = -1;
    }

    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  private IEnumerator OnLeagueGetTaskListPacket(LeagueGetTaskListPacket packet) {
    LeagueGetTaskListPacketRes resPacket = new LeagueGetTaskListPacketRes() { errorCode = 0, taskIds = { 1, 2, 3 } };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }
  private IEnumerator OnLeagueBuyResearchPacket(LeagueBuyResearchPacket packet) {
    LeagueBuyResearchPacketRes resPacket = new LeagueBuyResearchPacketRes() { errorCode = 0 };
    yield return new UnityEngine.WaitForSeconds(0.5f);
    AddPacket(resPacket);
  }

  private IEnumerator OnLeagueBattleGetBattleOpenStatePacket(LeagueBattleGetBattleOpenStatePacket packet) {
    // The four times ascend join < pair < open < end. open minus pair is 60000, and end minus open
    // is 180000.
    LeagueBattleGetBattleOpenStatePacketRes resPacket = new LeagueBattleGetBattleOpenStatePacketRes() {
      errorCode = 0,
      joinTime = 1460062800945,
      pairTime = 1460195520945,
      openTime = 1460195580945,
      endTime = 1460195760945,
      isJoin = false,
      leagueMoney = 0,
      state = LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Join
    };
    // This waits a single frame instead of the half second used by the other league handlers.
    yield return null;
    AddPacket(resPacket);
  }

  private void CreateMailList() {
    // The list is built only while mailList is null. Read, claim and remove changes therefore
    // persist across later list requests instead of being reset. Every mail starts in state 2, and
    // the ids 10, 11 and 13 to 19 are unique.
    if (mailList == null) {
      mailList = new List<Mail>();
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
      info.attachments.Add(new MailAttachment() { itemId = 1703000027L, amount = 1020 });
      info.attachments.Add(new MailAttachment() { itemId = ItemId.NORMAL_KACHA_TICKET, amount = 1021 });
      info.attachments.Add(new MailAttachment() { itemId = 1705000003L, amount = 15 });
      mailList.Add(info);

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
  /// <summary>
  /// This replaces any existing list unconditionally and sets no id, so every mail keeps the
  /// default id value. Each title is the hour offset used for its time, so the sort order can be
  /// read from the titles.
  /// </summary>
  private void CreateSortTestMailList() {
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

    // The -2.5 and -1.5 mails are added after -3, so the list does not arrive already sorted by
    // time.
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

    for (int i = 0; i < 40; i++) {
      // Random.Range with int bounds excludes the maximum, so offsets run from -10 to -2. With 40
      // draws over 9 values, duplicate times are expected.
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
    // The list is built lazily on the first list request. The read and claim handlers rely on it
    // existing by then.
    if (mailList == null) CreateMailList();
    foreach (var data in mailList) {
      resPacket.mails.Add(data);
    }
    resPacket.serverTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now);
#endregion
    // The mails are added in list order. Any sorting is left to the client.
    yield return new UnityEngine.WaitForSeconds(1.0f);
    AddPacket(resPacket);
  }

  IEnumerator OnReadMailPacket(ReadMailPacket packet) {
    ReadMailPacketRes resPacket = new ReadMailPacketRes() { errorCode = 0 };
#region === VIRTUAL MAIL 2015/12版後 ===
    // The mail list must already exist and contain packet.mailId. This handler does not build it.
    // The state changes before the three-second wait, so a list request made during the wait
    // already sees the new state.
    Mail mail = mailList.Find(x => x.id == packet.mailId);
    if (mail.attachments.Count > 0) {
      mail.state = 3;//附件待領
    }
    else {
      mail.state = 4;//標記為刪除狀態
    }
#endregion

    yield return new UnityEngine.WaitForSeconds(3.0f);
    AddPacket(resPacket);
  }

  IEnumerator OnDeleteMailPacket(DeleteMailPacket packet) {
    DeleteMailPacketRes resPacket = new DeleteMailPacketRes() { errorCode = 0 };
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
    Mail mail = mailList.FirstOrDefault(x => x.id == packet.mailId);
    if (mail != null) {      
      for (int i = 0; i < mail.attachments.Count; ++i) {        
        int packid = GetRandomPackId();
        // If the bag already holds this item with a real id (not -1), the claim reuses that pack
        // id so the amount lands on the existing slot. Otherwise a random pack id is used.
        Pack packItem = TeldatiaModuleManager.FindModule<DataModule>().bagService.FindByItemId(mail.attachments[i].itemId);
        if (packItem != null && packItem.id != -1) {
          packid = packItem.id;
        }
        resPacket.items.packs.Add(new Pack() { itemId = mail.attachments[i].itemId, id = packid, amount = mail.attachments[i].amount });
        // Each entry is { itemId, bag amount before the claim (0 if the bag lacks the item),
        // attachment amount }. For example, 200 in the bag plus an attachment of 15 gives { id,
        // 200, 15 }.
        defaultItemAmounts.Add(new long[] { mail.attachments[i].itemId, packItem == null ? 0 : packItem.amount, mail.attachments[i].amount });
      }
    }
    else{
      resPacket.errorCode = -1;
    }

    // Mail with from 0 is removed from the list, mail with from 1 stays with state 4, and any
    // other from value is left unchanged. An unknown mail id changes nothing and answers with
    // errorCode -1.
    if (mail != null && mail.from == 0) {
      //回傳來源為0是系統信件，讀過直接刪除
      mailList.Remove(mail);
    }
    else if (mail != null && mail.from == 1) {
      //回傳來源為1是GM信件，讀過後標記為刪除狀態
      mail.state = 4;
    }
    if (mail != null) {
      CountAction(SYSTEM_MAIL);
    }

#endregion
    yield return new UnityEngine.WaitForSeconds(1.0f);
    AddPacket(resPacket);

    // The 0.3 s gap after the response gives the client time to apply the claimed packs before the
    // amounts are checked.
    yield return new UnityEngine.WaitForSeconds(0.3f);

    //檢查附件是否有增加
    if (resPacket.errorCode == 0 && defaultItemAmounts != null && defaultItemAmounts.Count > 0) {
      for (int i = 0; i < defaultItemAmounts.Count; ++i) {
        // The before-amount and the added amount are narrowed to int here.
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
    foreach (Mail mail in mailList.Where(x => x.attachments.Count > 0 && x.state != 4).ToList()) {
      foreach (MailAttachment attachment in mail.attachments) {
        Pack packItem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(attachment.itemId);
        Pack pack = resPacket.items.packs.FirstOrDefault(x => x.itemId == attachment.itemId);
        if (pack == null) {
          resPacket.items.packs.Add(new Pack() { itemId = attachment.itemId, id = packItem.id > 0 ? packItem.id : GetRandomPackId(), amount = attachment.amount });
        }
        else {
          pack.amount += attachment.amount;
        }
      }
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
    // The int Range excludes the maximum, so the amount is 0 to 50.
    resPacket.mailAmount = UnityEngine.Random.Range(0, 51);
    // The packet is sent before yielding, so no delay is applied.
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
    // The int Range excludes the maximum, so any of the 41 ids can be chosen and the index never
    // goes out of bounds.
    battlePacketRes.battleId = battleIds[UnityEngine.Random.Range(0,battleIds.Length)];

    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());
    battlePacketRes.reward.Add(GetVirtualItemAmount());

    // The battle result is sent at once, before the coroutine yields.
    AddPacket(battlePacketRes);

    yield return null;
  }
}
