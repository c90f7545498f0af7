/*
 * Drives one kacha panel that pages through the partners and items supplied by the base class,
 * showing a model, detail labels, activity markers and sale prices for the current entry.
 * SetKachaObject and UpdateActivity both refresh the title, activity marker, background, arrow
 * sprites and model, in that order. Init builds showModels and subscribes UpdateActivity to the
 * kacha service, and OnDestroy removes it. Update turns the page every CHANGE_PAGE_PER_SEC seconds
 * unless a detail window is open. ShowModel gives back the CGs it borrowed from KachaSystem.Inst
 * before taking new ones, so currentPartner, partnerCg, currentEquipJob and equipmentPartnerCgs
 * must stay matched to what is held.
 */
using System;
using System.Collections.Generic;
using Packet;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Linq;
using KachaSystem = Stargazer.Gacha.KachaSystem;

public class KachaObjectShopCoinType : KachaObjectBase {
	/// <summary>
	/// Seconds the panel stays on one entry before Update calls OnNextButtonClick; every manual or
	/// automatic page change resets the timer.
	/// </summary>
	private const float CHANGE_PAGE_PER_SEC = 6f;

	/// <summary>
	/// Partners come first, then equipment items, in the order of the base class lists. ShowModel
	/// and NextShowIndex tell entries apart by type check, so an entry that is neither PartnerData
	/// nor ItemData is never shown.
	/// </summary>
	private List<System.Object> showModels;															// 顯示的物件

	// UIp
	[SerializeField] private UISprite						typeBannerImg;
	[SerializeField] private GameObject						activityingImg;	
	[SerializeField] private UISprite						detailBg;
	[SerializeField] private UISprite						jobIcon;
	[SerializeField] private UILabel						nameText;

	[SerializeField] private UIGrid							starsParent;
	[SerializeField] private GameObject[]					stars;

	[SerializeField] private UIButton						prevButton;
    /// <summary>
    /// Taken from prevButton in InitUI and resized in SetPageButton after the arrow sprite names
    /// change.
    /// </summary>
    private UISprite										prevButtonSprite;
	[SerializeField] private UIButton						nextButton;
	private UISprite										nextButtonSprite;

	[Tooltip("必中文字圖示")]
	public UISprite mustHaveMsgSprite;

	// Partner Detail UI
	[SerializeField] private GameObject						partnerUI;
	[SerializeField] private UILabel						partnerPhysicalAtkValue;
	[SerializeField] private UILabel						partnerMagicAtkValue;
	[SerializeField] private UILabel						partnerPhysicalDefValue;
	[SerializeField] private UILabel						partnerMagicDefValue;
	
	// equipment 1029新改法
	[SerializeField] private GameObject						equipmentUI;
	[SerializeField] private GameObject						equipmentSuitButton;
	[SerializeField] private UISprite						equipmenJobTitle;
	[SerializeField] private UILabel[]						equipAbilityName;
	[SerializeField] private UILabel[]						equipAbilityValue;
	[SerializeField] private Transform 						partnerRef;
	[SerializeField] private Transform 						paracleteRef;

	[SerializeField] private Transform						partnerCgParent;
	/// <summary>
	/// CG taken from KachaSystem.Inst.GetCG for currentPartner; ShowModel returns it with RecycleCG
	/// under that partner's id before showing another entry.
	/// </summary>
	private GameObject										partnerCg;
	[SerializeField] private KachaEquipmentPartnerCgAnim	equipmentPartnerCgParent;
	/// <summary>
	/// CGs borrowed for currentEquipJob. Null means none are held; RecycleEquipmentPartnerCG
	/// returns them and sets the job to -1.
	/// </summary>
	private List<Transform>									equipmentPartnerCgs;
	
	/// <summary>
	/// Index into showModels of the entry on screen; only the prev and next handlers move it.
	/// </summary>
	private int												showIndex;
	private float											changePageTimer;

	//partner
	private PartnerData										currentPartner;
	private ItemData 										currentEquipment;
	/// <summary>
	/// Job of the loaded equipment CGs. ShowModel reloads them only when an item's lockType
	/// differs, so items of the same job in a row reuse one set.
	/// </summary>
	private int 											currentEquipJob;

	//holyTreasure
	private HallowsData currentHolyTreasure;
	public GameObject HolyTreasureUI;
	public UILabel HolyTreasureName;
	public Transform HolyTreasurePartnerRef;
	public Transform HolyTreasureparacleteRef;

