/*
 * Holds the player's survival stats: health, energy, fulness, oxygen, water and warmth. Each
 * UpdateStats call advances their drains and regains by one fixed step while gameState is Play,
 * and a stat that drops below zero deals its negative value to health. The Update methods then
 * clamp every stat into 0..max, push it to its StatBar, and post hunger or cold messages to the
 * loot journal. Other scripts change stats through the Change methods, and health reaching zero
 * calls PlayerController.Death. The ammo label for the selected weapon is refreshed on each
 * UpdateStats call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerData : MonoBehaviour
{
    // Accessed by other scripts.
    public UnderwaterCamera underwaterCamera;
    public Animator redEffectAnimator;
    public WeaponController wc;
    public int numberofweapon = 0;

    public ItemType typeofitem;
    public int Score = 0;
    // Internal calculation stores.
    float energyRegenStore;
    float fulnessRegenStore;

    public GameState gameState;
    public RecipeList recList;
    public float hungryTimer = 0f;
    float oxygenUnderRegenStore;
    float oxygenOverRegenStore;
    float waterRegenStore;

    // Accessed by Item and PlayerController.
    public int InventorySize = 0;
    public float warmmax = 0;
    public float warmcurrent = 0;
    public float _WarmRegenPerSecond = 0;
    float WarmRegenStore;
    public float warmTimer = 0f;

    // Regulates player stats, amount of resource available, regen rates, dependancies, etc.
    public float healthMax = 0;
    public float healthCurrent = 0;
    public float energyMax = 0;
    public float energyCurrent = 0;
    public bool useEnergy = true;
    public float energyRegenPerSecond = 2f;
    public float fulnessMax = 0;
    public float fulnessCurrent = 0;
    public bool useFulness = true;
    public float fulnessRegenPerSecond = -0.2f;
    public float hungryModifier = 0.3f;
    public string hungryText = "I am hungry";
    public float hungryTime = 20f;
    public float oxygenMax = 0;
    public float oxygenCurrent = 0;
    public bool useOxygen = true;
    public float oxygenUnderRegenPerSecond = -3f;
    public float oxygenOverRegenPerSecond = 11f;
    public float waterMax = 0;
    public float waterCurrent = 0;
    public bool useWater = true;
    public float waterRegenPerSecond = -0.2f;
    public int InventoryMaxSize = 15;
    public bool useWarm = true;
    public float WarmResistance = 3;
    public float warmModifier = 0.2f;
    public string warmText = "I am ...";
    public float warmTime = 20f;

    // Bars to represent the stats.
    public StatBar barHealth;
    public StatBar barEnergy;
    public StatBar barFulness;
    public StatBar barOxygen;
    public StatBar barWater;
    public StatBar barWarm;
    public Text WeaponStats;
    public GameObject goBarOxygen;

    public List<int> counterKilled;
    public List<int> counterGathered;
    // Cached references.
    PlayerController playerController;
    // Calculate factors to save performance.
    float energyRegenModifier
    {
        get
        {
            // Computed once as rate times fixedDeltaTime and kept in the store field, where 0
            // means not yet computed. For example, 2 per second with a 0.02 step gives 0.04 per
            // call. Later edits of the rate are ignored once cached, and a rate of 0 is simply
            // recomputed each time. The next four properties work the same way.
            if (energyRegenStore == 0)
            {
                energyRegenStore = energyRegenPerSecond * Time.fixedDeltaTime;
            }
            return energyRegenStore;
        }
    }

    float fulnessRegenModifier
    {
        get
        {
            if (fulnessRegenStore == 0)
            {
                fulnessRegenStore = fulnessRegenPerSecond * Time.fixedDeltaTime;
            }
            return fulnessRegenStore;
        }
    }

    float oxygenUnderRegenModifier
    {
        get
        {
            if (oxygenUnderRegenStore == 0)
            {
                oxygenUnderRegenStore = oxygenUnderRegenPerSecond * Time.fixedDeltaTime;
            }
            return oxygenUnderRegenStore;
        }
    }

    float oxygenOverRegenModifier
    {
        get
        {
            if (oxygenOverRegenStore == 0)
            {
                oxygenOverRegenStore = oxygenOverRegenPerSecond * Time.fixedDeltaTime;
            }
            return oxygenOverRegenStore;
        }
    }

    float waterRegenModifier
    {
        get
        {
            if (waterRegenStore == 0)
            {
                waterRegenStore = waterRegenPerSecond * Time.fixedDeltaTime;
            }
            return waterRegenStore;
        }
    }

    /// <summary>
    /// Recomputed on every read: the player loses 30 warmth every WarmResistance minutes, so
    /// resistance 3 gives -30/180, about -0.167 per second. Resistance 0 divides by zero and yields
    /// negative infinity.
    /// </summary>
    public float WarmRegenPerSecond
    {
        get
        {
            _WarmRegenPerSecond = (-30f / (WarmResistance * 60f)) ;
            return _WarmRegenPerSecond;
        }
    }

    float WarmRegenModifier
    {
        get
        {
            // Not cached, so a WarmResistance change from ChangeMaxStats takes effect on the next
            // step.
            WarmRegenStore = WarmRegenPerSecond * Time.fixedDeltaTime;
            return WarmRegenStore;
        }
    }

    void Awake()
    {
        // Initial stat settings.
        healthCurrent = healthMax;
        energyCurrent = energyMax;
        fulnessCurrent = fulnessMax;
        oxygenCurrent = oxygenMax;
        waterCurrent = waterMax;
        warmcurrent = warmmax;
        // Initialize the bars with stat max and current initial values.
        barHealth.SetMax((int)healthMax);
        barHealth.SetCurrent((int)healthCurrent);
        barEnergy.SetMax((int)energyMax);
        barEnergy.SetCurrent((int)energyCurrent);
        barFulness.SetMax((int)fulnessMax);
        barFulness.SetCurrent((int)fulnessCurrent);
        barOxygen.SetMax((int)oxygenMax);
        barOxygen.SetCurrent((int)oxygenCurrent);
        barWarm.SetMax((int)warmmax);
        barWarm.SetCurrent((int)warmcurrent);
        // barWater is optional; every other bar must be assigned for Awake to finish.
        if(barWater != null)
        {
            barWater.SetMax((int)waterMax);
            barWater.SetCurrent((int)waterCurrent);
        }
        playerController = FindObjectOfType<PlayerController>();
    }

    public void UpdateStats()
    {
        // Health is checked first, before this step's drains; damage dealt below reaches health
        // through ChangeHealth, which checks for death itself.
        UpdateHealth();

        if (gameState == GameState.Play)
        {
            if (useEnergy)
                energyCurrent += energyRegenModifier;
            if (useFulness)
            {
                fulnessCurrent += fulnessRegenModifier;
                // The stat's own negative value becomes damage before UpdateFulness clamps it back
                // to 0, so at empty the player loses one step's drain per call. Example: fulness
                // 0.002 with a -0.004 step gives -0.002 damage, then each later step gives -0.004.
                if (fulnessCurrent < 0)
                {
                    ChangeHealth(fulnessCurrent);
                }
            }
            if (useWarm)
            {
                warmcurrent += WarmRegenModifier;
                if (warmcurrent < 0)
                {
                    ChangeHealth(warmcurrent);
                }
            }
            if (useOxygen)
            {
                // Oxygen drains only while the underwater camera reports being under water, and
                // refills at the over-water rate otherwise.
                if (underwaterCamera.isUnder)
                {
                    oxygenCurrent += oxygenUnderRegenModifier;
                }
                else
                {
                    oxygenCurrent += oxygenOverRegenModifier;
                }

                if (oxygenCurrent < 0)
                {
                    ChangeHealth(oxygenCurrent);
                }
            }
            if (useWater)
            {
                waterCurrent += waterRegenModifier;
                if (waterCurrent < 0)
                {
                    ChangeHealth(waterCurrent);
                }
            }
        }

        UpdateEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();

        UpdateWarm();

        UpdateWeaponBullet();
    }
    public void UpdateHealth()
    {
        healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
        barHealth.SetCurrent((int)healthCurrent);

        // Death fires only while timeScale is above 0 and the player is still active, so nothing
        // dies while the game is paused.
        if (healthCurrent <= 0 && Time.timeScale > 0 && playerController.isActive == true)
            playerController.Death();

    }

    public void UpdateEnergy()
    {
        energyCurrent = Mathf.Clamp(energyCurrent, 0, energyMax);
        barEnergy.SetCurrent((int)energyCurrent);
    }

    public void UpdateFulness()
    {
        fulnessCurrent = Mathf.Clamp(fulnessCurrent, 0, fulnessMax);
        // The message shows at once the first time fulness drops below hungryModifier of max (30%
        // by default), since hungryTimer starts at 0, then every hungryTime seconds. Each call,
        // including those from ChangeFulness, counts down one fixed step, and the timer keeps its
        // remainder after eating.
        if (fulnessCurrent < hungryModifier * fulnessMax)
        {
            hungryTimer -= Time.fixedDeltaTime;
            if (hungryTimer <= 0)
            {
                GameController.Instance.lootJournal.AddText(hungryText, true);
                hungryTimer = hungryTime;
            }
        }
        barFulness.SetCurrent((int)fulnessCurrent);
    }

    public void UpdateWarm()
    {
        warmcurrent = Mathf.Clamp(warmcurrent, 0, warmmax);
        // Same timing as hunger, with warmModifier as the threshold and warmTime as the repeat
        // interval.
        if (warmcurrent < (warmModifier * warmmax)){
            warmTimer -= Time.fixedDeltaTime;
            if (warmTimer <= 0)
            {
                GameController.Instance.lootJournal.AddText(warmText, true);
                warmTimer = warmTime;
            }
        }
        barWarm.SetCurrent((int)warmcurrent);
    }

    public void UpdateOxygen()
    {
        oxygenCurrent = Mathf.Clamp(oxygenCurrent, 0, oxygenMax);
        barOxygen.SetCurrent((int)oxygenCurrent);
    }

    public void UpdateWater()
    {
        waterCurrent = Mathf.Clamp(waterCurrent, 0, waterMax);
        if (barWater != null)
            barWater.SetCurrent((int)waterCurrent);
    }

    public void ChangeHealth(float amount)
    {
        // An amount of exactly 0 triggers neither flash.
        if (amount < 0)
        {
            redEffectAnimator.SetTrigger("AnimateRed");
        }
        else if (amount > 0)
        {
            redEffectAnimator.SetTrigger("AnimateGreen");
        }

        healthCurrent += amount;
        UpdateHealth();
    }

    public void ChangeEnergy(float amount)
    {
        if (useEnergy)
        {
            energyCurrent += amount;
            UpdateEnergy();
        }
    }

    public void UpdateWeaponBullet()
    {
        int bulletsInMag = wc.weapons[numberofweapon].bulletsInMag;
        // Reserve is magazines times magazine size, so 3 magazines of 30 with 12 loaded reads "12
        // / 90". numberofweapon must be a valid index into wc.weapons.
        int bulletsInReserve = wc.weapons[numberofweapon].bulletsMag * wc.weapons[numberofweapon].bulletsMagSize;
        WeaponStats.text = bulletsInMag.ToString() + " / " + bulletsInReserve.ToString();
    }

    public void ChangeFulness(float amount)
    {
        if (useFulness)
        {
            fulnessCurrent += amount;
            // Unlike UpdateStats, the damage here is the whole amount, not the overshoot: fulness
            // 1 with amount -5 ends at -4 and deals 5 damage. ChangeWarm, ChangeOxygen and
            // ChangeWater follow the same rule.
            if (fulnessCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateFulness();
        }
    }

    public void ChangeWarm(float amount)
    {
        if (useWarm)
        {
            warmcurrent += amount;
            if (warmcurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateWarm();
        }
    }

    public void ChangeOxygen(float amount)
    {
        if (useOxygen)
        {
            oxygenCurrent += amount;
            if (oxygenCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateOxygen();
        }
    }

    public void ChangeWater(float amount)
    {
        if (useWater)
        {
            waterCurrent += amount;
            if (waterCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateWater();
        }
    }
    public void ChangeStats(float health, float energy, float fulness, float oxygen, float water)
    {
        // Each part goes through its own Change method, so disabled stats are skipped and negative
        // results also hurt health.
        ChangeHealth(health);
        ChangeEnergy(energy);
        ChangeFulness(fulness);
        ChangeOxygen(oxygen);
        ChangeWater(water);
    }

    public void ChangeMaxStats(float health, float energy, float warm, float warmCoaf)
    {
        // Only the maxima and WarmResistance change; current values and the bar maxima are left as
        // they are.
        healthMax += health;
        energyMax += energy;
        warmmax += warm;
        WarmResistance += warmCoaf;
    }

}
