/*
 * Holds what a loot spot gives and how often it can be looted. A spot that is not destroyed and
 * not own rolls random contents in Start. SlowUpdate handles emptying and the cooldown after a
 * loot.
 */
using UnityEngine;

public class LootItem : MonoBehaviour {

	public SpawnItems parentSI;
    public bool isEventTrigger;
	private float refreshingTimer;


        public bool own;
		
		public int CurrenSize;
		
		public bool IsWater;
		public bool IsMoneyTresure;
        public bool IsMimic;
		public int money;
	
	public ItemType type = ItemType.HealthPack;
    public CraftingIngredient[] whatToLoot = new CraftingIngredient[1];
	public bool isFinite = true;
	public int RandomK=60;
    public int lootsCount = 1;
	
	public bool  canLoot = true;
	public bool doDestroyObject  = true;
	public bool hasRefreshingPeriod  = true;
	public float refreshingPeriod  = 5;
	public int MaxSize=5;
	public float slowRepeatRate=1;
	/// <summary>
	/// Random.Range with ints excludes its upper bound, so there are 0 to 3 entries. For each
	/// entry, item types are scanned, and a type passes when a roll of 0 to 99 is at most RandomK
	/// (61 of 100 rolls with 60). The first passing type whose use type is None or Eat, and which
	/// is not HealthPack, is taken with a count of 1 or 2. An entry where nothing passes keeps its
	/// default values.
	/// </summary>
	void Start () {
		
		if (!doDestroyObject) 
		{
			

			if (!own)
			{
                int count = Random.Range(0, 4);
					
			    whatToLoot = new CraftingIngredient[count];

                for (int i = 0; i < whatToLoot.Length; i++) 
				{
                    whatToLoot[i] = new CraftingIngredient();

                    foreach (ItemType item in ItemsSetup.Instance.itemsDictionary.Keys)
					{
                        

                        if (Random.Range(0, 100) <= RandomK)
						{
							ItemStats stats = ItemsSetup.Instance.itemsDictionary[item];
							if ((stats.usingType == ItemUsingType.None)|| (stats.usingType == ItemUsingType.Eat))
							{
							  if (stats.type != ItemType.HealthPack)
							  {
						        whatToLoot[i].type = item;
						        whatToLoot[i].count = Random.Range(1, 3);
						        break;
							  }
							}
					    }
                    }
                }
			}
			
		} 
		else 
		{
            // This branch reads whatToLoot[0], so whatToLoot must not be empty here.
            type = whatToLoot[0].type;
        }
		
		refreshingTimer = refreshingPeriod;
		
		// SlowUpdate is only scheduled when more than one loot remains and refreshing is on.
		if (lootsCount >1) {
			if (hasRefreshingPeriod) {
                InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);
            }
		}
		gameObject.tag = "Loot";
	}
	
	
	/// <summary>
	/// With a period of 5 and a rate of 1, canLoot turns true again after five ticks.
	/// </summary>
	void SlowUpdate () {
        if (lootsCount <= 0) {
			if (doDestroyObject) {
                Destroy(gameObject);
            }else {
                enabled = false;
            }
        }
		
		if (!canLoot) 
		{
			refreshingTimer-=slowRepeatRate;
			if (refreshingTimer<=0) 
			{
				canLoot = true;
				refreshingTimer = refreshingPeriod;
			}
		}
	}
}