	public KachaEquipmentPartnerCgAnim holyPartnerCgAnim;

	[Tooltip("活動用物件，顯示開關用")]
	public GameObject rankTop;
	
	[Tooltip("活動排名")]
	public UILabel rankLabel;
	
	[Tooltip("活動積分")]
	public UILabel rankPointLabel;

	[Tooltip("活動榜單轉跳按鈕")]
	public UIButton GotoChartsbtn;
	
	
	// ----------------------------
	// 函數
	// ----------------------------
	public override void SetKachaObject(KachaDetail newKachaDetail, KachaObject _kachaObject) {
		base.SetKachaObject(newKachaDetail, _kachaObject);
		
		if (kachaDetail != null && kachaDetail != newKachaDetail) {
			RecycleEquipmentPartnerCG();
		}
		
		// Same refresh order as UpdateActivity, plus the rank panel. SetDetailBg and SetPageButton
		// throw NotSupportedException for a kacha type that is not activity, shop coin or friend,
		// which stops the remaining steps.
		ShowTitle();
		SetActivityStatus();
		SetDetailBg();
		SetPageButton();
		ShowModel();
		UpdateRankData();
	}

	protected override void Init() {
		base.Init();
		
		// 有角色或道具的才顯示
		InitShowModels();

		// UI初始化
		InitUI();

		// 轉場初始化
		showIndex									= 0;
		// With the timer at zero, a full CHANGE_PAGE_PER_SEC passes before the first automatic
		// page turn.
		changePageTimer								= 0f;
		isShowDetailWindow							= false;
		
		// Paired with the removal in OnDestroy; the two must use the same UpdateActivity delegate.
		TeldatiaModuleManager.dataModule.kachaService.RegisterUpdateActivityEvent( UpdateActivity );

		if(GotoChartsbtn != null)
		{
			// Clearing first keeps a repeated Init from adding OnGotoChartsSystemClick a second
			// time.
			GotoChartsbtn.onClick.Clear();
			EventDelegate.Add(GotoChartsbtn.onClick,new EventDelegate.Callback(OnGotoChartsSystemClick));
		}

	}

	private void InitShowModels() {
		// 初始化顯示角色、道具
		showModels									= new List<System.Object>();
		showModels.AddRange(showPartnerDatas.Select(x => x).ToList());
		showModels.AddRange(showEquipmentDatas.Select(x => x).ToList());
	}
	
	private void InitUI() {
		typeBannerImg.enabled					= false;
		activityingImg.SetActive( false );
		detailBg.enabled						= false;
		jobIcon.enabled							= false;
		nameText.text							= string.Empty;
		
		starsParent.gameObject.SetActive(false);
		// Arrows show only when there are at least two entries to page between; with one entry or
		// none they stay hidden.
		prevButton.gameObject.SetActive( showModels != null && showModels.Count > 1 );
		nextButton.gameObject.SetActive( showModels != null && showModels.Count > 1 );
        // Looked up only once, so later InitUI calls keep the cached sprites.
        if (prevButtonSprite == null)
            prevButtonSprite = prevButton.GetComponent<UISprite>();
        if (nextButtonSprite == null)
            nextButtonSprite = nextButton.GetComponent<UISprite>();

		partnerUI.SetActive(false);
		equipmentUI.SetActive(false);
		equipmentSuitButton.SetActive(false);
		HolyTreasureUI.SetActive(false);
	}
	

	public void OnDestroy() {
		TeldatiaModuleManager.dataModule.kachaService.RemoveUpdateActivityEvent( UpdateActivity );
	}


	private void ShowTitle() {
		typeBannerImg.spriteName				= kachaObject.GetKachaTitleImage();
		typeBannerImg.enabled					= true;
	}
	
