/*
 * Shows one rival in the arena opponent list. UpdateData fills the name, level, rank, power,
 * points, class badge, leader icon and up to three team members with job icons and stars. It takes
 * either an index into the arena service's rival list or a ChartsPlayerInfo directly, and a null
 * entry clears the row instead. isReady is set only after a full update and cleared by ClearData,
 * so the fight and info buttons do nothing on an empty row. The fight button stores the rival id
 * in the arena service before switching to the battle adjust view.
 */
using UnityEngine;

/// <summary>
/// 對手清單的物件
/// </summary>
public class RivalItem : MonoBehaviour
{
    [Tooltip("玩家名稱")]
    public UILabel PlayerName;
    [Tooltip("玩家等級")]
    public UILabel Level;
    [Tooltip("排名")]
    public UILabel Rank;
    [Tooltip("排名底圖")]
    public UISprite RankSprite;
    [Tooltip("積分")]
    public UILabel PTPoint;
    [Tooltip("積分頭銜")]
    public UILabel PTTitle;
    [Tooltip("挑戰文字")]
    public UILabel Fight;
    [Tooltip("查看戰績文字")]
    public UILabel LookPlayerInfo;
    [Tooltip("戰鬥力")]
    public UILabel Power;

    [Tooltip("隊員Icon")]
    public UITexture[] MemberIcon;
    [Tooltip("隊員職業")]
    public UISprite[] JobIcon;
    public UILabel[] LevelIcons;

    [Tooltip("隊員一號星星")]
    public GameObject[] MemberStarOne;
    [Tooltip("隊員二號星星")]
    public GameObject[] MemberStarTwo;
    [Tooltip("隊員三號星星")]
    public GameObject[] MemberStarThree;

    [Tooltip("位階名稱")]
    public UILabel ClassName;
    [Tooltip("位階徽章")]
    public UISprite ClassBadge;
    [Tooltip("位階名稱圖示")]
    public UISprite ClassNameSprite;

    [Tooltip("自己當前在此位階提示")]
    public GameObject CurrentHint;
    
    /// <summary>
    /// 玩家ID
    /// </summary>
    [HideInInspector]
    public int PlayerId;

    [Tooltip("隊長頭像")]
    public UITexture LeaderIcon;

    /// <summary>
    /// Gates OnFightClick and OnLeaderIconClick; true only between a completed UpdateData and the
    /// next ClearData.
    /// </summary>
    bool isReady = false;

    #region Cache
    DataModule dataModuleCache = null;
    /// <summary>
    /// Looks up the shared data module once and reuses it.
    /// </summary>
    DataModule dataModule
    {
        get
        {
            if (dataModuleCache == null)
            {
                dataModuleCache = TeldatiaModuleManager.dataModule;
            }
            return dataModuleCache;
        }
    }
    #endregion

    /// <summary>
    /// 清除資料
    /// </summary>
    public void ClearData()
    {
        isReady = false;
        // Reset to -1 along with isReady so a cleared row keeps no player id.
        PlayerId = -1;

        GUIModule.SetupText(PlayerName, string.Empty);
        GUIModule.SetupText(Level, string.Empty);
        GUIModule.SetupText(Rank, string.Empty);
        GUIModule.SetupText(Power, string.Empty);
        GUIModule.SetupText(PTPoint, string.Empty);
        GUIModule.SetupText(PTTitle, string.Empty);
        GUIModule.SetupText(ClassName, string.Empty);
        GUIModule.SetSprite(ClassNameSprite, string.Empty);
        
        // The icon and star arrays are iterated without null checks, so they must be assigned in
        // the inspector.
        foreach (UITexture texture in MemberIcon)
        {
            GUIModule.SetTexture(texture, string.Empty);
        }

        foreach (UISprite sprite in JobIcon)
        {
            GUIModule.SetSprite(sprite, string.Empty, string.Empty);
        }

        foreach (GameObject star in MemberStarOne)
        {
            star.SetActive(false);
        }

        foreach (GameObject star in MemberStarTwo)
        {
            star.SetActive(false);
        }

        foreach (GameObject star in MemberStarThree)
        {
            star.SetActive(false);
        }

        GUIModule.SetSprite(ClassBadge, string.Empty);
        if (CurrentHint != null) CurrentHint.SetActive(false);
    }

    /// <summary>
    /// 更新顯示
    /// </summary>
    /// <param name="index"></param>
    public void UpdateData(int index)
    {
        var info = dataModule.arenaService.GetRivalInfo(index);
        // A null result from GetRivalInfo takes the clear path of the overload below.
        UpdateData(info);
    }


