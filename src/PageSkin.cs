/*
 * Runs the skin selection screen, where the player pages through cars or road-and-tail pairs,
 * equips unlocked ones and buys gold-priced ones. Two nested managers load and sort the car and
 * road-tail config lists. The page keeps one shared cursor, curIndex, bounded by maxIndex, and
 * ResetCar or ResetRoadTail point it at whichever list is showing. SetSkin, RefreshProgress,
 * UseSkin and UnlockSkin tell which list is current by checking whether containerCar or
 * containerRoad is active. SkinPossessInfo switches the bottom panel between used, use, buy and
 * condition states, and RefreshProgress has to run after each cursor or ownership change to keep
 * that panel in step.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using jalriNor;
using jalriNor.Cs;
using jalriNor.Excel;
using UnityEngine;
using Control;
using Song.Unity.UI;
using Song.Unity;
using CarAward;
using Game;
using Car;
using Song.Doodle;

public class PageSkin:FullScreenUIForm
{	
	/// <summary>
	/// Horizontal drag distance, in units scaled to an 800 wide screen, that OnDrag must build up
	/// before it switches skins.
	/// </summary>
	public float dragWidth = 80;
	private Transform containerCar;
	private UIAnchor carsAnchor;
	private Transform containerRoad;
	private DisplayRoad displayRoad;
	private DisplayCar displayCar;

	private Transform containerTail;
	private UIAnchor tailsAnchor;

	private GameObject btnRewardAd;

	/// <summary>
	/// Holds the car configs in display order. NumCar and CurEquipedCarIndex read carConfigs, which
	/// stays null until InitSkinCars runs.
	/// </summary>
	class CarManager
	{
		private Transform skinCars;
		public List<CarConfig> carConfigs;

		public CarManager(Transform skinCars)
		{
			this.skinCars = skinCars;
		}

		public int NumCar
		{
			get {return carConfigs.Count;}
		}

		/// <summary>
		/// Searches for the car whose id equals GameContext car_config. When no id matches it
		/// returns 0, so the first car in sorted order is shown instead.
		/// </summary>
		public int CurEquipedCarIndex 
		{
			get
			{
				for(int i=0;i<carConfigs.Count;i++)
				{
					var car = carConfigs[i];
					if(car.id == GameContext.Instance.car_config)
					{
						return i;
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// Reloads every car row from the model and sorts unlocked cars first, then by ascending
		/// sort. For example, unlocked sort 5, locked sort 1 and unlocked sort 2 end up ordered as
		/// unlocked 2, unlocked 5, locked 1.
		/// </summary>
		public void InitSkinCars()
		{
			carConfigs = SingletonScript<GameModel>.Instance.model.SelectAll<CarConfig> ();
			carConfigs.Sort(
				(car1,car2)=>
				{
					if(car1.unlock && !car2.unlock)
						return -1;
					if(!car1.unlock && car2.unlock)
					{
						return 1;
					}
					return car1.sort - car2.sort;
				});

			
		}
	}

	/// <summary>
	/// Each entry pairs a roadID with a tailID, so one cursor position selects both the road and
	/// the tail.
	/// </summary>
	class RoadTailManager
	{
		public List<RoadTailConfig> roadTailConfigs = new List<RoadTailConfig>();
		/// <summary>
		/// An entry counts as equipped only when both its road and its tail match GameContext.
		/// Otherwise this falls back to 0.
		/// </summary>
		public int CurRoadTailEquipIndex 
		{
			get
			{
				for(int i=0;i<roadTailConfigs.Count;i++)
				{
					var rc = roadTailConfigs[i];
					if(rc.roadID == GameContext.Instance.road_config
						&& rc.tailID == GameContext.Instance.tail_config)
					{
						return i;
					}
				}
				return 0;
			}
		}

		public void InitRoadTail()
		{
			roadTailConfigs = SingletonScript<GameModel>.Instance.model.SelectAll<RoadTailConfig>();
			roadTailConfigs.Sort(
				(a,b)=>
				{
					if(a.unlock && !b.unlock)
						return -1;
					if(!a.unlock && b.unlock)
					{
						return 1;
					}
					return a.sort - b.sort;
				});
		}

		/// <summary>
		/// Sets unlock and isCheck on the in-memory entry and writes it back through model.Update.
		/// The list is not re-sorted here, so curIndex still points at the same entry afterwards.
		/// </summary>
		public void Unlock(int idx)
		{
			roadTailConfigs[idx].unlock = true;
			roadTailConfigs[idx].isCheck = true;
			SingletonScript<GameModel>.Instance.model.Update(roadTailConfigs[idx]);
		}
	}
	private CarManager carManager;
	private RoadTailManager roadTailManager;

	/// <summary>
	/// curIndex is the cursor for whichever tab is visible. curCarIndex and curRoadTailIndex
	/// remember each tab's own position, so switching tabs with resetIndex false returns to it.
	/// maxIndex is the last valid index (count - 1), and ResetCar overwrites the starting 8 during
	/// Awake.
	/// </summary>
	public int curIndex = 0;
	public int maxIndex = 8;
	public int curCarIndex = 0;
	public int curRoadTailIndex = 0;

	/// <summary>
	/// Used by SetSkin only to turn a roadID into its RoadConfig, so the order of this list does
	/// not matter.
	/// </summary>
	private List<RoadConfig> roadConfigs = new List<RoadConfig> ();
	private List<TailConfig> tailConfigs = new List<TailConfig>();

	private Camera skinCamera;

	/// <summary>
	/// Gold price of the skin the panel last showed as for sale. The skin_02_jinbi click charges
	/// this amount, so it depends on RefreshProgress having run for the current cursor.
	/// </summary>
	private int price = 0;

	/// <summary>
	/// Looks up its child widgets once, at construction. Each Set method turns on one state's
	/// widgets and hides the others.
	/// </summary>
	class SkinPossessInfo
	{
		private GameObject btnGold;
		private UILabel lbPrice;
		private UILabel lbUnlockInfo;
		private GameObject unlockProgress;
		private UILabel lbCount;
		private UIStretch progressStretch;
		private GameObject btnUse;
		private GameObject used;

		public SkinPossessInfo(Transform transform)
		{
			var go = transform.gameObject;
			btnUse = UnityHelper.FindTheChildNode(go,"skin_02_shiyong").gameObject;
			used = UnityHelper.FindTheChildNode(go,"label_skin_02_used").gameObject;
			btnGold = UnityHelper.FindTheChildNode(go,"skin_02_jinbi").gameObject;
			lbPrice = UnityHelper.FindTheChildNode(btnGold,"label_skin_02_shiyong").GetComponent<UILabel>();
			lbUnlockInfo = UnityHelper.FindTheChildNode(go,"label_skin_02_xuetiao").GetComponent<UILabel>();
			unlockProgress = UnityHelper.FindTheChildNode(go,"skin_02_xuetiao_01").gameObject;
			lbCount = UnityHelper.FindTheChildNode(unlockProgress,"label_skin_02_xuetiao_count").GetComponent<UILabel>();
			progressStretch = UnityHelper.FindTheChildNode(unlockProgress,"skin_02_xuetiao_02").GetComponent<UIStretch>();
		}

		public void SetUsed()
		{
			used.SetActive(true);
			btnUse.SetActive(false);
			btnGold.SetActive(false);
			lbUnlockInfo.gameObject.SetActive(false);
			unlockProgress.SetActive(false);
		}

		public void SetUnUse()
		{
			used.SetActive(false);
			btnUse.SetActive(true);
			btnGold.SetActive(false);
			lbUnlockInfo.gameObject.SetActive(false);
			unlockProgress.SetActive(false);
		}

		public void SetGold(int goldNum)
		{
			used.SetActive(false);
			btnUse.SetActive(false);
			btnGold.SetActive(true);
			lbPrice.text = goldNum.ToString();
			lbUnlockInfo.gameObject.SetActive(false);
			unlockProgress.SetActive(false);
		}

		/// <summary>
		/// The counter and bar are updated only when a value is stored under the key type; without
		/// one, the labels keep their earlier text. For example, current 3 and unlockCount 10 show
		/// "3/10" and a bar of 0.95 * 3 / 10 = 0.285. The bar is hidden while current is 0.
		/// </summary>
		public void SetConditionUnlock(string type,int unlockCount,string unlockContext)
		{
			used.SetActive(false);
			btnUse.SetActive(false);
			btnGold.SetActive(false);
			lbUnlockInfo.gameObject.SetActive(true);
			unlockProgress.SetActive(true);
			if(GameContext.Instance.ContainsKvPref(type))
			{	
				var current = GameContext.Instance.GetKvPref<int>(type);
				lbCount.text = current + "/" + unlockCount;
				lbUnlockInfo.text = unlockContext;
				progressStretch.relativeSize.x = 0.95f * current / unlockCount;
				progressStretch.gameObject.SetActive(current > 0);
			}
		}
	}

	private SkinPossessInfo skinPossessInfo;
	private UILabel lbType;
	private UILabel lbPage;
	private GameObject btnBgCar;
	private GameObject btnBgRoad;

	private GameObject carNew;
	private GameObject roadTailNew;
	public override BaseUIForm LastPage {
		get {
			return SingletonScript<UIManager>.Instance.GetPage<PageMain>();
		}
	}

	/// <summary>
	/// The managers and road list must be loaded before ResetCar, because ResetCar reads NumCar and
	/// SetSkin indexes carConfigs. The "UseSkin" message refreshes the panel whenever that message
	/// arrives.
	/// </summary>
	public override void Awake ()
	{
		base.Awake ();
		btnRewardAd = UnityHelper.FindTheChildNode(gameObject,"btn_reward_ad").gameObject;
		carNew = transform.Find("btn_car/icon_new").gameObject;
		roadTailNew = transform.Find("btn_road_tail/icon_new").gameObject;
		Type.showType = UIFormShowType.ReverseChange;

		skinPossessInfo = new SkinPossessInfo (transform);

		roadTailManager = new RoadTailManager ();

		containerCar = UnityHelper.FindTheChildNode (gameObject, "container_car");
		carManager = new CarManager (containerCar);
		carsAnchor = containerCar.GetComponent<UIAnchor> ();
		containerRoad = UnityHelper.FindTheChildNode (gameObject, "container_road");
		displayRoad = containerRoad.GetComponent<DisplayRoad> ();
		displayCar = containerCar.GetComponent<DisplayCar> ();

		containerTail = UnityHelper.FindTheChildNode (gameObject, "container_tail");
		tailsAnchor = containerTail.GetComponent<UIAnchor> ();

		lbType = UnityHelper.FindTheChildNode (gameObject, "label_skin_02_che").GetComponent<UILabel> ();
		lbPage = UnityHelper.FindTheChildNode (lbType.gameObject, "label_skin_02_shuliang").GetComponent<UILabel>();

		btnBgCar = UnityHelper.FindTheChildNode(gameObject,"skin_02_pifu_x").gameObject;
		btnBgRoad = UnityHelper.FindTheChildNode(gameObject,"skin_02_lu_x").gameObject;

		carManager.InitSkinCars ();
		roadTailManager.InitRoadTail ();
		InitSkinRoads ();
		InitSkinTails ();
		ResetCar ();
		ReceiveMessage ("UseSkin", (kv) => {
			RefreshProgress();
		});
	}

	/// <summary>
	/// The camera is found by name and may be missing, which is why Freeze and Show null-check it.
	/// </summary>
	void Start()
	{
		skinCamera = GameObject.Find ("SkinCamera").GetComponent<Camera> ();
	}

	public override void Freeze ()
	{
		base.Freeze ();
		if (skinCamera)
			skinCamera.enabled = false;
		SingletonScript<TailSkinManager>.Instance.HideSkins ();
	}

	/// <summary>
	/// Also runs Freeze, so the skin camera and tail skins are off when leaving this page.
	/// </summary>
	public override void OnBack ()
	{
		base.OnBack ();
		Freeze ();
		SingletonScript<UIManager>.Instance.Close ("FixedSkinNavi");
	}

	Sequence seqCarAnim;
	/// <summary>
	/// While the car view is visible, the back key does not leave at once. It blocks clicks,
	/// reloads and runs the equipped car, then calls PaochuEnd after 0.5 s. Any earlier sequence is
	/// killed without completing, so repeated presses do not stack callbacks. Show clears
	/// frozeClick again.
	/// </summary>
	public override void ClickBackKey()
	{
		if(displayCar.gameObject.activeSelf)
		{
			if(seqCarAnim!=null)
			{
				seqCarAnim.Kill(false);
				seqCarAnim = null;
			}
			GlobalData.Instance.frozeClick = true;
			displayCar.LoadCar(SingletonScript<GameModel>.Instance.GetCar(GameContext.Instance.car_config), true);
			displayCar.Run();
			seqCarAnim = DOTween.Sequence();
			seqCarAnim.AppendInterval(0.5f).AppendCallback(()=>{SingletonScript<CarAnimatorFunc>.Instance.PaochuEnd();});
		}
		else
		{
			base.ClickBackKey();
		}
	}

	private void OnVideoReady()
	{
		btnRewardAd.SetActive (DoodlePlatform.IsVideoAdsReady());
	}
	/// <summary>
	/// Grants 50 gold each time the event fires.
	/// </summary>
	private void OnVideoClosed()
	{
		DataManager.Instance.AddGold (50);
	}

	public override void Show (params object[] messages)
	{
		GlobalData.Instance.frozeClick = false;
		// Read before base.Show. Only a show that follows Close reloads the configs and tail skins
		// and returns to the car tab; otherwise the current tab and cursor are kept.
		var fromClose = IsClose ();
		base.Show ();
		btnRewardAd.SetActive(DoodlePlatform.IsVideoAdsReady());

		SingletonScript<UIManager>.Instance.Show ("FixedSkinNavi");
		if (fromClose) {
			carManager.InitSkinCars ();
			roadTailManager.InitRoadTail ();
			SingletonScript<TailSkinManager>.Instance.LoadTailSkins ();
			ResetRoadTail();
			ResetCar();
			SingletonScript<GameModel>.Instance.CheckCar ();
			displayCar.Run ();
		}
		if (skinCamera)
			skinCamera.enabled = true;
		if (containerTail.gameObject.activeSelf) {
			SingletonScript<TailSkinManager>.Instance.ShowSkins ();
		}

		SingletonScript<RewardManager>.Instance.OnConditionCountChange (string.Empty, 0, 0);
		RefreshProgress();
		SingletonScript<UIManager>.Instance.Show("FixedCoin");
		SingletonScript<UIManager>.Instance.Show ("FixedBtnBack");
		SingletonScript<LightManager>.Instance.SetSkin ();

		// Unsubscribed in Close. Show runs again when the page comes back to the front, so the
		// handlers are removed first to be subscribed once and pay the video gold once.
		SingletonScript<UnityHandler>.Instance.onVideoReady-=OnVideoReady;
		SingletonScript<UnityHandler>.Instance.onVideoClosed-=OnVideoClosed;
		SingletonScript<UnityHandler>.Instance.onVideoReady+=OnVideoReady;
		SingletonScript<UnityHandler>.Instance.onVideoClosed+=OnVideoClosed;
	}
	
	/// <summary>
	/// Undoes what Show set up: hides the tail skins, closes FixedSkinNavi and removes the video
	/// handlers.
	/// </summary>
	public override void Close ()
	{
		base.Close ();
		SingletonScript<TailSkinManager>.Instance.HideSkins ();
		SingletonScript<LightManager>.Instance.SetPlay ();
		SingletonScript<UIManager>.Instance.Close ("FixedSkinNavi");
		SingletonScript<UnityHandler>.Instance.onVideoReady-=OnVideoReady;
		SingletonScript<UnityHandler>.Instance.onVideoClosed-=OnVideoClosed;
	}

	public void UpdateIconNew(){
		carNew.SetActive (SingletonScript<GameModel>.Instance.HasCarUncheck ());
		roadTailNew.SetActive (SingletonScript<GameModel>.Instance.HasRoadTailUncheck ());
	}

	/// <summary>
	/// The containers are switched first, because RefreshProgress and SetSkin branch on
	/// containerCar being active. resetIndex true jumps the cursor to the equipped car; false
	/// restores curCarIndex. With 6 cars, maxIndex is 5 and the page label starts at, for example,
	/// "1/6".
	/// </summary>
	public void ResetCar(bool resetIndex = true)
	{
		containerCar.gameObject.SetActive (true);
		containerRoad.gameObject.SetActive (false);
		containerTail.gameObject.SetActive (false);
		SingletonScript<TailSkinManager>.Instance.HideSkins ();
		if (resetIndex) {
			curCarIndex = curIndex = carManager.CurEquipedCarIndex;
		} else {
			curIndex = curCarIndex;
		}
		carsAnchor.relativeOffset.x = 0.5f;
		maxIndex = carManager.NumCar - 1;
		lbType.text = "CAR";
		btnBgCar.SetActive (true);
		btnBgRoad.SetActive (false);
		RefreshProgress ();
		SetSkin (curIndex);
	}

	/// <summary>
	/// Mirrors ResetCar for the road-tail list. The road and tail containers are activated before
	/// SetSkin, so SetSkin takes its road-tail branch.
	/// </summary>
	public void ResetRoadTail(bool resetIndex = true)
	{
		containerCar.gameObject.SetActive (false);
		containerRoad.gameObject.SetActive (true);
		containerTail.gameObject.SetActive (true);

		SingletonScript<TailSkinManager>.Instance.ShowSkins ();
		SingletonScript<TailSkinManager>.Instance.Reset ();

		if (resetIndex) {
			curRoadTailIndex = curIndex = roadTailManager.CurRoadTailEquipIndex;
		} else {
			curIndex = curRoadTailIndex;
		}

		tailsAnchor.relativeOffset.x = 0.5f;
		maxIndex = roadTailManager.roadTailConfigs.Count - 1;
		lbType.text = "ROAD";
		btnBgCar.SetActive (false);
		btnBgRoad.SetActive (true);
		RefreshProgress ();
		SetSkin (curIndex);
	}

	/// <summary>
	/// Same ordering as the managers: unlocked first, then ascending sort.
	/// </summary>
	private void InitSkinTails()
	{
		tailConfigs = SingletonScript<GameModel>.Instance.model.SelectAll<TailConfig>();
		tailConfigs.Sort(
			(tail1,tail2)=>
			{
				if(tail1.unlock && !tail2.unlock)
					return -1;
				if(!tail1. unlock && tail2.unlock)
				{
					return 1;
				}
				else
					return tail1.sort-tail2.sort;
			});
	}

	private void InitSkinRoads()
	{
		roadConfigs = SingletonScript<GameModel>.Instance.model.SelectAll<RoadConfig>();
		roadConfigs.Sort(
			(road1,road2)=>
			{
				if(road1.unlock && !road2.unlock)
					return -1;
				if(!road1. unlock && road2.unlock)
				{
					return 1;
				}
				else
					return road1.sort-road2.sort;
			});
	}

	/// <summary>
	/// Wraps past the end. With maxIndex 5, curIndex 5 becomes 6 % 6 = 0.
	/// </summary>
	public void NextSkin()
	{
		curIndex = (curIndex + 1) % (maxIndex + 1);
		SetSkin (curIndex);
		RefreshProgress ();
	}

	/// <summary>
	/// Adding maxIndex + 1 keeps the left operand non-negative, since C# % keeps the sign. With
	/// maxIndex 5, curIndex 0 becomes (0 - 1 + 6) % 6 = 5.
	/// </summary>
	public void PreSkin()
	{
		curIndex = (curIndex - 1 + (maxIndex + 1)) % (maxIndex + 1);
		SetSkin (curIndex);
		RefreshProgress ();
	}

	/// <summary>
	/// In the road-tail branch, roadIndex stays 0 if no road has a matching id, so the first road
	/// is shown. The tail's light or dark look is taken from that road's id.
	/// </summary>
	private void SetSkin(int index)
	{
		if (containerCar.gameObject.activeSelf) {
			var car = carManager.carConfigs [index];
			curCarIndex = index;
			displayCar.LoadCar (car, false);
		} else {
			var roadTail = roadTailManager.roadTailConfigs[index];
			curRoadTailIndex = index;
			var roadIndex = 0;
			for (int i=0;i<roadConfigs.Count;i++) {
				if (roadConfigs [i].id == roadTail.roadID) {
					roadIndex = i;
					break;
				}
			}
			displayRoad.LoadRoad (roadConfigs[roadIndex]);
			var isLight = SingletonScript<GameModel>.Instance.GetTailColorIsLight (roadConfigs [roadIndex].id);
			SingletonScript<TailSkinManager>.Instance.ShowTail (roadTail.tailID, isLight);
		}
	}

	private void RefreshProgress()
	{
		// One-based page label. curIndex 2 with maxIndex 5 shows "3/6".
		lbPage.text = (curIndex+1) + "/" + (maxIndex+1);
		if (containerCar.gameObject.activeSelf) {
			RefreshProgressCar ();
		} else if (containerRoad.gameObject.activeSelf) {
			RefreshProgressRoadTail ();
		} else {

		}
		UpdateIconNew ();
	}

	/// <summary>
	/// The checks run in order: equipped shows used, and an unlocked skin, or any skin when
	/// Release.unlockAllSkin is set, shows use. A locked gold skin records price; anything else
	/// shows its unlock condition. The equipped check comes first, so an equipped skin shows used
	/// even though it is also unlocked.
	/// </summary>
	private void RefreshProgressTail()
	{
		var skinCfg = tailConfigs [curIndex];
		if (skinCfg.id.Equals (GameContext.Instance.tail_config)) {
			skinPossessInfo.SetUsed ();
		} else if (skinCfg.unlock || Release.unlockAllSkin) {
			skinPossessInfo.SetUnUse ();
		} else {
			if (skinCfg.type.Equals ("gold")) {
				price = skinCfg.unlockCount;
				skinPossessInfo.SetGold (price);
			} else {
				skinPossessInfo.SetConditionUnlock (skinCfg.type,skinCfg.unlockCount,skinCfg.unlockContext);
			}
		}
	}

	/// <summary>
	/// A road-tail entry counts as equipped only when both its road and its tail are current in
	/// GameContext.
	/// </summary>
	private void RefreshProgressRoadTail()
	{
		var skinCfg = roadTailManager.roadTailConfigs [curIndex];
		if(skinCfg.roadID.Equals(GameContext.Instance.road_config) && skinCfg.tailID.Equals(GameContext.Instance.tail_config)){
			skinPossessInfo.SetUsed ();
		} else if (skinCfg.unlock || Release.unlockAllSkin) {
			skinPossessInfo.SetUnUse ();
		} else {
			if (skinCfg.type.Equals ("gold")) {
				price = skinCfg.unlockCount;
				skinPossessInfo.SetGold (price);
			} else {
				skinPossessInfo.SetConditionUnlock (skinCfg.type,skinCfg.unlockCount,skinCfg.unlockContext);
			}
		}
	}

	private void RefreshProgressCar()
	{
		var skinCfg = carManager.carConfigs [curIndex];
		if (skinCfg.id.Equals (GameContext.Instance.car_config)) {
			skinPossessInfo.SetUsed ();
		} else if (skinCfg.unlock || Release.unlockAllSkin) {
			skinPossessInfo.SetUnUse ();
		} else {
			if (skinCfg.type.Equals ("gold")) {
				price = skinCfg.unlockCount;
				skinPossessInfo.SetGold (price);
			} else {
				skinPossessInfo.SetConditionUnlock (skinCfg.type,skinCfg.unlockCount,skinCfg.unlockContext);
			}
		}
	}
	
	/// <summary>
	/// No unlock check happens here; the use button is shown only by SetUnUse, which the refresh
	/// calls for unlocked skins.
	/// </summary>
	public void UseSkin()
	{
		if (containerCar.gameObject.activeSelf) {
			GameContext.Instance.car_config = carManager.carConfigs [curIndex].id;
		} else if (containerRoad.gameObject.activeSelf) {
			var roadTail = roadTailManager.roadTailConfigs [curIndex];
			GameContext.Instance.road_config = roadTail.roadID;
			GameContext.Instance.tail_config = roadTail.tailID;
		}
		RefreshProgress ();
	}

	/// <summary>
	/// Gold is not charged here; the skin_02_jinbi case deducts price first. The change is
	/// persisted through the model, and the list keeps its order, so curIndex stays on this skin.
	/// </summary>
	public void UnlockSkin()
	{
		if (containerCar.gameObject.activeSelf) {
			Singleton<FlurryLogger>.Instance.Gold_Spent (carManager.carConfigs [curIndex].id);
			carManager.carConfigs [curIndex].unlock = true;
			carManager.carConfigs [curIndex].isCheck = true;
			SingletonScript<GameModel>.Instance.model.Update (carManager.carConfigs [curIndex]);
		} else if (containerRoad.gameObject.activeSelf) {
			Singleton<FlurryLogger>.Instance.Gold_Spent (roadTailManager.roadTailConfigs [curIndex].id);
			roadTailManager.Unlock (curIndex);
		}
		RefreshProgress ();
	}

	public override void OnClick(GameObject go)
	{
		// Set during the ClickBackKey car animation. It blocks every button on this page until
		// Show clears it.
		if (GlobalData.Instance.frozeClick)
			return;
		switch (go.name) {
		case "btn_reward_ad":
			if(DoodlePlatform.IsVideoAdsReady())
			{
				DoodlePlatform.ShowVideoAds();
			}
			break;
		case "btn_car":
			// Returns early when the car tab is already up, so its cursor is not reset.
			if (containerCar.gameObject.activeSelf)
				return;
			ResetCar (false);
				break;
		case "btn_road_tail":
			if (containerTail.gameObject.activeSelf)
				return;
			SingletonScript<GameModel>.Instance.CheckRoadTail ();
			ResetRoadTail (false);
				break;
		case "skin_02_huan_01":
			PreSkin ();
			break;
		case "skin_02_huan_02":
			NextSkin ();
			break;
		case "skin_02_shiyong":
			UseSkin ();
			break;
		case "skin_02_jinbi":
			// The unlock happens only when AddGold reports success. It uses the price from the
			// last refresh of the current skin.
			if (DataManager.Instance.AddGold (-price)) {
				UnlockSkin ();
				if(containerCar.gameObject.activeSelf)
					SingletonScript<UIManager>.Instance.Show ("DlgNewSkinUnlock", carManager.carConfigs [curIndex]);
				else if(containerRoad.gameObject.activeSelf)
					SingletonScript<UIManager>.Instance.Show ("DlgNewSkinUnlock", roadTailManager.roadTailConfigs [curIndex]);
			} else {
				DoodlePlatform.Toast ("NOT ENOUGH GOLD");
				SingletonScript<UIManager>.Instance.Show("DlgNotEnoughGold");
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Drag distance accumulated in the current direction since the last switch or press.
	/// </summary>
	private float moveWidth = 0;
	public override void OnDrag(GameObject go, Vector2 delta)
	{
		switch (go.name) {
		case "skin_02_beijing":		
				// A reversal of direction restarts the count from this delta. On a 1600 wide
				// screen, dragging 170 px right gives 170 * 800 / 1600 = 85, which is over 80, so
				// PreSkin runs; dragging left moves to the next skin.
				if ((delta.x > 0 && moveWidth < 0)
						|| (delta.x < 0 && moveWidth > 0))
					moveWidth = delta.x;
				else
					moveWidth += delta.x;
			
				// Scales the drag to an 800 wide reference, so dragWidth of 80 is about a tenth of
				// the screen on any width. Only one skin is switched per threshold crossing, then the
				// count resets.
				if (moveWidth * 800 / Screen.width > dragWidth) {
					PreSkin ();
					moveWidth = 0;
				}
				if (moveWidth * 800 / Screen.width < -dragWidth) {
					NextSkin ();
					moveWidth = 0;
				}
				break;
		default:
				break;
		}
	}

	/// <summary>
	/// Resets on both press and release, so each drag starts counting from zero.
	/// </summary>
	public override void OnPress(GameObject go, bool pressed)
	{
		switch (go.name) {
		case "skin_02_beijing":
			moveWidth = 0;
				break;
		default:
				break;
		}
	}

	public override void OnHover(GameObject go, bool isOver)
	{
	}
}
