/*
 * Runs one play session of a survival game and is reached through the static Instance. Start gives
 * the starting fists and then restores level, XP, scores, day time, item counts, position and worn
 * clothes from PlayerPrefs, and SaveAllItems writes them back under the same keys. Picking up,
 * cooking, crafting, eating and wearing all pass through LootTheItem(ItemType) and ConsumeItem,
 * which update InventoryBackpack, the hot panel and the recipe windows. LootTheItem(ItemType)
 * leaves its outcome in canloot, and callers read that field straight after the call. Update runs
 * the GBNHZshow interval, the attack timer, the aggression level and a pending scene reload.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

[RequireComponent (typeof(PlayerData))]
public class GameController : MonoBehaviour {
	
	public int Day = 1;
	/// <summary>
	/// Backing field for Instance, filled lazily on the first read.
	/// </summary>
	private static GameController _instance;
	
	[Header("Звуки")]
	public AudioSource sndEat;
	
	public AudioSource sndFry;
	
	[Header("Список ботов")]
	public List<Collider> botsInRange;

	[Header("Список объектов")]
	public List<Collider> lootsInRange;

	[Header("Параметры игрока")]
	public int scores;
	public int playerXP;
	public int playerLVL;
	public int playerXPtogetLVL;
	public int playerXPtogetLVLprev;
	public int scoresToNewLife;
	/// <summary>
	/// Worn clothing, one item type per slot; Wear adds to it, and SaveAllItems stores each entry
	/// as a string keyed by the slot's name.
	/// </summary>
	public Dictionary<Slot, ItemType> Slots 	= new Dictionary<Slot, ItemType>();

	public PlayerController playerController;
	public WeaponController weaponController;
	public PlayerData playerData;
	[HideInInspector]
	public Transform pltr;

	private Dictionary<Slot,bool> _Slots;

	[Header("Параметры ботов")]
	public int botMax;
	public int botNum;
	public int botCounter;

	[Header("GUI")]
	public GameObject ScreenWin;
	public GameObject ScreenLose;
	public GameObject ScreenGameGUI;
	public GameObject tutor;
	public GameObject intro;
	public GameObject joy;
	public Image joystickImage;
	public GameObject btnCreator;
	public GameObject Slider;	
	public GameObject btnLoot;
	private bool tutorOpened;

	public GameObject CookButton;
	public bool canCook;

	public Text textToNewLife;

	public GameObject[] PMapa;
	public GameObject inventorypanel;
	public GameObject boxpanel;
	public GameObject plaingpanel;

	[Header("Объекты для крафта")]
	public GameObject fireplacePrefab;
	public GameObject bTable;
	public GameObject bTableM;
	public GameObject bTableS;
	public GameObject bFloor;
	public GameObject bWall;
	public GameObject bWallWW;
	public GameObject bWallWD;
	public GameObject bStair;
	public GameObject bSunflower;
	public GameObject bCarrot;
	public GameObject bCorn;
	public GameObject bBed;
	public GameObject bBox;
	public GameObject bRoof;
	public GameObject bTorch;
	public GameObject bTableW;
	public GameObject bTableA;
	public GameObject bTableB;
	public GameObject bMetalTrap;
	public Creator creator;
	public BuildSaver buildsaver;
	private Transform creatorTr;


	public HealthBarResources healthBarForResources;
	public bool isEnter;

	public float timerAds;
	public bool isAttack;
	public float timerAttack;
	/// <summary>
	/// fbGridSize is set here but never read in this class.
	/// </summary>
	public float fbGridSize 	= 2.72f;

	[Header("Сообщения")]
	public LootJournal lootJournal;
	/// <summary>
	/// The {0} is filled with the item's itemName from ItemsSetup.
	/// </summary>
	public string lootPhraseFormat = "You picked up a {0}";

	public StatBar savebar;
	public Text save;
	
	/// <summary>
	/// Result of the most recent LootTheItem(ItemType): false when a new item type did not fit in
	/// the inventory.
	/// </summary>
	public bool canloot;

	[Header("Сон")]
	public DayNightSurvival daynight;
	public GameObject textSleeping;
	public Image faderBlack1;
	public Image faderBlack2;
	public GameObject btnSleep;
	public Sleeping bbed;

	[Header("Полиция")]
	public int status;
	/// <summary>
	/// Seconds left before police status resets; AgreessionControl sets it back to 10 whenever
	/// status is 0, so this 15 only applies until then.
	/// </summary>
	public float time2hide 		= 15f;
	public int agression;
	public float multiple;
	/// <summary>
	/// While aggroCount is below 1 and status is above 0, the time2hide countdown runs.
	/// </summary>
	public float aggroCount;
	public bool hide;
	public GameObject explosion;

		[Header("Одежда")]
	public ArmoryItemSprite Head;
	public ArmoryItemSprite Body;
	public ArmoryItemSprite Lags;
	public ArmoryItemSprite Hands;
	public ArmoryItemSprite Steps;
	
	[Header("Звуки")]
	public AudioSource SoundChopWood;
	public AudioSource SoundChopStone;

		/// <summary>
		/// Returns the cached controller, else the first one found in the scene, else a new
		/// GameObject with this component added; RequireComponent makes Unity add a PlayerData
		/// beside it.
		/// </summary>
		public static GameController Instance 	{
		get                                  	{
			
			if (_instance == null)						{
				_instance = FindObjectOfType<GameController>();
				if (_instance == null)      			{
					
					GameObject go = new GameObject("GameController");
					_instance = go.AddComponent<GameController>();
				}
			}
			
			return _instance;
		}
	}
	
	public void AddBotCounter()
	{
	GBNHZshow.Instance.Show("missiontrigger1");
	}

	public void BtnSleep()
	{
	bbed.Sleeeep();
	}

	
//additing XP for player;  
	//play before new LVL 
	public void PlayerXPAdd (int x) {
	// XP is cumulative and never reset, so every threshold is a total. A single call raises at
	// most one level, even when x passes several thresholds.
	playerXP = playerXP + x;
	
	//Reach LVL
	if(playerXP >= playerXPtogetLVL){		
			
	playerLVL ++;
	// threshold = (int)(sqrt(L) * L) * 75; level 2 gives (int)2.83 = 2, so 150, and level 4 gives
	// 8 * 75 = 600.
	playerXPtogetLVL = (int)(Mathf.Sqrt(playerLVL) *playerLVL) *75 ;	
	// Threshold of the level just left; at level 4 that is (int)(1.73 * 3) = 5, so 375.
	playerXPtogetLVLprev = (int)(Mathf.Sqrt(playerLVL - 1) *(playerLVL - 1)) *75 ;


	LANRIDORFlurry.Instance.pSetEventKeyVal ("Reach XP ","Level" + playerLVL.ToString());
		
	}
	}


 
 public void AddMoneyReward(int i){
 // The amount added is GBNHZinit.GetDelayBetweenLastAd("reward1") truncated to int; i only picks
 // which event name is logged below.
 scores = scores + (int)GBNHZinit.GetDelayBetweenLastAd("reward1");
 PlayerPrefs.SetInt("scores", scores);
 
 if (i == 0)
 {
 LANRIDORFlurry.Instance.pSetEventStr ("Gold Earned Shop");
 }
 if (i == 1)
 {
 LANRIDORFlurry.Instance.pSetEventStr ("Gold Eardned Ressurection");
 }
 if (i == 2)
 {
 LANRIDORFlurry.Instance.pSetEventStr ("Reward No Money Earned");
 }
 }

public void EnterCloseCraft(bool isEnterCraft){
// The isEnterCraft argument is not read. isEnter makes CloseCraft log its event once per
// EnterCloseCraft.
isEnter = true;
LANRIDORFlurry.Instance.pSetEventStr ("Enter Craft");
}

public void CloseCraft(){
if (isEnter == true){
isEnter = false;
LANRIDORFlurry.Instance.pSetEventStr ("Close Craft");
}
}

#region Save-load
	/// <summary>
	/// Loots one of each listed type, two of Fiber and two of YBody, each subject to the same
	/// inventory-space rule as LootTheItem(ItemType).
	/// </summary>
	public void AddItems()
	{

	LootTheItem(ItemType.Wood);
	LootTheItem(ItemType.Stone);
	LootTheItem(ItemType.Iron);
	LootTheItem(ItemType.Flower);
	LootTheItem(ItemType.Fiber);
	LootTheItem(ItemType.Bottle);
	LootTheItem(ItemType.Campfire);
	LootTheItem(ItemType.AnimalSkin);
	LootTheItem(ItemType.Charcoal);
	LootTheItem(ItemType.Flint);
	LootTheItem(ItemType.Fiber);
	LootTheItem(ItemType.Stick);
	LootTheItem(ItemType.Rope);
	LootTheItem(ItemType.Nail);
	LootTheItem(ItemType.FirstAidAdd);
	LootTheItem(ItemType.YBody);
	LootTheItem(ItemType.YBody);
	LootTheItem(ItemType.YHands);
	LootTheItem(ItemType.Boat);
	Debug.Log("<color=green>AddItems Ok...</color>");
	}


	public void LoadAllItems()
	{

    playerXP = PlayerPrefs.GetInt("playerXP", 0);
 	Day = PlayerPrefs.HasKey("Day") ? PlayerPrefs.GetInt("Day") : 1;
	
    playerLVL = PlayerPrefs.GetInt("playerLVL", 1);
	// Recomputed from the loaded level instead of being saved; level 1 gives 75 and a previous
	// threshold of 0.
	playerXPtogetLVL = (int)(Mathf.Sqrt(playerLVL) *playerLVL) *75;
	playerXPtogetLVLprev = (int)(Mathf.Sqrt(playerLVL - 1) *(playerLVL - 1)) *75 ;
	
	scores = PlayerPrefs.GetInt("scores", 0);


	float daytime = PlayerPrefs.HasKey("daytime") ? PlayerPrefs.GetFloat("daytime") : 0;
	Debug.Log("DayTimeLoad" + daytime);
	// Advances the day-night cycle by the saved time, or by 0 when there is no save.
	GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().AddTime(daytime);

		// Every ItemType is loaded through LootTheItem, so loaded items also fire loot events and
		// journal lines, and can be refused when the inventory is full.
		foreach (ItemType it in (ItemType[])Enum.GetValues(typeof(ItemType)))
		{
			LoadItem(it);
		}
	if(PlayerPrefs.HasKey("PPX")&&PlayerPrefs.HasKey("PPY")&&PlayerPrefs.HasKey("PPZ")&&PlayerPrefs.HasKey("PRX")&&PlayerPrefs.HasKey("PRY")&&PlayerPrefs.HasKey("PRZ")){
				// The position was saved as truncated ints. y gets +1 here and another Vector3.up
				// below, so a saved y of 3.7 is stored as 3 and the player is placed at 5.
				Vector3 newPos = new Vector3(PlayerPrefs.GetInt("PPX"),PlayerPrefs.GetInt("PPY") + 1,PlayerPrefs.GetInt("PPZ"));
				Vector3 newRot = new Vector3(PlayerPrefs.GetInt("PRX"),PlayerPrefs.GetInt("PRY"),PlayerPrefs.GetInt("PRZ"));
				GameObject.Find("FPSController").transform.position = newPos + Vector3.up;
				GameObject.Find("FPSController").transform.rotation = Quaternion.Euler(newRot);
			}
		
		// Only slots that have a saved key are restored; the string is turned back into an
		// ItemType through ItemsSetup.Instance.GetType.
		foreach(Slot slot in (Slot[])Enum.GetValues(typeof(Slot)))
		{
			if( PlayerPrefs.HasKey(slot.ToString()) )
				Slots.Add(slot, ItemsSetup.Instance.GetType( PlayerPrefs.GetString(slot.ToString())));
		}
		
		foreach(ItemType it in Slots.Values) 
			LoadWear(it);
			
		// InventorySize counts distinct types, so it is resynced with the backpack after all the
		// loot calls above.
		playerData.InventorySize = InventoryBackpack.Instance.itemsDictionary.Count;
		
		Debug.Log ("<color=green>LoadAllItems Ok...</color>");
	}

	public void SaveAllItems()
	{
	  Vector3 pos = GameObject.Find("FPSController").transform.position;
	  Vector3 rot = GameObject.Find("FPSController").transform.rotation.eulerAngles;

		PlayerPrefs.SetInt("PPX", (int)pos.x);
		PlayerPrefs.SetInt("PPY", (int)pos.y);
		PlayerPrefs.SetInt("PPZ", (int)pos.z);

		PlayerPrefs.SetInt("PRX", (int)rot.x);
		PlayerPrefs.SetInt("PRY", (int)rot.y);
		PlayerPrefs.SetInt("PRZ", (int)rot.z);


		PlayerPrefs.SetInt ("Day", Day);
		PlayerPrefs.SetInt ("scores", scores);

		
		PlayerPrefs.SetInt ("playerXP", playerXP);
		PlayerPrefs.SetInt ("playerLVL", playerLVL);
		
		PlayerPrefs.SetFloat("daytime", GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().time);
		Debug.Log("DayTimeSave" + GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().time);


		// Writes a key for every ItemType, using 0 for absent ones, so a later load never keeps an
		// old count.
		foreach (ItemType it in (ItemType[])Enum.GetValues(typeof(ItemType)))
		{
			SaveItem(it);
		}
		
		
		// Slots that are empty now are not written, so a key from an earlier save stays in place.
		foreach(Slot slot in Slots.Keys)
		{
				PlayerPrefs.SetString(slot.ToString(), Slots[slot].ToString());
		}
		Debug.Log ("<color=green>SaveAllItems Ok...</color>");
	}
	
	/// <summary>
	/// Coroutine that hides the save text after 4 seconds of scaled time.
	/// </summary>
	public IEnumerator offsave() {
	yield return new WaitForSeconds(4);
	save.enabled = false;
	}

	void SaveItem(ItemType it)
	{
		// Key is "item" plus the enum's integer value, so renumbering ItemType would map old saves
		// onto other items.
		if(InventoryBackpack.Instance.itemsDictionary.ContainsKey(it) && InventoryBackpack.Instance.itemsDictionary[it].count > 0)
		{
			PlayerPrefs.SetInt("item" + ((int)it), InventoryBackpack.Instance.itemsDictionary[it].count);
		}
		else
		{
			PlayerPrefs.SetInt("item" + ((int)it), 0);
		}
	}

	void LoadItem(ItemType it)
	{
		int count = PlayerPrefs.HasKey("item" + ((int)it)) ? PlayerPrefs.GetInt("item" + ((int)it)) : 0;

		// The starting fist, given before the save is loaded, stands for one saved fist.
		for(int i = (it == ItemType.Fists ? 1 : 0); i < count; ++i)
		{
			
					LootTheItem(it);
		}
	}
#endregion

	public void NewLife()
	{
	Debug.Log("QWE");
		// Without enough scores nothing happens and the lose screen stays open.
		if (scores >= scoresToNewLife){
			scores -= scoresToNewLife;
			playerController.playerData.healthCurrent = playerController.playerData.healthMax;
			ShowJOY();
			// Undoes the pause left by the lose screen and hands control back to the player.
			Time.timeScale = 1f;
			playerController.isActive = true;
			ScreenLose.SetActive(false);
			Debug.Log("RELOAD");

		LANRIDORFlurry.Instance.pSetEventStr ("Use Ressurection");
		}
	}
	
	public void AddEnergy(int x)
	{
		playerData.energyCurrent += x;
	}
	
	//взаимодействие


	
	public void Cook()
	{
		// canCook is set outside this class; both it and owning raw meat are required.
		bool existItem = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Meat);
		if(existItem && canCook)
		{
			// Fried meat is added before raw meat is removed. If the inventory is full and fried
			// meat is a new type, canloot is false, nothing is added and the meat is kept.
			LootTheItem(ItemType.FriedMeat);
			if(canloot) ConsumeItem(ItemType.Meat);

			weaponController.CloseInventory();
			sndFry.Play();
		}
	}

	public void CraftItem(CraftingRecipe craftingRecipe)
	{
		// The result is added first; ingredients are consumed only if canloot shows it fit, so a
		// full inventory keeps them.
		LootTheItem(craftingRecipe.result);
		if(canloot)
		{
		foreach(CraftingIngredient c in craftingRecipe.ingredients)
		{
			// Consumes one unit per pass, c.count units for each ingredient.
			for(int i = 0; i < c.count; ++i)
				ConsumeItem(c.type);
		}
		}
	}
	
	public void UseItem(int type)
	{
		CreateItem((ItemType)type);
	}
	
	/// <summary>
	/// Uses the hitInfo filled by CreateItem's raycast, so CreateItem must raycast first. A given
	/// prefab always becomes a build object and is parked at y = -1000 for Creator to place.
	/// </summary>
	private GameObject CreateObject(ItemType it, GameObject go,Quaternion q,Vector3 voffset,  bool isBuild = false, int type = -1)
	{

		if(go != null) {
			isBuild = true;
			go = Instantiate (go, hitInfo.point + playerController.transform.forward, go.transform.rotation);
			creator.UpdateObj2(go);
		} else {
			isBuild = false;
		}
		
		go.transform.rotation = q;
		if(isBuild)
		{
			go.transform.position = new Vector3(0,-1000,0);
			// CreateItem always passes 1, so Creator takes the object and the build button and
			// slider are shown.
			if(type >= 0)
			{
			creator.obj = go;
			btnCreator.transform.localScale = Vector3.one;
			Slider.transform.localScale = Vector3.one;
			creator.objtype = it;
			}
		}
		else
		{
			// Only the non-build path consumes the item here.
			ConsumeItem(it);
		}
		weaponController.CloseInventory();
		return go;
	}

	/// <summary>
	/// Called every frame from Update. With multiple = 10, aggression 1 moves status from 0 to 1,
	/// status 2 needs more than 10, and status stops at 5.
	/// </summary>
	public void AgreessionControl(){
		if(agression > multiple*status && status < 5)
		{			
			status++;

		}
		if(status > 0){
			if(aggroCount < 1)
			{
				hide = true;
			}
		}
		else {
			// Status 0 ends hiding and rearms the countdown to 10 seconds.
			hide = false; time2hide = 10f;
		}
		if (hide && aggroCount < 1)
		{
			// Counts down in scaled time, so it is frozen while paused; at zero, status and
			// agression both reset.
			if(time2hide > 0) time2hide -= Time.deltaTime;

			else {
				status = 0;
				agression = 0;
			}
		}
	}


	public void CreateItem(ItemType type)
	{
		ItemStats i = ItemsSetup.Instance.itemsDictionary[type];
		
			// Builds only when a ray cast straight down from the player hits something; on a miss
			// nothing happens.
			if(Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
			{
			CreateObject (i.type, i.prefab, i.prefab.transform.rotation, Vector3.zero,true, 1);	
			}
	}
	/// <summary>
	/// Shared between CreateItem, which fills it, and CreateObject, which places the new object at
	/// its point.
	/// </summary>
	RaycastHit hitInfo;
	public void ProcessLoot(UnityEngine.Collider other, bool isEnter)
	{
		// Leaving any loot's trigger hides the button, even when other loots are still in range,
		// until the next enter event.
		btnLoot.SetActive(isEnter);
		if(isEnter)
		{
			// Checked before adding so one collider is never listed twice.
			if(!lootsInRange.Contains(other))
				lootsInRange.Add (other);
		}
		else
		{
			if(lootsInRange.Contains(other))
				lootsInRange.Remove (other);
		}
	}


	// A looted item that a SpawnItems brings back is only turned off, for it to count down; any other is destroyed.
	void RemoveLooted(LootItem loot)
	{
		if(loot.parentSI != null) loot.parentSI.SetActive(false);
		else Destroy(loot.gameObject);
	}

	/// <summary>
	/// Handles the loot button. It takes the first non-null collider in range: money treasures go
	/// into scores, destroyable items go into the inventory, and anything else opens as a box.
	/// </summary>
	public void LootTheItem()
	{
		if(lootsInRange.Where(l => l != null).Count() > 0)
		{
			LootItem loot;
			Collider collider = lootsInRange.Where(l => l != null).FirstOrDefault();
			loot = collider.GetComponent<LootItem>();
			if( loot != null )
			{
			if( !loot.IsMoneyTresure)
			{
				
			if(loot.doDestroyObject)
			{
				weaponController.playingPanel.SetActive(true);
				if(loot.type == ItemType.Fish)
				{
					// Random.Range(0,100) returns 0 to 99, so a fish is looted on 20 of 100
					// values, a 20% chance.
					if(UnityEngine.Random.Range(0,100) < 20) LootTheItem(loot);
				}
				else LootTheItem(loot);
				SetPause(false);
				// Water sources stay in the world; other objects go only when the item actually
				// fit.
				if(!loot.IsWater && canloot) RemoveLooted(loot);
				if(canloot) btnLoot.SetActive(false);
			}
			else
			{
				// Boxes pause the game and open the box panel with their contents rather than
				// being looted directly.
				SetPause(true);
				weaponController.BoxPanel.SetActive(true);
				weaponController.playingPanel.SetActive(false);
				Loot2backpack(loot);
				
				btnLoot.SetActive(false);
			}
			} else {
				scores = scores + loot.money;
				Destroy (loot.gameObject);
			}
			}
			
			if ( canloot == true )
			{
			// Finite loots, and colliders without a LootItem, leave the range list; bottles are
			// not removed here.
			if ( loot == null || loot.isFinite )
			{
				if(lootsInRange.Contains(collider)) lootsInRange.Remove(collider);
				if(loot != null && loot.doDestroyObject && loot.type != ItemType.Bottle) RemoveLooted(loot);
				
			}
			
			
			if(lootsInRange.Count <= 0)
			{
				btnLoot.SetActive(false);
			}
			}
		}
		else
		{
			btnLoot.SetActive(false);
			// Clearing also drops destroyed colliders that show up as null.
			lootsInRange.Clear();
		}
	}
	
	public void LootTheItem(LootItem item)
	{
		LootTheItem(item.type);


	}
	
	/// <summary>
	/// Passes the box's capacity and the contents of whatToLoot to Box_pack as two parallel arrays,
	/// type[i] matching count[i].
	/// </summary>
	public void Loot2backpack(LootItem item)
	{
		Box_pack.Instance.loot = item;
		Box_pack.Instance.MaxSize = item.MaxSize;
		Box_pack.Instance.CurrentSize = item.CurrenSize;
		
		InventoryBackpackBox.Instance.GatherAllitem(); //count items for box
		
		ItemType[] types = new ItemType[item.whatToLoot.Length];
		int[] counts = new int[item.whatToLoot.Length];
		for(int i = 0; i < item.whatToLoot.Length; ++i)
		{
			types[i] = item.whatToLoot[i].type;
			counts[i] = item.whatToLoot[i].count;
		}
		
		Loot2backpack(types, counts);
	}
	
	public void Loot2backpack(ItemType[] type,int[] count)
	{
		Box_pack.Instance.gridLayoutGroup.enabled = true;
		Box_pack.Instance.UpdateItemCount(type, count);
	}
	
	/// <summary>
	/// Writes what is left in the box back into its LootItem, then empties the box UI for every
	/// type known to ItemsSetup; the read must come before the clearing.
	/// </summary>
	public void poot2backpack()
	{
		List<ItemType> types = new List<ItemType>();
		List<int> counts = new List<int>();
		
		foreach(ItemType it in (ItemType[])Enum.GetValues(typeof(ItemType)))
			if(Box_pack.Instance.itemsDictionary.ContainsKey(it))
		{
			types.Add(it);
			counts.Add (Box_pack.Instance.itemsDictionary[it].count);
		}
		
		poot2backpack(types, counts);
		
		foreach(ItemType i in ItemsSetup.Instance.itemsDictionary.Keys)
		{
			Box_pack.Instance.RemoveItem(i, true);
		}
		foreach(ItemType i in ItemsSetup.Instance.itemsDictionary.Keys) 
			InventoryBackpackBox.Instance.RemoveItem(i,true);
	}
	
	public void poot2backpack(List<ItemType> type,List<int> count)
	{
		// Replaces whatToLoot entirely, so types taken out of the box are gone from it.
		Box_pack.Instance.loot.whatToLoot = new CraftingIngredient[type.Count];
		for(int i = 0; i< type.Count; ++i)
		{
			Box_pack.Instance.loot.whatToLoot[i] = new CraftingIngredient();
			Box_pack.Instance.loot.whatToLoot[i].type = type[i];
			Box_pack.Instance.loot.whatToLoot[i].count = count[i];
		}
	}
	
	/// <summary>
	/// Calls LootTheItem(type) count times; a count of 0 or less loots nothing.
	/// </summary>
	public void LootTheItem(ItemType itemType, int count)
	{
		for(int i = 0; i < count; ++i)
			LootTheItem(itemType);
	}
	

	
	public void LootTheItem(ItemType type)
	{
		LANRIDORFlurry.Instance.pSetEventKeyVal ("Loot Item",type.ToString());
		InventoryBackpack.Instance.gridLayoutGroup.enabled = true;
		int count = 0;
		
		//update
		if(InventoryBackpack.Instance.itemsDictionary.ContainsKey(type))
		{
			// Types already owned only gain one unit and take no new inventory slot.
			count = InventoryBackpack.Instance.itemsDictionary[type].count + 1;
			canloot = true;
		}
		else
		{
			// A new type needs a free slot; InventorySize counts distinct types, not units.
			if(playerData.InventorySize < playerData.InventoryMaxSize)
			{
				Instance.playerData.InventorySize++;
				Instance.canloot = true;
				count = 1;
			}
			else
			{
				lootJournal.AddText("Can`t loot", true);
				Instance.canloot = false;
				count = 0;
			}
		}
		if(canloot)
		{
			// count is the new total, not an increment, so both panels show the absolute amount.
			InventoryBackpack.Instance.UpdateItemCount(type, count);
			InventoryHotPanel.Instance.UpdateItemCount(type, count);
			
			RecipeDetails.Instance.UpdateCount();
			RecipesWindow.Instance.UpdateAvailability();
			//update lootjournal
			lootJournal.AddText(string.Format(lootPhraseFormat, ItemsSetup.Instance.itemsDictionary[type].itemName), true);
		}
	}
	
	public void UpdateItems()
	{
	}
	
	/// <summary>
	/// Returns false and changes nothing when the type is absent or its count is 0; otherwise
	/// removes one unit and refreshes the hot panel and recipe windows.
	/// </summary>
	public bool ConsumeItem(ItemType type)
	{
		if(InventoryBackpack.Instance.itemsDictionary.ContainsKey(type) && InventoryBackpack.Instance.itemsDictionary[type].count > 0)
		{
			int count = InventoryBackpack.Instance.itemsDictionary[type].count;
			count--;
			InventoryBackpack.Instance.RemoveItem(type);
			// The hot panel gets the count minus one, computed before RemoveItem.
			InventoryHotPanel.Instance.UpdateItemCount(type, count);
			RecipeDetails.Instance.UpdateCount();
			RecipesWindow.Instance.UpdateAvailability();
			
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool ConsumeItem(LootItem item)
	{
		// counterGathered is indexed by the ItemType's integer value, so it needs one entry per
		// enum value.
		if(playerData.counterGathered[(int)item.type] > 0)
		{

playerData.counterGathered[(int)item.type]--;
			return true;
		}
		return false;
}
#region equip/eat
	public void Equip(ItemType type)
	{
		// Throws if the type is not in the backpack. The equipped entry is a new instance of the
		// backpack item whose parentInventory points back at the backpack.
		InventoryItem i = InventoryBackpack.Instance.itemsDictionary[type];
		InventoryItem newItem = Instantiate(i);
		newItem.parentInventory = InventoryBackpack.Instance;
		InventoryEquipped.Instance.AddItem(newItem);
		
		
		weaponController.ChangeWeaponTo(type);
	}
	
	public void Eat(ItemType type)
	{
		ItemStats i = ItemsSetup.Instance.itemsDictionary[type];
		
		// Non-food items are ignored, and stats change only when a unit was actually consumed.
		if(i is FoodStats)
		{
			FoodStats foodStat = i as FoodStats;
			
			bool consumed = ConsumeItem(type);
			if(consumed)
			{
				playerData.ChangeStats(foodStat.healingAmount, foodStat.energyAmount, foodStat.fulnessAmount, foodStat.oxygenAmount, foodStat.waterAmount);
				sndEat.Play();
			}
		}
	}
	
	public void UpdateWear(ClothesStats clothes)
	{
		// Only updates the paper-doll sprite and type for the slot; slots not listed here are left
		// alone.
		switch(clothes.slot)
		{
		case Slot.head:
			Head.SlotImage.sprite = clothes.inventoryItemSprite;
			Head.Type = clothes.type;
			break;
		case Slot.body:
			Body.SlotImage.sprite = clothes.inventoryItemSprite;
			Body.Type = clothes.type;
			break;
		case Slot.hand:
			Hands.SlotImage.sprite = clothes.inventoryItemSprite;
			Hands.Type = clothes.type;
			break;
		case Slot.lags:
			Lags.SlotImage.sprite = clothes.inventoryItemSprite;
			Lags.Type = clothes.type;
			break;
		case Slot.steps:
			Steps.SlotImage.sprite = clothes.inventoryItemSprite;
			Steps.Type = clothes.type;
			break;
			
		}
	}
	
	public void Wear(ItemType type)
	{
		ItemStats i = ItemsSetup.Instance.itemsDictionary[type];
		
		if(i is ClothesStats)
		{
			ClothesStats clothes = i as ClothesStats;
			
			// A slot holds one item. An occupied slot, or a failed consume, leaves everything
			// unchanged.
			if(!Slots.ContainsKey(clothes.slot) && ConsumeItem(type))
			{
				
				Slots.Add(clothes.slot, type);
				
				UpdateWear(clothes);
				playerData.ChangeMaxStats(clothes.AddHealth, clothes.AddEnergy, clothes.AddWarm, clothes.WarmCoaf);

			}
		}
	}
	
	public void LoadWear(ItemType type)
	{
		ItemStats i = ItemsSetup.Instance.itemsDictionary[type];
		
		if(i is ClothesStats)
		{
			ClothesStats clothes = i as ClothesStats;
			
			// Only applies items whose slot is already in Slots, which LoadAllItems fills before
			// calling this.
			if(Slots.ContainsKey(clothes.slot))
			{
				
				UpdateWear(clothes);
				playerData.ChangeMaxStats(clothes.AddHealth, clothes.AddEnergy, clothes.AddWarm, clothes.WarmCoaf);
				
			}
		}
	}
#endregion

#region other
	public void SwitchIntro(bool on)
	{
		SetPause(!on);
		ScreenGameGUI.SetActive(!on);
		intro.SetActive(on);
		Color c = Color.white;
		// Setting the alpha to 0 hides the first child image of joy while the intro shows.
		if(on) c.a = 0;
		joy.transform.GetChild(0).GetComponent<Image>().color = c;
	}
	
	public void OpenTutor()
	{
		// The "tutor" key records that the tutorial was shown, so it opens at most once per save.
		tutorOpened = PlayerPrefs.HasKey("tutor");
		if(tutorOpened)
		{
			SetPause(false);
		}
		else
		{
			tutor.SetActive(true);
			SetPause(true);
			tutorOpened = true;
			PlayerPrefs.SetString("tutor", "true");
		}
	}

#region joystick
	public void HideJOY()
	{		
		joy.GetComponent<Canvas>().enabled = false;
		joystickImage.enabled = false;
		
	}
	public void ShowJOY()
	{
		joy.GetComponent<Canvas>().enabled = true;
		joystickImage.enabled = true;
	}
#endregion

	public void LoadMission()
	{
		SwitchIntro(true);
		// Marks the intro as seen so Start skips LoadMission next time.
		PlayerPrefs.SetInt("tutor_", 1);
	}
	
	public void LoadMenu()
	{
		// Stores playerController.money before switching scenes; timeScale is reset because a
		// pause may still be active.
		PlayerPrefs.SetInt ("money", playerController.money);
		Application.LoadLevel("menu");
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Wipes saved progress, marks the tutorial as seen, and sets reloadPending so Update reloads
	/// the game scene 0.7 seconds later.
	/// </summary>
	public void Replay()
	{
		PlayerPrefs.DeleteAll();
		
		PlayerPrefs.DeleteKey ("PPX");
		PlayerPrefs.DeleteKey ("PPY");
		PlayerPrefs.DeleteKey ("PPZ");
		
		PlayerPrefs.DeleteKey ("PRX");
		PlayerPrefs.DeleteKey ("PRY");
		PlayerPrefs.DeleteKey ("PRZ");
		
		
		PlayerPrefs.DeleteKey ("L1PX");
		PlayerPrefs.DeleteKey ("L1PY");
		PlayerPrefs.DeleteKey ("L1PZ");
		
		PlayerPrefs.DeleteKey ("L1RX");
		PlayerPrefs.DeleteKey ("L1RY");
		PlayerPrefs.DeleteKey ("L1RZ");
		
		PlayerPrefs.DeleteKey ("L2PX");
		PlayerPrefs.DeleteKey ("L2PY");
		PlayerPrefs.DeleteKey ("L2PZ");
		
		PlayerPrefs.DeleteKey ("L2RX");
		PlayerPrefs.DeleteKey ("L2RY");
		PlayerPrefs.DeleteKey ("L2RZ");
		
		PlayerPrefs.DeleteKey ("L3PX");
		PlayerPrefs.DeleteKey ("L3PY");
		PlayerPrefs.DeleteKey ("L3PZ");
		
		PlayerPrefs.DeleteKey ("L3RX");
		PlayerPrefs.DeleteKey ("L3RY");
		PlayerPrefs.DeleteKey ("L3RZ");
		
		PlayerPrefs.DeleteKey ("L4PX");
		PlayerPrefs.DeleteKey ("L4PY");
		PlayerPrefs.DeleteKey ("L4PZ");
		
		PlayerPrefs.DeleteKey ("L4RX");
		PlayerPrefs.DeleteKey ("L4RY");
		PlayerPrefs.DeleteKey ("L4RZ");
		
		PlayerPrefs.DeleteKey ("L5PX");
		PlayerPrefs.DeleteKey ("L5PY");
		PlayerPrefs.DeleteKey ("L5PZ");
		
		PlayerPrefs.DeleteKey ("L5RX");
		PlayerPrefs.DeleteKey ("L5RY");
		PlayerPrefs.DeleteKey ("L5RZ");
		

		PlayerPrefs.DeleteKey ("Day");
		PlayerPrefs.DeleteKey ("FleeCnt");
		PlayerPrefs.DeleteKey ("AgresCnt");
		
		PlayerPrefs.DeleteKey ("BossAgrBfSave");
		PlayerPrefs.DeleteKey ("BossFlBfSave");
		
		PlayerPrefs.DeleteKey ("CntAgrBot");
		PlayerPrefs.DeleteKey ("CntFlBot");
		
		if(!MissionCheck.Instance.Win)
		{
			PlayerPrefs.DeleteKey ("scores");
			PlayerPrefs.DeleteKey ("playerXP");
			PlayerPrefs.DeleteKey ("playerLVL");
			MissionCheck.Instance.Win = false;
		}
		else
		{
			MissionCheck.Instance.WinSave();
		}
		foreach (ItemType it in (ItemType[])Enum.GetValues(typeof(ItemType)))
		{
			ClearItem(it);
		}
		
		// Only the slots currently worn are cleared by name.
		foreach(Slot slot in Slots.Keys)
		{
			PlayerPrefs.DeleteKey(slot.ToString());
		}
		PlayerPrefs.SetString("tutor", "true");
		
		Debug.Log("DELETOOL");
		PlayerPrefs.SetInt("t", 1);
		reloadPending = true;
	}
	
	void ClearItem(ItemType it)
	{
		PlayerPrefs.DeleteKey("item" + ((int)it));
	}

#region pause

	/// <summary>
	/// Pausing sets timeScale to 0, which stops scaled timers such as time2hide and offsave;
	/// unpausing also hides the save text.
	/// </summary>
	public void SetPause(bool on){
		if(on){
			Time.timeScale = 0;
			playerData.gameState = GameState.Pause;
			HideJOY();
		}
		else{
			Time.timeScale = 1;
			playerData.gameState = GameState.Play;
			save.enabled = false;
			ShowJOY();
		}
	}

#endregion
#endregion

	public bool CanMakeBot()
	{
		// Both conditions are needed: the doMakeBots flag, and fewer bots than botMax.
		return doMakeBots && botNum < botMax;
	}
	
	private bool doMakeBots;
	
	void LoadPartsOfMap()
	{
		// Keys are 1-based: "Mapa1" hides PMapa[0].
		for(int i = 0; i < PMapa.Length; ++i)
		{
			if(PlayerPrefs.HasKey("Mapa" + (i+1)))
			{
				PMapa[i].SetActive(false);
			}
		}
	}
	
	void LoadStartingLoots()
	{
		// Must run before LoadAllItems, whose LoadItem counts this fist as one saved fist.
		LootTheItem(ItemType.Fists);
		Equip(ItemType.Fists);
	}

	void Awake()
	{
		playerData = GetComponent<PlayerData>();
		// Shares this object's PlayerData with the player controller before any Start runs.
		playerController.playerData = playerData;
		pltr = GameObject.Find("FPSController").GetComponent<Transform>();
		creator = GameObject.Find("Creator").GetComponent<Creator>();
		creatorTr = GameObject.Find("Creator").GetComponent<Transform>();
	}
	void Start ()
	{
		// Subscribed here and removed in OnDisable, so the events never call into a disabled
		// controller.
		LANRIDORCheatGUI.OnClearPrefs += DeleteSaves;
		LANRIDORCheatGUI.OnAddMoney	+= AddMoney;
		
		LoadStartingLoots();
		
		if(PlayerPrefs.GetInt("tutor_", 0) == 0){ LoadMission();}
		LoadAllItems();
		LoadPartsOfMap();
	}

	void OnDisable()
	{
		LANRIDORCheatGUI.OnClearPrefs -= DeleteSaves;
		LANRIDORCheatGUI.OnAddMoney	-= AddMoney;
	}
		
	public void AttackBot()
	{
		timerAttack = 0;
		isAttack = true;
	}
	
	float reloadTimer;
	bool reloadPending;
	

	void FixedUpdate () {
		// Player stats advance at the fixed physics rate rather than per frame.
		playerData.UpdateStats();

		if(Input.GetKeyDown(KeyCode.P))
		{

		scores = scores + 1000000;
		}
	}
	
	void Update ()
	{
	timerAds += Time.deltaTime;
		// After 180 seconds, calls GBNHZshow with "interval" unless an attack is active; during an
		// attack the timer keeps running, so it fires on the first frame after the attack ends.
		if(timerAds >= 180 && isAttack == false)
		{
		timerAds = 0;
		isAttack = false;
		GBNHZshow.Instance.Show("interval");
		}
	
		if(isAttack == true)
		{
		timerAttack += Time.deltaTime;
		// isAttack clears 10 seconds after the last AttackBot call, since each call resets
		// timerAttack.
		if(timerAttack >= 10){
		timerAttack = 0;
		isAttack = false;
		}
		}
		AgreessionControl();
		
		if(reloadPending)
		{
		
					// Unscaled time is used so the reload still happens when timeScale is 0.
					reloadTimer += Time.unscaledDeltaTime;
					if(reloadTimer > 0.7f)
					{
						Application.LoadLevel ("game");
						Time.timeScale = 1;
						reloadPending = false;
					}
		}
	}
	
	void DeleteSaves()
	{
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Called through LANRIDORCheatGUI.OnAddMoney; adds n and saves the new scores at once.
	/// </summary>
	void AddMoney(int n)
	{
		scores += n;
		PlayerPrefs.SetInt ("scores", scores);
	}
}
