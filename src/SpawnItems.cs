/*
 * Brings back a linked loot item after it is taken. Awake registers this spawner as the item's
 * parentSI, SetActive(false) marks the item taken, and Update then counts down and reactivates it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SpawnItems : MonoBehaviour
{
    bool itemTaken = false;

    public GameObject itemGO;
    float _respawnTimer = 0;
    public bool doRespawn = true;
    public float respawnTimerBase = 90;
    public float randomModifier = 10;

	void Awake ()
    {
        _respawnTimer = respawnTimerBase;
        LootItem thisLootItem = itemGO.GetComponent<LootItem>();
        thisLootItem.parentSI = this;
	}

    void Update()
    {
        if (itemTaken && doRespawn)
        {
            _respawnTimer -= Time.deltaTime;
        }

        if (doRespawn && _respawnTimer <= 0)
        {
            // Refills with respawnTimerBase plus 0 to randomModifier seconds, 90 to 100 by
            // default; the first countdown after Awake uses the base alone.
            _respawnTimer = respawnTimerBase + UnityEngine.Random.Range(0f, randomModifier);
            SetActive(true);
        }
    }
    public void SetActive(bool on)
    {
        itemGO.SetActive(on);
        itemTaken = (!on);
    }
}
