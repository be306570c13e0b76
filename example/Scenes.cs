// The host's part: the menu and game scenes built in code, as Unity would load them from scene files,
// with the inspector fields wired and values a player can play with.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Scene construction is deferred: Register only hands a builder to EngineHost under each scene
/// name, and nothing is created until that name is loaded. Every builder below runs through the
/// Obj, Add, Label, Picture, Panel and Place helpers.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Register has to run before any EngineHost.LoadScene of "menu" or "game"; Program calls it
	/// before loading "menu".
	/// </summary>
	public static void Register()
	{
		EngineHost.AddScene("menu", BuildMenu);
		EngineHost.AddScene("game", BuildGame);
	}

	/// <summary>
	/// The parent is set with worldPositionStays false, so a child keeps its local zero offset
	/// rather than its world position. An object made inactive here is still reachable by
	/// Commands.Find, which falls back to inactive objects.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Text starts as the empty string by default; Commands.Show prints it in quotes only while the
	/// Text is enabled.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		Text t = Add<Text>(name, parent, active);
		t.text = text;
		return t;
	}

	/// <summary>
	/// Each picture gets a fresh sprite named after the object itself, so the screen listing shows
	/// it as [name]. For example, Picture("Knob", ...) lists as "Knob [Knob]".
	/// </summary>
	static Image Picture(string name, GameObject parent, bool active = true)
	{
		Image i = Add<Image>(name, parent, active);
		i.sprite = new Sprite { name = name };
		return i;
	}

	/// <summary>
	/// Every inventory panel is a grid: the GridLayoutGroup goes on the same object as the
	/// InventoryPanel subclass, which is returned.
	/// </summary>
	static T Panel<T>(string name, GameObject parent) where T : InventoryPanel
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<GridLayoutGroup>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Every placed object, including the player and the prefab templates placed at the origin,
	/// gets a world position and a Collider.
	/// </summary>
	static GameObject Place(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>
	/// The menu scene is a single root Canvas named "UI". LevelLoader's loadingWindow is the
	/// "Loading..." label beside the title.
	/// </summary>
	static void BuildMenu()
	{
		GameObject ui = Add<Canvas>("UI").gameObject;
		Label("Title", ui, "Survival");
		Add<LevelLoader>("LevelLoader", ui).loadingWindow = Label("LoadingWindow", ui, "Loading...").gameObject;
		Add<LANRIDORCheatGUI>("CheatPanel", ui);
	}

	// Food: healing, energy, fulness, oxygen, water.
	static readonly Dictionary<ItemType, float[]> food = new Dictionary<ItemType, float[]> {
		{ ItemType.HealthPack, new float[] { 50, 0, 0, 0, 0 } },
		{ ItemType.FirstAidAdd, new float[] { 60, 0, 0, 0, 0 } },
		{ ItemType.HealPotion, new float[] { 40, 0, 0, 0, 0 } },
		{ ItemType.Fish, new float[] { 0, 5, 15, 0, 5 } },
		{ ItemType.Meat, new float[] { -5, 0, 10, 0, 0 } },
		{ ItemType.FriedMeat, new float[] { 10, 10, 30, 0, 0 } },
		{ ItemType.Bottle, new float[] { 0, 0, 0, 0, 40 } },
	};
	/// <summary>
	/// The order matters: the weapon array at 278 is built in this order, and the bow's entry is
	/// found by its index here. Each type listed here is also given the Equip using type.
	/// </summary>
	static readonly ItemType[] weaponItems = { ItemType.Fists, ItemType.Knife, ItemType.Axe, ItemType.PickAxe, ItemType.Club, ItemType.Sword, ItemType.Bow, ItemType.FishingPole };
	/// <summary>
	/// These types, together with the B-named types picked out at 325, become buildable and get a
	/// placed prefab.
	/// </summary>
	static readonly ItemType[] buildItems = { ItemType.Campfire, ItemType.CornSeed, ItemType.SunflowerSeed, ItemType.CarrotSeed };

	/// <summary>
	/// Ingredients come as alternating type and count pairs, so the ingredient count is the length
	/// halved. For example, five arguments give two ingredients, and the odd last one is ignored.
	/// Each count must be a boxed int, because the (int) unboxing cast accepts no other numeric
	/// type.
	/// </summary>
	static CraftingRecipe Recipe(RecipeList list, ItemType result, params object[] ingredients)
	{
		var r = new CraftingRecipe { recList = list, result = result, ingredients = new CraftingIngredient[ingredients.Length / 2] };
		for (int i = 0; i < r.ingredients.Length; i++)
			r.ingredients[i] = new CraftingIngredient { type = (ItemType)ingredients[2 * i], count = (int)ingredients[2 * i + 1] };
		return r;
	}

	/// <summary>
	/// A loot source sits at ground height (y 0) and yields one ingredient of the given type and
	/// count.
	/// </summary>
	static LootItem Loot(string name, float x, float z, ItemType type, int count = 1)
	{
		LootItem l = Place(Obj(name), x, 0, z).AddComponent<LootItem>();
		l.whatToLoot = new CraftingIngredient[] { new CraftingIngredient { type = type, count = count } };
		return l;
	}

	static void BuildGame()
	{
		// The player.
		GameObject player = Place(Obj("FPSController"), 0, 1, 0);
		// The player carries the "Player" tag.
		player.tag = "Player";
		PlayerController playerController = player.AddComponent<PlayerController>();
		WeaponController weapons = player.AddComponent<WeaponController>();
		// One Weapon entry is made per weaponItems type, in the same order.
		weapons.weapons = weaponItems.Select(t => new WeaponController.Weapon { type = t }).ToArray();
		// Only the bow uses ammunition: it takes arrows, one per magazine.
		WeaponController.Weapon bow = weapons.weapons[Array.IndexOf(weaponItems, ItemType.Bow)];
		bow.ammunition = ItemType.Arrow;
		bow.bulletsMagSize = 1;
		GameObject camera = Obj("Camera", player);
		// The camera sits 0.8 above the player's origin; with the player placed at y 1, that puts
		// it at world y 1.8.
		camera.transform.localPosition = new Vector3(0, 0.8f, 0);
		UnderwaterCamera underwater = camera.AddComponent<UnderwaterCamera>();
		camera.AddComponent<PlayIntro>();
		camera.AddComponent<BlurOptimized>();
		camera.AddComponent<Animator>();

		GameController gc = Add<GameController>("GameController");
		// PlayerData is fetched from the GameController's object rather than added here; all the
		// pd wiring below goes through it.
		PlayerData pd = gc.GetComponent<PlayerData>();
		Add<Creator>("Creator");
		DayNightSurvival daynight = Add<DayNightSurvival>("DayNightSurvival");

		// Items and recipes.
		ItemsSetup setup = Add<ItemsSetup>("ItemsSetup");
		// This dictionary is filled only for Build types at 328. The lookups at 543-550 need each
		// of their keys present, or they throw KeyNotFoundException.
		var prefabs = new Dictionary<ItemType, GameObject>();
		// Every ItemType value gets its own stats child, named for example "WoodStats", under
		// ItemsSetup.
		foreach (ItemType t in Enum.GetValues(typeof(ItemType)))
		{
			GameObject o = Obj(t + "Stats", setup.gameObject);
			ItemStats s;
			float[] f;
			if (food.TryGetValue(t, out f))
			{
				var fs = o.AddComponent<FoodStats>();
				// The five values are read in the order of the food table's comment: healing,
				// energy, fulness, oxygen, water.
				fs.healingAmount = f[0]; fs.energyAmount = f[1]; fs.fulnessAmount = f[2]; fs.oxygenAmount = f[3]; fs.waterAmount = f[4];
				fs.usingType = ItemUsingType.Eat;
				s = fs;
			}
			else if (t == ItemType.YBody || t == ItemType.YHands)
			{
				var cs = o.AddComponent<ClothesStats>();
				// Both clothes give 20 warmth with a coefficient of 2; only YBody also adds 20
				// health.
				cs.slot = t == ItemType.YBody ? Slot.body : Slot.hand;
				cs.AddHealth = t == ItemType.YBody ? 20 : 0;
				cs.AddWarm = 20;
				cs.WarmCoaf = 2;
				cs.usingType = ItemUsingType.Wear;
				s = cs;
			}
			else s = o.AddComponent<ItemStats>();
			s.type = t;
			s.itemName = t.ToString();
			s.inventoryItemSprite = new Sprite { name = t.ToString() };
			// Equip is set after the food and clothes branches, so it wins for any weapon type.
			if (weaponItems.Contains(t)) s.usingType = ItemUsingType.Equip;
			// Fists is the only stack whose count is hidden.
			s.showCount = t != ItemType.Fists;
			// Because && binds tighter than ||, this reads as: in buildItems, or named with a
			// leading B other than Bottle, Bow and Boat. BWall becomes Build; Bottle keeps Eat
			// from the food branch.
			if (buildItems.Contains(t) || t.ToString().StartsWith("B") && t != ItemType.Bottle && t != ItemType.Bow && t != ItemType.Boat)
			{
				s.usingType = ItemUsingType.Build;
				// The template is placed at the origin and turned into a prefab. That same prefab
				// is stored on the stats and in prefabs.
				s.prefab = prefabs[t] = EngineHost.MakePrefab(Place(Obj(t + "Built"), 0, 0, 0));
			}
		}
		setup.recipes = new CraftingRecipe[] {
			Recipe(RecipeList.hands, ItemType.Campfire, ItemType.Wood, 2, ItemType.Stone, 1),
			Recipe(RecipeList.hands, ItemType.Club, ItemType.Wood, 1, ItemType.Stone, 1),
			Recipe(RecipeList.hands, ItemType.Rope, ItemType.Fiber, 2),
			Recipe(RecipeList.hands, ItemType.Bow, ItemType.Wood, 2, ItemType.Rope, 1),
			Recipe(RecipeList.hands, ItemType.Arrow, ItemType.Wood, 1, ItemType.Flint, 1),
			Recipe(RecipeList.hands, ItemType.BTableB, ItemType.Wood, 3, ItemType.Stone, 2),
			Recipe(RecipeList.workshop, ItemType.BWall, ItemType.Wood, 3),
			Recipe(RecipeList.workshop, ItemType.BBed, ItemType.Wood, 3, ItemType.AnimalSkin, 1),
			Recipe(RecipeList.workshop, ItemType.Axe, ItemType.Wood, 1, ItemType.Iron, 1, ItemType.Rope, 1),
			Recipe(RecipeList.chemistry, ItemType.HealPotion, ItemType.Flower, 2, ItemType.Bottle, 1),
			Recipe(RecipeList.weapon, ItemType.Sword, ItemType.Iron, 2, ItemType.Wood, 1),
		};

		// Loot sources.
		Loot("Tree1", 10, 0, ItemType.Wood);
		// The trees stand along x 10, spaced 5 apart in z; the rocks stand along x 20.
		Loot("Tree2", 10, 5, ItemType.Wood);
		Loot("Tree3", 10, 10, ItemType.Wood);
		Loot("Rock1", 20, 0, ItemType.Stone);
		Loot("Rock2", 20, 5, ItemType.Stone);
		Loot("Fish", 30, 0, ItemType.Fish);
		LootItem water = Loot("Lake", 0, 40, ItemType.Bottle);
		// The lake gives water without running out.
		water.IsWater = true;
		water.isFinite = false;
		// The position is set after Place, so the lake ends up 3 below ground at (0, -3, 40).
		water.transform.position = new Vector3(0, -3, 40);
		LootItem gold = Loot("Gold", 40, 0, ItemType.HealthPack);
		// The gold pile is a money treasure worth 500.
		gold.IsMoneyTresure = true;
		gold.money = 500;
		LootItem box = Loot("Box", 50, 0, ItemType.Meat, 2);
		// The array is replaced so the box yields two entries: its first entry, 2 meat, plus 1
		// rope.
		box.whatToLoot = new CraftingIngredient[] { box.whatToLoot[0], new CraftingIngredient { type = ItemType.Rope, count = 1 } };
		// The box is kept in the world and marked as owned.
		box.doDestroyObject = false;
		box.own = true;
		LootItem crate = Loot("Crate", 50, 10, ItemType.HealthPack);
		crate.doDestroyObject = false;
		// The crate is kept in the world and can be looted twice.
		crate.lootsCount = 2;
		SpawnItems flowers = Add<SpawnItems>("Flowers");
		flowers.respawnTimerBase = 2;
		flowers.randomModifier = 1;
		flowers.itemGO = Loot("Flower", 60, 0, ItemType.Flower).gameObject;
		// The flower is reparented with worldPositionStays true, so it stays at (60, 0, 0) under
		// the Flowers object.
		flowers.itemGO.transform.SetParent(flowers.transform, true);

		GameObject bed = Place(Obj("Bed"), -10, 0, 0);
		Sleeping sleeping = bed.AddComponent<Sleeping>();

		// The mission: map pieces on grouped spawn points, the treasure and its boss.
		MissionCheck mission = Add<MissionCheck>("MissionCheck");
		mission.encountersNeed = 3;
		// The six spawn points form three groups of two, matching pointCount.
		mission.pointCount = new int[] { 2, 2, 2 };
		mission.spawnPoints = new GameObject[6];
		for (int i = 0; i < 6; i++)
			mission.spawnPoints[i] = Place(Obj("Point" + (i + 1)), 100 + 20 * (i / 2), 0.5f, 20 * (i % 2));
		GameObject treasure = Place(Obj("Treasure"), 300, 0, 305);
		treasure.AddComponent<MissionEncounter_Tresure>();
		// The Lock is a child of the treasure at its origin.
		mission.Lock = Obj("Lock", treasure);
		mission.BossLocation = Obj("BossLocation");
		// The boss location is 5 units short of the treasure in z.
		mission.BossLocation.transform.position = new Vector3(300, 0, 300);
		mission.Boss = new GameObject[] { EngineHost.MakePrefab(Place(Obj("TreasureGuard"), 0, 0, 0)) };

		MissionController kills = Add<MissionController>("MissionController");
		kills.MissionCountBoss = 3;
		kills.tMax = 3;
		kills.spawnPoints = new GameObject[] { Place(Obj("BossPoint1"), 200, 0, 0), Place(Obj("BossPoint2"), 200, 0, 50) };
		// Both boss templates are placed at the origin before becoming prefabs.
		kills.botBossPredator = EngineHost.MakePrefab(Place(Obj("BossPredator"), 0, 0, 0));
		kills.botBossHerbivory = EngineHost.MakePrefab(Place(Obj("BossHerbivore"), 0, 0, 0));
		GameObject marker = Obj("BossMarker");
		marker.AddComponent<Image>();
		marker.AddComponent<MapaBossPosition>();
		// A single marker prefab is shared by MissionController and MapaCreatePoints.
		kills.map = EngineHost.MakePrefab(marker);
		Add<MapaCreatePoints>("MapaCreatePoints").map = kills.map;

		// Prefabs of the panels' items and of the recipe list.
		GameObject item = Picture("Item", null).gameObject;
		InventoryItem inventoryItem = item.AddComponent<InventoryItem>();
		Picture("Icon", item);
		Label("Count", item);
		InventoryItemNameRes itemName = Label("Name", item).gameObject.AddComponent<InventoryItemNameRes>();
		// The name label points back to its own item's InventoryItem.
		itemName.inv = inventoryItem;
		EngineHost.MakePrefab(item);
		// Each recipe entry is a button with an image and a label.
		GameObject recipeItem = Picture("RecipeItem", null).gameObject;
		recipeItem.AddComponent<Button>();
		recipeItem.AddComponent<RecipeItem>();
		Label("Label", recipeItem);
		EngineHost.MakePrefab(recipeItem);

		// The screen.
		GameObject ui = Add<Canvas>("UI").gameObject;
		GameObject gui = Obj("GameGUI", ui);
		GameObject playing = Obj("PlayingPanel", gui);
		pd.barHealth = Label("Health", playing).gameObject.AddComponent<StatBar>();
		pd.barEnergy = Label("Energy", playing).gameObject.AddComponent<StatBar>();
		pd.barFulness = Label("Fulness", playing).gameObject.AddComponent<StatBar>();
		pd.barOxygen = Label("Oxygen", playing).gameObject.AddComponent<StatBar>();
		pd.goBarOxygen = pd.barOxygen.gameObject;
		pd.barWater = Label("Water", playing).gameObject.AddComponent<StatBar>();
		pd.barWarm = Label("Warm", playing).gameObject.AddComponent<StatBar>();
		pd.WeaponStats = Label("WeaponStats", playing);
		Label("Scores", playing).gameObject.AddComponent<ScoresText>();
		gc.save = Label("Save", playing, "Saved");
		// The save label starts disabled, so the screen listing omits its text.
		gc.save.enabled = false;
		// The Loot and Sleep labels start inactive and are left out of the shown tree.
		gc.btnLoot = Label("BtnLoot", playing, "Loot", false).gameObject;
		gc.btnSleep = Label("BtnSleep", playing, "Sleep", false).gameObject;
		gc.btnCreator = Label("BtnCreator", playing, "Build").gameObject;
		// The build button and the slider are hidden by zero scale rather than by deactivation;
		// Commands treats a zero x scale as not shown, and Creator.Build scales both back to zero.
		gc.btnCreator.transform.localScale = Vector3.zero;
		gc.Slider = Obj("Slider", playing);
		gc.Slider.transform.localScale = Vector3.zero;
		gc.CookButton = Label("CookButton", playing, "Cook").gameObject;
		Panel<InventoryHotPanel>("HotPanel", playing);
		gc.lootJournal = Obj("Journal", gui).AddComponent<LootJournal>();
		Label("Text", gc.lootJournal.gameObject);
		// The joystick is a separate Canvas nested inside the game GUI.
		gc.joy = Add<Canvas>("Joystick", gui).gameObject;
		Picture("Knob", gc.joy);
		gc.joystickImage = Picture("JoystickImage", gui);
		pd.redEffectAnimator = Add<Animator>("RedEffect", gui);

		GameObject inventory = Obj("InventoryPanel", ui);
		// Both the backpack and the box panels below use the same item prefab.
		Panel<InventoryBackpack>("Backpack", inventory).itemPrefab = item;
		Panel<InventoryEquipped>("Equipped", inventory);
		GameObject armour = Obj("Armour", inventory);
		ArmoryItemSprite[] slots = new ArmoryItemSprite[5];
		// The slot order sets the slot-to-field pairing at 456: Head, Body, Hands, Lags, Steps.
		string[] slotNames = { "Head", "Body", "Hands", "Lags", "Steps" };
		for (int i = 0; i < 5; i++)
		{
			slots[i] = Add<ArmoryItemSprite>(slotNames[i], armour);
			// Each slot shows what is worn through its own Image.
			slots[i].SlotImage = slots[i].gameObject.AddComponent<Image>();
		}
		gc.Head = slots[0]; gc.Body = slots[1]; gc.Hands = slots[2]; gc.Lags = slots[3]; gc.Steps = slots[4];
		RecipesWindow recipes = Add<RecipesWindow>("RecipesWindow", inventory);
		recipes.recipeItemPrefab = recipeItem;
		recipes.recipesGridTrf = Obj("Recipes", recipes.gameObject).transform;
		recipes.pdata = pd;
		RecipeDetails details = Add<RecipeDetails>("RecipeDetails", inventory);
		details.icon = Picture("Icon", details.gameObject);
		details.Recname = Label("Name", details.gameObject);
		details.CraftButton = Picture("CraftButton", details.gameObject);
		for (int i = 1; i <= 3; i++)
		{
			IngredientItem row = Add<IngredientItem>("Ingredient" + i, details.gameObject);
			// Icon comes before Count, so IngredientItem's GetComponentInChildren calls find this
			// Image and the Count Text.
			Picture("Icon", row.gameObject);
			Label("Count", row.gameObject);
			InventoryItemNameRes rowName = Label("Name", row.gameObject).gameObject.AddComponent<InventoryItemNameRes>();
			rowName.ing = row;
			// Each row's name label points to its ingredient row and is flagged as an inventory
			// label.
			rowName.isInventory = true;
		}
		Add<Scrollbar>("Scrollbar", inventory).gameObject.AddComponent<LateUpdateScale>();

		GameObject boxPanel = Obj("BoxPanel", ui);
		Panel<Box_pack>("BoxContents", boxPanel).itemPrefab = item;
		Panel<InventoryBackpackBox>("BoxBackpack", boxPanel).itemPrefab = item;

		gc.tutor = Label("Tutor", ui, "How to play", false).gameObject;
		gc.intro = Label("Intro", ui, "Intro", false).gameObject;
		gc.ScreenWin = Label("ScreenWin", ui, "You win", false).gameObject;
		gc.ScreenLose = Label("ScreenLose", ui, "You died", false).gameObject;
		gc.textToNewLife = Label("TextToNewLife", gc.ScreenLose, "New life: 1000");
		gc.textSleeping = Label("TextSleeping", ui, "Sleeping...", false).gameObject;
		gc.faderBlack1 = Picture("Fader1", ui);
		gc.faderBlack2 = Picture("Fader2", ui);
		// Both faders start fully transparent black.
		gc.faderBlack1.color = gc.faderBlack2.color = new Color(0, 0, 0, 0);

		// The map starts inactive, so nothing under it is shown until it is activated.
		GameObject map = Obj("Map", ui, false);
		gc.PMapa = new GameObject[3];
		// Fog piece i belongs to the map piece numbered i + 1 at 505.
		for (int i = 0; i < 3; i++) gc.PMapa[i] = Picture("Fog" + (i + 1), map).gameObject;
		Picture("PlayerMarker", map).gameObject.AddComponent<MapaPosition>();
		kills.Mapa = Obj("BossMarkers", map).transform;
		// The treasure mark starts hidden.
		mission.boss = Picture("TreasureMark", map, false).gameObject;
		mission.missionText = Label("MissionText", map, "Find the map pieces");
		mission.currentLvl = Label("Level", map);
		mission.WinScreen = gc.ScreenWin;
		mission.spawnobjects = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// All three map pieces start at (0, 0.5, -50); iPart is numbered from 1.
			PartOfMap piece = Place(Obj("MapPiece" + (i + 1)), 0, 0.5f, -50).AddComponent<PartOfMap>();
			piece.iPart = i + 1;
			piece.mapa = map;
			piece.partmapa = gc.PMapa[i];
			piece.coin = piece.gameObject.AddComponent<AudioSource>();
			mission.spawnobjects[i] = piece.gameObject;
		}

		GameObject counters = Obj("KillCounters", ui);
		kills.txtAgressive = Label("Predators", counters);
		kills.txtFlee = Label("Herbivores", counters);
		kills.txtBossAgressive = Label("PredatorBosses", counters);
		kills.txtBossFlee = Label("HerbivoreBosses", counters);
		kills.AgressiveImage = Picture("NewPredator", counters, false).gameObject;
		kills.FleeImage = Picture("NewHerbivore", counters, false).gameObject;
		kills.AgressiveBossImage = Picture("NewPredatorBoss", counters, false).gameObject;
		kills.FleeBossImage = Picture("NewHerbivoreBoss", counters, false).gameObject;

		NoMoneyWindow noMoney = Add<NoMoneyWindow>("NoMoneyWindow", ui);
		noMoney.panel = Obj("NoMoneyPanel", noMoney.gameObject, false);
		noMoney.priceText = Label("Price", noMoney.panel);
		ShowHideUrls urls = Add<ShowHideUrls>("Urls", ui);
		// These three screens are the menus handed to the link buttons' component.
		urls.menu = new GameObject[] { gc.intro, gc.ScreenWin, gc.ScreenLose };
		urls.btn1 = Label("UrlRate", ui, "Rate us", false).gameObject;
		urls.btn2 = Label("UrlMore", ui, "More games", false).gameObject;
		Add<LANRIDORCheatGUI>("CheatPanel", ui);

		// The inspector values of GameController and PlayerData.
		gc.playerController = playerController;
		gc.weaponController = weapons;
		gc.sndEat = gc.gameObject.AddComponent<AudioSource>();
		gc.sndFry = gc.gameObject.AddComponent<AudioSource>();
		gc.scoresToNewLife = 1000;
		gc.multiple = 10;
		gc.canCook = true;
		gc.ScreenGameGUI = gui;
		gc.inventorypanel = inventory;
		gc.boxpanel = boxPanel;
		gc.plaingpanel = playing;
		gc.daynight = daynight;
		gc.bbed = sleeping;
		gc.fireplacePrefab = prefabs[ItemType.Campfire];
		// Each of these lookups needs its type to have been marked Build at 325.
		gc.bTable = prefabs[ItemType.BTable]; gc.bTableM = prefabs[ItemType.BTableM]; gc.bTableS = prefabs[ItemType.BTableS];
		gc.bFloor = prefabs[ItemType.BFloor]; gc.bWall = prefabs[ItemType.BWall]; gc.bWallWW = prefabs[ItemType.BWallWW];
		gc.bWallWD = prefabs[ItemType.BWallWD]; gc.bStair = prefabs[ItemType.BStair]; gc.bSunflower = prefabs[ItemType.SunflowerSeed];
		gc.bCarrot = prefabs[ItemType.CarrotSeed]; gc.bCorn = prefabs[ItemType.CornSeed]; gc.bBed = prefabs[ItemType.BBed];
		gc.bBox = prefabs[ItemType.BBox]; gc.bRoof = prefabs[ItemType.BRoof]; gc.bTorch = prefabs[ItemType.BTorch];
		gc.bTableW = prefabs[ItemType.BTableW]; gc.bTableA = prefabs[ItemType.BTableA]; gc.bTableB = prefabs[ItemType.BTableB];
		gc.bMetalTrap = prefabs[ItemType.BMetalTrap];
		weapons.playingPanel = playing;
		weapons.BoxPanel = boxPanel;
		pd.underwaterCamera = underwater;
		pd.wc = weapons;
		// Every stat maximum starts at 100.
		pd.healthMax = pd.energyMax = pd.fulnessMax = pd.oxygenMax = pd.waterMax = pd.warmmax = 100;
		// The backpack holds at most 25 stacks.
		pd.InventoryMaxSize = 25;
		// One zero counter is kept per ItemType value, in the enum's value order.
		pd.counterGathered = Enumerable.Repeat(0, Enum.GetValues(typeof(ItemType)).Length).ToList();

		// Unity finds the panels' singletons while the panels are open; they close once every Start has run.
		Add<ClosePanelsAtStart>("ClosePanelsAtStart").panels = new GameObject[] { inventory, boxPanel };
	}
}

// Host side: closes the panels that the scene opens at load.
public class ClosePanelsAtStart : MonoBehaviour
{
	/// <summary>
	/// The panels to deactivate once this component starts.
	/// </summary>
	public GameObject[] panels;

	void Start()
	{
		// Each listed panel is deactivated in turn; a null entry would throw and leave the panels
		// after it open.
		foreach (GameObject p in panels) p.SetActive(false);
	}
}