	private void SetActivityStatus() {
		IKachaService	service					= TeldatiaModuleManager.dataModule.kachaService;
		bool			isDoubleKacha			= service.IsDoubleActiveTime(kachaDetail.kachaType);
		bool			isSaleKacha				= service.IsSaleActiveTime(kachaDetail.kachaType);

		// 這裡是要顯示閃爍的字
		UpdateActivityImg();
		if (isDoubleKacha == true) {
			mustHaveMsgSprite.gameObject.SetActive( true );
			KachaDoubleActivity doubleActive = service.GetDoubleActivityNow(kachaDetail.kachaType);
			// trulyType 1, 2 and 3 map to sprites 002, 003 and 001 respectively. Any other value
			// hides the sprite again, though MakePixelPerfect still runs on it.
			switch (doubleActive.trulyType) {
				case 1:
					GUIModule.SetSprite( mustHaveMsgSprite, "ImgWillBeIn002" );
					break;
				case 2:
					GUIModule.SetSprite( mustHaveMsgSprite, "ImgWillBeIn003" );
					break;
				case 3:
					GUIModule.SetSprite( mustHaveMsgSprite, "ImgWillBeIn001" );
					break;
				default:
					mustHaveMsgSprite.gameObject.SetActive( false );
					break;
			}

			mustHaveMsgSprite.MakePixelPerfect();
		}
		else if ( KachaSystem.Inst.IsDefaultTenPartner && Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType) ) {
			// Without a double activity, shop coin kachas still show the 002 sprite while the
			// system's IsDefaultTenPartner flag is set.
			mustHaveMsgSprite.gameObject.SetActive( true );
			GUIModule.SetSprite( mustHaveMsgSprite, "ImgWillBeIn002" );
			mustHaveMsgSprite.MakePixelPerfect();
		}
		else {
			mustHaveMsgSprite.gameObject.SetActive( false );
		}
	}

	public void UpdateActivityImg() {
		activityingImg.SetActive(TeldatiaModuleManager.dataModule.kachaService.IsShowActivity( kachaDetail ));
	}
	
	private void SetDetailBg() {
		// Activity and shop coin kachas share background 001 and friend kachas use 002; any other
		// type throws.
		if ( Constants.KachaPlayerPrefs.IsActivityKacha( kachaDetail.kachaType ) || Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType) ) {
			detailBg.spriteName					= "ImgNewsBox_001";
			detailBg.enabled					= true;
		}
		else if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType)) {
			detailBg.spriteName					= "ImgNewsBox_002";
			detailBg.enabled					= true;
		}
		else {
			throw new NotSupportedException("未知的kachaType：" + kachaDetail.kachaType);
		}
	}

	private void SetPageButton() {
        string sprite = "";
        if (Constants.KachaPlayerPrefs.IsActivityKacha(kachaDetail.kachaType) || Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType))
        {
			// The chained assignment gives the normal, hover and disabled sprites of both arrows
			// one name; the local sprite receives it too.
			nextButton.disabledSprite = prevButton.hoverSprite = prevButton.disabledSprite = prevButton.normalSprite = nextButton.hoverSprite = nextButton.normalSprite = sprite = "BtnArrowNormal";
            prevButton.pressedSprite = nextButton.pressedSprite = "BtnArrowActive";
        }
        else if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
        {
            nextButton.disabledSprite = prevButton.hoverSprite = prevButton.disabledSprite = prevButton.normalSprite = nextButton.hoverSprite = nextButton.normalSprite = sprite = "BtnArrowGNormal";
			prevButton.pressedSprite = nextButton.pressedSprite = "BtnArrowGActive";
        }
        else
        {
            throw new NotSupportedException("未知的kachaType：" + kachaDetail.kachaType);   
        }
        // Resizes both arrows to their new sprite's native size.
        prevButtonSprite.MakePixelPerfect();
        nextButtonSprite.MakePixelPerfect();
	}

	public override void ShowModel() {
		// Both must be non-null so the CG goes back under the id it was taken for; the references
		// are cleared right after.
		if (partnerCg != null && currentPartner != null) {
			KachaSystem.Inst.RecycleCG(currentPartner.id, partnerCg);
		}

		partnerCg									= null;
		currentPartner								= null; 
		// Both detail panels are cleared first, so an entry that returns early below leaves no
		// labels from the last entry.
		ShowCharDetail(null);
		currentEquipment							= null;
		ShowEquipmentDetail(null);
		// Camera state for this kacha type is cleared each time, so the model set below replaces
		// the previous one.
		KachaSystem.KachaCameraManager.Clear(kachaDetail.kachaType);
		
		// With an empty list the panel stays blank after the clearing above.
		if (showModels.Count <= 0) {
			return;
		}

		// 更換回Layer
		if (showModels[showIndex] is PartnerData) {
			// A partner uses none of the job equipment CGs, so any held set is returned.
			RecycleEquipmentPartnerCG();
			PartnerData partnerData					= (PartnerData) showModels[showIndex];
			if (partnerData == null) {
				TeldatiaDebug.LogWarning("KachaObject.ShowModel()：顯示的角色 " + partnerData.id + " 為null！Page = " + showIndex);
				return;
			}
			
			// Show Partner
			currentPartner							= partnerData; 
			// GetCG can give null; the labels and camera model are still shown without the CG.
			partnerCg								= KachaSystem.Inst.GetCG( partnerData.id );
			
			// CG
			if (partnerCg != null) {
				CreateUtils.SetParent(partnerCg.transform, partnerCgParent, Vector3.zero);
				partnerCg.SetActive(true);
			}
			
			// UI
			ShowCharDetail(partnerData);
			
			// Camera
			KachaSystem.KachaCameraManager.ShowPartnerModel(kachaDetail.kachaType, partnerData, partnerRef, paracleteRef);
		}
		else if (showModels[showIndex] is ItemData) {
			ItemData itemData						= (ItemData) showModels[showIndex];
			if (itemData == null) {
				TeldatiaDebug.LogWarning("KachaObject.ShowModel()：顯示的道具 " + itemData.id + " 為null！Page = " + showIndex);
				return;
			}

			// Show Equipment
			if (itemData.type == Constants.ItemType.HOLY_TREASURE)
			{
				RecycleEquipmentPartnerCG();
				// The holy treasure record comes from the holy treasure service, keyed by the
				// item's value, and is kept for OnClick_HolyTreasureButton.
				currentHolyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureData(itemData.value);
				// UI
				ShowHolyTreasureDetail(currentHolyTreasure);
				
				// Camera
				KachaSystem.KachaCameraManager.ShowHolyTreasureModel(kachaDetail.kachaType, itemData, partnerRef, paracleteRef);
			}
			else
			{
				currentEquipment = itemData;

				// Example: two job-1 items in a row load CGs once, and a following job-2 item
				// returns that set and loads job 2. After a partner or holy treasure returns them,
				// currentEquipJob is -1, so the next equipment item loads again.
				if ( currentEquipJob != itemData.lockType ) {
					RecycleEquipmentPartnerCG();
					
					currentEquipJob					= itemData.lockType;
					equipmentPartnerCgs				= KachaSystem.Inst.GetEquipmentCG( currentEquipJob );	
					if (equipmentPartnerCgs != null) {
						equipmentPartnerCgParent.ShowCgs(equipmentPartnerCgs);
					}
			
				}

				
				// UI
				ShowEquipmentDetail(itemData);
				
				// Camera
				KachaSystem.KachaCameraManager.ShowItemModel(kachaDetail.kachaType, itemData, partnerRef, paracleteRef);
			}
			
		}

	}

	private void ShowCharDetail(PartnerData partnerData) {
		if (partnerData == null) {
			partnerUI.SetActive(false);
			jobIcon.enabled							= false;
			nameText.text							= string.Empty;
	
			starsParent.gameObject.SetActive(false);
			HolyTreasureUI.SetActive(false);
			return;
		}

		partnerUI.SetActive(true);
		jobIcon.enabled								= true;
		TeldatiaModuleManager.guiModule.ChangeSprite(jobIcon, partnerData.jobType.iconAtlas, partnerData.jobIconSprite);
		nameText.text								= partnerData.name;
		
		starsParent.gameObject.SetActive(true);
		for (int i = 0; i < stars.Length; i++) {
			// A star is lit for each index below initialRank; with initialRank 3, stars 0 to 2
			// show.
			stars[i].SetActive(i < partnerData.initialRank );
		}
		starsParent.Reposition();

		// 算公式改成Service的呼叫 1029新
		int knightLv = Convert.ToInt32(ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL));
		int maxRank = Convert.ToInt32(ParameterData.Find(ParameterEnum.MAX_STAR_RANK));
		PartnerNakedAbility ability = TeldatiaModuleManager.dataModule.partnerService.GetPartnerNakedAbility(partnerData.id, knightLv, maxRank);
		if (ability == null) {
			partnerMagicDefValue.text = partnerPhysicalDefValue.text = partnerMagicAtkValue.text= partnerPhysicalAtkValue.text = "0";
			TeldatiaDebug.LogWarning("KachaObject.ShowCharDetail()：找不到對應的 PartnerBaseData，PartnerID = " + partnerData.id);
		}
		else {
			partnerPhysicalAtkValue.text = ability.physicalAtk.ToString();
			partnerMagicAtkValue.text = ability.magicAtk.ToString();
			partnerPhysicalDefValue.text = ability.physicalDef.ToString();
			partnerMagicDefValue.text = ability.magicDef.ToString();

			// 需求：數值最大值處理，由大到小排序
			List<int> nums=new List<int>{ability.physicalAtk, ability.magicAtk, ability.physicalDef, ability.magicDef };
			List<int> numsort = new List<int>(nums);
			// Descending sort, so numsort[0] holds the largest of the four stats.
			numsort.Sort((o1, o2) => o2.CompareTo(o1));

			List<int> maxint = new List<int>();
			// Every stat equal to the maximum is marked, so ties all turn yellow; for 120, 80,
			// 120, 50 both physical attack and physical defense are highlighted.
			for (int i = 0; i < nums.Count; i++)
			{
				if (nums[i].Equals(numsort[0]))
				{ 
					maxint.Add(i);
				}
			}

			partnerPhysicalAtkValue.color = maxint.Contains(0)? Color.yellow:Color.white;
			partnerMagicAtkValue.color = maxint.Contains(1) ? Color.yellow : Color.white;
			partnerPhysicalDefValue.color = maxint.Contains(2) ? Color.yellow : Color.white;
			partnerMagicDefValue.color = maxint.Contains(3) ? Color.yellow : Color.white;
		}
	}

	private void ShowEquipmentDetail(ItemData itemData) {
		// 隱藏星等 
		starsParent.gameObject.SetActive(false);
		
		if (itemData == null) {
			equipmentUI.SetActive(false);
			jobIcon.enabled							= false;
			nameText.text							= string.Empty;
			HolyTreasureUI.SetActive(false);
			return;
		}
			
		equipmentUI.SetActive(true);
		// The suit button shows only for equipment-type items with at least one suit entry.
		equipmentSuitButton.SetActive( itemData.type == Constants.ItemType.EQUIPMENT && itemData.suit != null && itemData.suit.Length > 0);

		// 如果有職業裝
		bool hasJob									= itemData.lockType != 0;
		// lockType 0 means no job, so the job icon stays hidden as ShowModel left it.
		if (hasJob) {
			JobData jobData							= TeldatiaModuleManager.dataModule.equipService.GetJobDataByID(itemData.lockType);
			if (jobData == null) {
				TeldatiaDebug.LogWarning("KachaObject.ShowEquipmentDetail()：裝備道具「" + itemData.id + "」找不到對應的JobData！");
				// Returning here leaves the name and ability labels as they were before this item.
				return;
			}
			
			jobIcon.spriteName						= jobData.icon;
			jobIcon.enabled							= true;

			// Throws for any job other than 1, 2 or 3.
			equipmenJobTitle.spriteName				= GetEquipmenJobTitleSprite( itemData.lockType );
		}

		nameText.text								= itemData.name;

		// Labels fill in dictionary order. Entries beyond the label arrays are logged and skipped,
		// and slots past the dictionary's count keep their earlier text.
		Dictionary<string,int> dic = TeldatiaModuleManager.dataModule.equipService.GetEquipAbilityNameAndValueDic(itemData, 1);
		int i = 0;
		foreach( KeyValuePair<string,int> pair in dic )
		{
			if( i >= equipAbilityName.Length )
			{
				TeldatiaDebug.LogWarning("KachaObject.ShowEquipmentDetail()：裝備能力超出容許顯示數量！能力type = " + pair.Key + " ,能力值 = " + pair.Value + "！");
				continue;
			}
				
			equipAbilityName[i].text	= pair.Key;
			equipAbilityValue[i].text	= pair.Value.ToString();
			i++;
		}
	}
	// 神器
	private void ShowHolyTreasureDetail(HallowsData holyTreasureData)
	{
		if (holyTreasureData == null) 
		{
			HolyTreasureUI.SetActive(false);
			nameText.text = string.Empty;
			return;
		}
			
		HolyTreasureUI.SetActive(true);
		nameText.text = holyTreasureData.name;
	}

	/// <summary>
	/// Does nothing when no CGs are held, so callers can call it without checking first.
	/// </summary>
	private void RecycleEquipmentPartnerCG() {
		if (equipmentPartnerCgs != null) {
			KachaSystem.Inst.RecycleEquipmentCG(currentEquipJob, equipmentPartnerCgs);
			equipmentPartnerCgParent.StopRotate();
            currentEquipJob = -1;
			equipmentPartnerCgs = null;
		}
	}


	void Update() {
		if (kachaDetail == null) {
			return;
		}

		// 展開詳細說明視窗時，不換角色
		if (isShowDetailWindow == false) {
			// Time counts only while no detail window is open. OnNextButtonClick resets the timer
			// even when no other entry qualifies, so the check repeats every interval.
			changePageTimer							+= Time.deltaTime;
			if (changePageTimer >= CHANGE_PAGE_PER_SEC) {
				OnNextButtonClick();
			}
		}

		// Countdown to nextFree time as total hours, minutes and seconds with no zero padding; 1
		// day 2 h 5 min 9 s shows 26:5:9. At zero or below, ShowKachaButton runs instead.
		if (nextFreeTime.gameObject.activeInHierarchy) {
			TimeSpan nextFreeSpan = kachaDetail.NextFreeTime - TeldatiaModuleManager.timeModule.Now;

			if (nextFreeSpan.TotalMilliseconds <= 0) {
				ShowKachaButton();
			} else {
				int shownInHours = nextFreeSpan.Days * 24 + nextFreeSpan.Hours;
				GUIModule.SetupText(nextFreeTime, string.Format("{0}:{1}:{2}", shownInHours, nextFreeSpan.Minutes, nextFreeSpan.Seconds));
			}
		}
	}

	public void UpdateActivity() {
		// Unlike SetKachaObject, this does not refresh the rank panel.
		ShowTitle();			// 標題
		SetActivityStatus();	// 活動標籤
		SetDetailBg();			// 背景
		SetPageButton();		// 切換按鈕
		ShowModel();			// 主角、道具角色本體
		TeldatiaDebug.LogWarning("UpdateActivityEvnet Here...");
	}
	
	protected override void SetupCostCount() {
		IKachaService	service							= TeldatiaModuleManager.dataModule.kachaService;
		// Discount types 1 and 2 apply to single draws. SaleCount indexes the sale cost list, so
		// once it reaches the list's length the base class's regular cost is shown.
		if (service.IsSaleActiveTime(kachaDetail.kachaType)) {
			KachaSaleActivity	saleActive				= service.GetSaleActive(kachaDetail.kachaType);
			if (saleActive.discount_type == 1 || saleActive.discount_type == 2) {
				if (service.SaleCount < saleActive.cost.Count) {
					if( singleKachaNoSaleActivity != null )
						singleKachaNoSaleActivity.SetActive(false);
					if( singleKachaWithSaleActivity != null )
						singleKachaWithSaleActivity.SetActive(true);
					if ( singleKachaWithSaleActivitySaleRequireAmount != null ) {
						// Sale price in red beside the regular single cost in black; the cost
						// item's sprite comes from the bag service.
						singleKachaWithSaleActivitySaleRequireAmount.text = string.Format( "[ff0000]{0}[-]", saleActive.cost[service.SaleCount].ToString() );
					}
					if ( singleKachaWithSaleActivityRequireAmount != null ) {
						singleKachaWithSaleActivityRequireAmount.text = string.Format( "[000000]{0}[-]", kachaDetail.singleCost.ToString() );
					}
					ItemData	spriteItem			= TeldatiaModuleManager.dataModule.bagService.GetItemDataById(kachaObject.GetCostTypeItemID());
					GUIModule.SetSprite(singleKachaWithSaleRequireImg, spriteItem.spriteName);
					return;
				}
			}
			
			// 沒有折扣
			base.SetupCostCount();
		}
		else {
			base.SetupCostCount();
		}
	}
	
	protected override void SetupTenCostCount() {
		IKachaService	service							= TeldatiaModuleManager.dataModule.kachaService;
		if (service.IsSaleActiveTime(kachaDetail.kachaType)) {
			KachaSaleActivity	saleActive				= service.GetSaleActive(kachaDetail.kachaType);
			// Types 1 and 3 apply to ten draws. The sale price is the cost at SaleTenCount times
			// 10, so a cost of 30 shows 300.
			if (saleActive.discount_type == 1 || saleActive.discount_type == 3) {
				if (service.SaleTenCount < saleActive.cost.Count) {
					if( tenKachaNoSaleActivity != null )
						tenKachaNoSaleActivity.SetActive(false);
					if( tenKachaWithSaleActivity != null )
						tenKachaWithSaleActivity.SetActive(true);
					GUIModule.SetupText(tenKachaWithSaleActivityRequireAmount, string.Format( "[000000]{0}[-]", kachaDetail.tenCost.ToString() ));
					GUIModule.SetupText(tenKachaWithSaleActivitySaleRequireAmount,
						string.Format("[ff0000]{0}[-]", (saleActive.cost[service.SaleTenCount] * 10).ToString()));
					return;
				}
			}
			
			// 沒有折扣
			base.SetupTenCostCount();
		}
		else {
			base.SetupTenCostCount();
		}
	}
	

	public void OnPrevButtonClick() {
		int newIndex							 	= NextShowIndex(false);
		// The entry is redrawn only if the index actually moved.
		if (newIndex != showIndex) {
			showIndex								= newIndex;
			ShowModel();
		}
		changePageTimer								= 0f;
	}

	public void OnNextButtonClick() {
		int newIndex							 	= NextShowIndex(true);
		if (newIndex != showIndex) {
			showIndex								= newIndex;
			ShowModel();			
		}
		changePageTimer								= 0f;
	}
	
	private int NextShowIndex(bool isPositive) {
		// Tries each offset from 1 to Count once, wrapping around; adding Count before the modulo
		// keeps backward steps non-negative, so index 0 of 4 going back gives 3. Partners qualify
		// only when both CG and model can be peeked, and items always qualify. Offset Count is the
		// current entry itself. If nothing qualifies, or the list is empty, showIndex comes back
		// unchanged.
		for (int i = 1; i <= showModels.Count; i++) {
			int range;
			if (isPositive) {
				range								= (showIndex + i) % showModels.Count;
			}
			else {
				range 								= (showIndex - i + showModels.Count) % showModels.Count;
			}
			
			if (showModels[range] is PartnerData) {
				PartnerData partner					= (PartnerData) showModels[range];
				if (KachaSystem.Inst.PeekCG(partner.id) && KachaSystem.Inst.PeekModel(partner.id)) {
					return range;
				}
			}
			else if (showModels[range] is ItemData) {
				return range;
			}
		}
		
		return showIndex;
	}

	public void OnClick_PartnerDetailButton() {
		// Stops automatic paging until the window calls OnDetailClose.
		isShowDetailWindow							= true;
		KachaPartnerDetailWindow.OpenByResources( currentPartner, OnDetailClose );
	}

	public void OnClick_EquipmentDetailButton() {
		isShowDetailWindow							= true;
		KachaEquipmentSuitWindow.OpenByResources( currentEquipment, OnDetailClose );
	}

	public void OnClick_HolyTreasureButton() {
		isShowDetailWindow							= true;
		KachaHolyWindow.OpenByResources( currentHolyTreasure, OnDetailClose );
	}

	public void OnDetailClose() {
		isShowDetailWindow							= false;
	}

	/// <summary>
	/// Maps lockType 1, 2 and 3 to the soldier, archer and mage title sprites.
	/// </summary>
	private string GetEquipmenJobTitleSprite(int jobType) {
		switch(jobType)
		{
			case 1: return "ImgTitleSoldier";	// 1戰士
			case 2: return "ImgTitleShooting";  // 2弓箭手
			case 3: return "ImgTitleMagic";     // 3法師
		}

		throw new NotSupportedException("未知的jobType：" + jobType);
	}

	//更新排名資料
	public void UpdateRankData(){
		if (TeldatiaModuleManager.dataModule.kachaService.HasCharts ())
		{
			rankTop.SetActive (true);
			int lrank = TeldatiaModuleManager.dataModule.kachaService.ChartRank;
			// A rank or point of 0 shows a dash instead of the number.
			GUIModule.SetupText(rankLabel, lrank == 0 ? "-" : lrank.ToString());
			long lrankpoint = TeldatiaModuleManager.dataModule.kachaService.ChartsRankPoint;
			GUIModule.SetupText(rankPointLabel, lrankpoint == 0 ? "-" : lrankpoint.ToString());
		}
		else
		{
			rankTop.SetActive (false);
		}
	}

	public void OnGotoChartsSystemClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToChartsSystem ();
	}
}
