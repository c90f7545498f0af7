/*
 * Holds the game's configuration tables and a fixed set of service objects. LoadData reads a table
 * file from the zhcn settings folder under Resources and turns every line after the header into a
 * row object with DataFactory.Create. It caches the rows under the file name, then recursively
 * loads each table that the row type references through its fields. Those references come from the
 * DataRelative file, which GetFileRefInfo parses once into the static rTable. LoadSourceData and
 * the lookup helpers read rows back from the cache by class name. InitService creates the services
 * and records them in mServices, so OnDestroy can call OnDestroy on each.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Assets.Scripts.LeagueBattle
{
    /// <summary>
    /// General Data module.
    /// </summary>
    public class DataModule2 : TeldatiaModule
    {
        /// <summary>
        /// SettingTable belong DataModule.
        /// </summary>
        public class SettingTable
        {
            //Dictionary will include all file's key-value.
            public string relativeText = null; 
            /// <summary>
            /// Keyed by sheet file name; each value is that sheet's whole text.
            /// </summary>
            public Dictionary<string, string> sheets = new Dictionary<string, string>();
        }


        /// <summary>
        /// Text of the last loaded md5 file, compared against the next load in LoadSettingsMD5.
        /// </summary>
        public string md5;
        /// <summary>
        /// True when no md5 was stored yet or the loaded md5 text differs from the stored one.
        /// </summary>
        public bool isRefresh;
        public float progress;

        /// <summary>
        /// Maps a table file name to the ArrayList of row objects built by LoadData. LoadSourceData
        /// looks entries up by class name, so a table is found only when its file name equals its
        /// row class name.
        /// </summary>
        protected Hashtable cache = new Hashtable();
        /// <summary>
        /// Static and built lazily by GetFileRefInfo, so it is shared by every instance. It maps a
        /// class name to the references that class's fields make to other tables.
        /// </summary>
        private static Dictionary<string, List<FieldRefInfo>> rTable;

        /// <summary>
        /// Every service created by InitService, kept so OnDestroy can notify each one.
        /// </summary>
        protected List<ServiceBase> mServices = new List<ServiceBase>();

        public bool IsDone { get { return isDone; } }
        protected bool isDone = false;

        #region --Service--
        public IPlayerService playerService { get; private set; }
        public IMissionService missionService { get; private set; }
        public IPartnerService partnerService { get; private set; }
        public IBagService bagService { get; private set; }
        public IDailyRewardService dailyRewardServive { get; private set; }
        public ITeamService teamService { get; private set; }
        public IFriendService friendService { get; private set; }
        public IBattleService battleService { get; private set; }
        public IKachaService kachaService { get; private set; }
        public IHomepageService homepageService { get; private set; }
        public IStoryService storyService { get; private set; }
        public IChartsService chartsService { get; private set; }
        public IMailService mailService { get; private set; }
        public IArenaService arenaService { get; private set; }
        public IAlbumService albumService { get; private set; }
        public ILoginService loginService { get; private set; }
        public IBuyItemService buyItemService { get; private set; }
        public ITrialTowerService trialService { get; private set; }
        public IStoreService storeService { get; private set; }
        public IEquipService equipService { get; private set; }
        public IInfiniteBattleService infiniteService { get; private set; }
        public ITutorialService tutorialService { get; private set; }
        public IAngelEyeService angelEyeService { get; private set; }
        public IMineService mineService { get; private set; }
        public IAchievementService achievementService { get; private set; }
        public ISystemIdService systemIdService { get; private set; }
        public ILeagueService leagueService { get; private set; }
        public IActivityService activityService { get; private set; }
        public IPackageSystemService packageSystemService { get; private set; }
        public IBeginnerMissionService beginnerMissionService { get; private set; }
        public ITreasureService treasureService { get; private set; }
        public IHolyTreasureService holyTreasureService { get; private set; }
        public IVipService vipService { get; private set; }

        #endregion

        /// <summary>
        /// Load the setting files
        /// </summary>
        /// <param name="table">Setting table, will fill data.</param>
        /// <returns></returns>
        protected virtual IEnumerator LoadSettings(SettingTable table)
        {
            // All sheet names plus DataRelative are queued on one work item and awaited together
            // before any of them is read.
            AssetWork work = TeldatiaModuleManager.assetModule.CreateWork();

            //Add sheet's file name.
            foreach (string fileName in SettingTables.Names)
            {
                work.Add(fileName);
            }

            work.Add("DataRelative");
            yield return StartCoroutine(work.Wait<TextAsset>());

            foreach (string fileName in SettingTables.Names)
            {
                TextAsset data = work.Load<TextAsset>(fileName);

                if (data == null)
                {
                    Debug.LogError("File " + fileName + " is null");
                }

                // Dictionary.Add throws ArgumentException if SettingTables.Names lists the same
                // file twice.
                table.sheets.Add(fileName, data.text);
            }

            TextAsset relativeText  = work.Load<TextAsset>("DataRelative");
            table.relativeText = relativeText.text;
        }


        /// <summary>
        /// Load the md5's file
        /// </summary>
        protected IEnumerator LoadSettingsMD5()
        {
            AssetWork work = TeldatiaModuleManager.assetModule.CreateWork();

            work.Add("md5");
            yield return StartCoroutine(work.Wait());

            TextAsset textAsset = work.assetModule["md5"] as TextAsset;
            string textStr = textAsset.text;
            // This is true on the first load, when md5 is null or empty, and whenever the loaded
            // text differs. For example, a stored "a1" and a loaded "a1" give false. md5 then
            // keeps the new text for the next comparison.
            isRefresh = string.IsNullOrEmpty(md5) || !md5.Equals(textStr);
            md5 = textStr;
        }

        /// <summary>
        /// 讀取指定表格的資料
        /// </summary>
        /// <typeparam name="T">要讀取的能力數值報表型態</typeparam>
        /// <returns>傳回讀取出來的陣列</returns>
        public T[] LoadSourceData<T>() where T : class,new()
        {
            string clsName = typeof(T).Name;

            // Keyed by the short class name, e.g. "GameTextData". Every call builds a new array by
            // casting each cached row to T, and a row of another type makes Cast throw
            // InvalidCastException.
            if (cache.ContainsKey(clsName))
            {
                return ((IEnumerable)cache[clsName]).Cast<T>().ToArray();
            }

            Debug.LogError("SourceData not found :" + clsName);
            // A table that was never loaded yields null rather than an empty array; GetGameText
            // and GetParacleteDataByID both allow for that.
            return null;
        }


        /// <summary>
        /// Returns the game text for the given key - with optional format arguments.
        /// </summary>
        public string GetGameText(GameTextEnum iKey, params object[] iArgs)
        {
            GameTextData[] phrases = LoadSourceData<GameTextData>();

            if (phrases == null)
            {
                return string.Empty;
            }

            // Linear search for the first phrase whose key equals the enum's integer value.
            var phrase = phrases.Where(_Text => _Text.key == (int)iKey).FirstOrDefault();
            if (phrase != null)
            {
                try
                {
                    // Placeholders in the text are filled from iArgs. If the text has a
                    // placeholder with no matching argument, e.g. {1} with one argument,
                    // string.Format throws FormatException and the unformatted text is returned
                    // instead.
                    return string.Format(phrase.text, iArgs);
                }
                catch (Exception)
                {

                    return phrase.text;
                }
                
            }

            // A missing key and a missing table both give an empty string.
            return string.Empty;
        }



        /// <summary>
        /// 取得指定聖靈體id的資料
        /// </summary>
        public ParacleteData GetParacleteDataByID(long iParacleteID_)
        {
            ParacleteData[] datas = LoadSourceData<ParacleteData>();
            // Checking datas for null in the loop condition lets a missing table fall through to
            // the error log and a null result.
            for (int i = 0; datas != null && i < datas.Length; i++)
            {
                if (datas[i].id == iParacleteID_)
                {
                    return datas[i];
                }
            }
            Debug.LogError("未取得聖靈體資料 : " + iParacleteID_);
            return null;
        }

        protected void InitService()
        {
            // Replaces the list, so a second call to InitService drops the earlier services from
            // mServices.
            mServices = new List<ServiceBase>();

            #region --Service--
            // Each service is stored both in its typed property and, as ServiceBase, in mServices.
            // This fixed order is the order OnDestroy later follows.
            playerService = new PlayerService() as IPlayerService;
            mServices.Add(playerService as ServiceBase);

            missionService = new MissionService() as IMissionService;
            mServices.Add(missionService as ServiceBase);

            partnerService = new PartnerService() as IPartnerService;
            mServices.Add(partnerService as ServiceBase);

            bagService = new BagService() as IBagService;
            mServices.Add(bagService as ServiceBase);

            dailyRewardServive = new DailyRewardService() as IDailyRewardService;
            mServices.Add(dailyRewardServive as ServiceBase);

            teamService = new TeamService() as ITeamService;
            mServices.Add(teamService as ServiceBase);

            friendService = new FriendService();
            mServices.Add(friendService as ServiceBase);

            battleService = new BattleService();
            mServices.Add(battleService as ServiceBase);

            kachaService = new KachaService();
            mServices.Add(kachaService as ServiceBase);

            homepageService = new HomepageService();
            mServices.Add(homepageService as ServiceBase);

            storyService = new StoryService();
            mServices.Add(storyService as ServiceBase);

            chartsService = new ChartsService();
            mServices.Add(chartsService as ServiceBase);

            mailService = new MailService();
            mServices.Add(mailService as ServiceBase);

            arenaService = new ArenaService();
            mServices.Add(arenaService as ServiceBase);

            albumService = new AlbumService();
            mServices.Add(albumService as ServiceBase);

            loginService = new LoginService();
            mServices.Add(loginService as ServiceBase);

            buyItemService = new BuyItemService();
            mServices.Add(buyItemService as ServiceBase);

            trialService = new TrialTowerService();
            mServices.Add(trialService as ServiceBase);

            storeService = new StoreService();
            mServices.Add(storeService as ServiceBase);

            equipService = new EquipService();
            mServices.Add(equipService as ServiceBase);

            infiniteService = new InfiniteBattleService();
            mServices.Add(infiniteService as ServiceBase);

            tutorialService = new TutorialService();
            mServices.Add(tutorialService as ServiceBase);

            angelEyeService = new AngelEyeService();
            mServices.Add(angelEyeService as ServiceBase);

            mineService = new MineService();
            mServices.Add(mineService as ServiceBase);
            
            achievementService = new AchievementService();
            mServices.Add(achievementService as ServiceBase);
            
            systemIdService = new SystemIdService();
            mServices.Add(systemIdService as ServiceBase);

            leagueService = new LeagueService();
            mServices.Add(leagueService as ServiceBase);
            activityService = new ActivityService();
            mServices.Add(activityService as ServiceBase);
            packageSystemService = new PackageSystemService();
            mServices.Add(packageSystemService as ServiceBase);

            beginnerMissionService = new BeginnerMissionService();
            mServices.Add(beginnerMissionService as ServiceBase);

            treasureService = new TreasureService();
            mServices.Add(treasureService as ServiceBase);

            holyTreasureService = new HolyTreasureService();
            mServices.Add(holyTreasureService as ServiceBase);

            vipService = new VipService();
            mServices.Add(vipService as ServiceBase);

            #endregion

        }

        private void OnDestroy()
        {
            // Calls OnDestroy on every service in the order InitService added them.
            foreach (ServiceBase service in mServices)
            {
                service.OnDestroy();
            }
        }


        public void LoadData(string fileName)
        {
            // An already cached file returns at once. This also stops the recursion below from
            // loading a table twice.
            if (cache.ContainsKey(fileName))
                return;
            // Loaded synchronously from Resources; the folder is always the zhcn settings path.
            TextAsset ta = (TextAsset)Resources.Load("AssetBundles/i18n/zhcn/settings/" + fileName, typeof(TextAsset));
            string[] lines = TeldatiaTextParser.SplitLines(ta.text);

            ArrayList list = new ArrayList();

            //將每行Text轉成型態資料集,傳入指定檔案名稱、該行一筆檔案內容Text
            foreach (string line in lines.Skip(1))
            {
                // The first line is skipped as a header, and each remaining trimmed line becomes
                // one row object. For example, a header plus three rows caches three objects.
                list.Add(DataFactory.Create(fileName, line.Trim()));
            }

            // The table is cached before its links are followed. A table reached again through
            // tables that reference each other therefore hits the early return instead of
            // recursing without end.
            cache.Add(fileName, list);


            List<string> links = new List<string>();
            // The type of the first row decides which linked tables are loaded; each link name is
            // then loaded as a file name.
            DataModule2.FindLinkData(links, list[0].GetType());
            foreach (string link in links)
            {
                LoadData(link);
            }

            

            Debug.Log(cache.Count);
        }

        /// <summary>
        /// Synchronous counterpart of LoadSettings: it reads the same sheets from Resources and
        /// stores what TeldatiaTextParser.SplitLines returns for each one.
        /// </summary>
        protected void LoadSettings2(DataModule.SettingTable table)
        {
            //Add sheet's file name.
            foreach (string fileName in SettingTables.Names)
            {
                TextAsset data = (TextAsset)Resources.Load("AssetBundles/i18n/zhcn/settings/" + fileName, typeof(TextAsset));
                table.sheets.Add(fileName, TeldatiaTextParser.SplitLines(data.text));
            }

            TextAsset relativeText = (TextAsset)Resources.Load("AssetBundles/i18n/zhcn/settings/DataRelative", typeof(TextAsset));
            table.relativeText = DataRelative.ReadLine(relativeText.text);
        }

        static List<string> ReadLine(string text)
        {
            var list = new List<string>();
            StringReader sr = new StringReader(text);
            // Reads until Peek reports the end of the text; empty lines are kept as empty strings.
            while (sr.Peek() != -1)
            {
                list.Add(sr.ReadLine());
            }
            sr.Close();
            return list;
        }

        protected static Dictionary<string, List<FieldRefInfo>> GetFileRefInfo()
        {

            // Built once and then returned on every later call; the DataRelative asset is not read
            // again.
            if (rTable != null)
            {
                return rTable;
            }

            TextAsset relativeText = (TextAsset)Resources.Load("AssetBundles/i18n/zhcn/settings/DataRelative", typeof(TextAsset));
            var textTable = ReadLine(relativeText.text);

            var myTable = new List<string[]>();
            var refTable = new List<string[]>();

            // DataRelative is read in pairs of lines. Line i holds
            // "class,field,refClass,refField", and line i+1 holds the comma-separated key values
            // stored as RefKeyValue. For example, four lines give two entries.
            for (int i = 0; i < textTable.Count; i += 2)
            {
                myTable.Add(textTable[i].Split(','));
                refTable.Add(textTable[i + 1].Split(','));
            }

            rTable = new Dictionary<string, List<FieldRefInfo>>();

            for (int i = 0; i < myTable.Count; i++)
            {
                string[] info = myTable[i];

                // Only the first four comma-separated parts are used; a line with fewer than four
                // makes the indexing throw IndexOutOfRangeException.
                string myClassName = info[0];
                string myVaribaleName = info[1];
                string refClassName = info[2];
                string refVariableName = info[3];

                // References from the same class accumulate in one list.
                if (!rTable.ContainsKey(myClassName))
                {
                    rTable.Add(myClassName, new List<FieldRefInfo>());
                }

                var rInfo = new FieldRefInfo() { MyFieldName = myVaribaleName, RefToTableClassName = refClassName, RefToTableClassFieldName = refVariableName, RefKeyValue = refTable[i] };

                rTable[myClassName].Add(rInfo);
            }

            return rTable;
        }

        //找出包含的連結檔案
        //引數links,向其中加入搜尋出來的內容
        public static void FindLinkData(List<string> links, Type type)
        {
            Dictionary<string, List<FieldRefInfo>> fieldTable = GetFileRefInfo();
            // GetFields with no binding flags returns public fields only, so non-public fields
            // never produce links.
            FieldInfo[] fieldAry = type.GetFields();
            foreach (FieldInfo field in fieldAry)
            {
                // Type.ToString gives the namespace-qualified name, so a field links only when
                // DataRelative lists its class in that same form. That string is also what
                // LoadData later receives as a file name.
                string fieldType = field.FieldType.ToString();
                // FirstOrDefault returns null when the name is not yet in links, so each type name
                // is added once.
                if (fieldTable.ContainsKey(fieldType) && links.FirstOrDefault(x => fieldType.Equals(x)) == null)
                {
                    links.Add(fieldType);
                }
            }
        }

        /// <summary>
        /// One reference entry parsed from DataRelative: the owning field, the referenced table
        /// class and field, and the key values from the following line.
        /// </summary>
        protected class FieldRefInfo
        {
            public string[] RefKeyValue;
            public string MyFieldName = string.Empty;
            public string RefToTableClassName = string.Empty;
            public string RefToTableClassFieldName = string.Empty;
        }
    }
}