    /// <summary>
    ///更新顯示
    /// </summary>
    /// <param name="info"></param>
    public void UpdateData(Packet.ChartsPlayerInfo info)
    {
        if (info == null)
        {
            ClearData();

            return;
        }

        PlayerId = info.id;
        // Activates the row each time it gets data; ClearData does not deactivate it.
        this.gameObject.SetActive(true);

        GUIModule.SetupText(PlayerName, info.nickname);
        GUIModule.SetupText(Level, dataModule.GetGameText(GameTextEnum.DAILY_MISSION_PLAYER_LV, info.playerLv.ToString()));

        // Ranks 1 to 3 show a medal sprite with no number, e.g. rank 2 uses Img50thRank2. A rank
        // of 3 or below outside 1 to 3 keeps the plain background with empty text. Rank 7 shows
        // the text 7 on the plain background.
        if (info.rank <= 3 && RankSprite != null)
        {
            string rankingBGName = "Img50thRankBG";
            switch (info.rank)
            {
                case 1:
                    rankingBGName = "Img50thRank1";
                    break;
                case 2:
                    rankingBGName = "Img50thRank2";
                    break;
                case 3:
                    rankingBGName = "Img50thRank3";
                    break;
            }
            GUIModule.SetupText(Rank, string.Empty);
            GUIModule.SetSprite(RankSprite, rankingBGName);
        }
        else
        {
            GUIModule.SetupText(Rank, info.rank.ToString());
            GUIModule.SetSprite(RankSprite, "Img50thRankBG");
        }

        GUIModule.SetupText(Power, info.power.ToString());
        GUIModule.SetupText(PTPoint, info.rankPoint.ToString());

        // The class is derived from the rank points, and the badge name, name sprite and badge
        // sprite also take the rank into account.
        ArenaClassScoreData classData = dataModule.arenaService.GetClassData(info.rankPoint);
        GUIModule.SetupText(ClassName, dataModule.arenaService.GetBadgeNickname(info.rank, classData));
        GUIModule.SetSprite(ClassNameSprite, dataModule.arenaService.GetBadgeNickNameSprite(info.rank, classData));
        GUIModule.SetSprite(ClassBadge, dataModule.arenaService.GetBadgeSpriteName(info.rank, classData));

        // Index i of this list holds the star objects for member i, so MemberIcon must not have
        // more than three slots.
        var StarList = new System.Collections.Generic.List<GameObject[]> { MemberStarOne, MemberStarTwo, MemberStarThree };

        
        if (LeaderIcon != null)
        {
            PartnerData tmp = dataModule.partnerService.GetPartnerDataByID(info.leaderId);
            GUIModule.SetTexture(LeaderIcon, tmp != null ? tmp.icon : string.Empty);
        }

        // The hint shows only when this row is the local player.
        if (CurrentHint != null) CurrentHint.SetActive(PlayerId == TeldatiaModuleManager.dataModule.playerService.playerId);
        

        for (int i = 0; i < MemberIcon.Length; i++)
        {
            // Slots beyond the server's partner list, and partners with no local data below, are
            // blanked and their stars hidden.
            if (info.partnerId.Count <= i)
            {
                SetupTexture(i, MemberIcon, string.Empty);
                SetupSprite(i, JobIcon, string.Empty, string.Empty);

                foreach (var star in StarList[i])
                {
                    star.SetActive(false);
                }

                continue;
            }

            var partnerData = dataModule.partnerService.GetPartnerDataByID(info.partnerId[i]);
            if (partnerData == null)
            {
                SetupTexture(i, MemberIcon, string.Empty);
                SetupSprite(i, JobIcon, string.Empty, string.Empty);

                foreach (var star in StarList[i])
                {
                    star.SetActive(false);
                }
                continue;
            }

            SetupTexture(i, MemberIcon, partnerData.icon);
            SetupSprite(i, JobIcon, partnerData.jobType.iconAtlas, partnerData.jobIconSprite);

            for (int starIndex = 0; starIndex < StarList[i].Length; starIndex++)
            {
                // Stars light up to the member's star rank, e.g. rank 2 with three star objects
                // turns on the first two; partnerStarRank is read at the same index as partnerId.
                StarList[i][starIndex].SetActive(starIndex < info.partnerStarRank[i]);
            }
        }

        // Set last so clicks stay ignored until every field above is filled.
        isReady = true;
    }

    /// <summary>
    /// 按下挑戰按鈕
    /// </summary>
    public void OnFightClick()
    {
        if (!isReady) return;

        // Stores the chosen rival in the arena service before the view switch.
        dataModule.arenaService.SelectRivalPlayerId = PlayerId;
        TeldatiaModuleManager.guiModule.ChangeViewArenaToBattleAdjust();
    }
    /// <summary>
    /// 開啟玩家資訊
    /// </summary>
    public void OnLeaderIconClick()
    {
        if (!isReady) return;

        FriendInfoWindow.OpenByResources(PlayerId);
    }

    void SetupSprite(int index, UISprite[] sprites, string atlasName, string spriteName)
    {
        // The index check lets the member loop run past a shorter icon or job array without
        // throwing.
        if (sprites.Length > index)
            GUIModule.SetSprite(sprites[index], atlasName, spriteName);
    }
    void SetupTexture(int index, UITexture[] textures, string textureName)
    {
        if (textures.Length > index)
            GUIModule.SetTexture(textures[index], textureName);
    }
}
