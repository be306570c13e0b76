/*
 * Counts kills of two bot kinds, stores every counter in PlayerPrefs, and spawns a boss of the
 * matching kind each time MissionCountBoss kills of that kind build up. Bosses spawned but not yet
 * killed are kept as BossAgressiveBeforeSave and BossFleeBeforeSave, so Start recreates them after
 * a reload, and AgressiveBoss or FleeBoss take them off again. The shared predator flag tells
 * SpawnBoss which prefab to use and is set right before each call. Update copies the counters into
 * the UI texts and hides the highlight images tMax unscaled seconds after one appeared.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionController : MonoBehaviour
{
    private static MissionController _instance;
    [Header("Боты")]

    public int CountAgressive;
    public int CountFlee;

    /// <summary>
    /// Highest counts seen this session; a kill that goes above them shows the matching image.
    /// </summary>
    int CountAgressiveMax;
    int CountFleeMax;

    public int CountAgressiveBoss;
    public int CountFleeBoss;
    public int BossAgressiveBeforeSave;
    public int BossFleeBeforeSave;
    public GameObject AgressiveImage;
    public GameObject FleeImage;

    public Transform Mapa;

    public Text txtAgressive;
    public Text txtFlee;

    public GameObject AgressiveBossImage;
    public GameObject FleeBossImage;

    public Text txtBossAgressive;
    public Text txtBossFlee;
    
    public bool isTime; //анимация при обновлении рекорда

    public int MissionCountBoss; //Количество каждой существ для появления босса
    float t; //Для отсчёта таймера

    public bool predator;
    public float tMax;
    public GameObject[] spawnPoints; //Массив точек для спавна босса

    public GameObject botBossPredator;
    public GameObject botBossHerbivory;
    public GameObject map;
    public GameObject g;

    public int currentBossPredator; 
    public int currentBossFlee;

    /// <summary>
    /// Same lazy lookup as MissionCheck.Instance: cached, found in the scene, or created.
    /// </summary>
    public static MissionController Instance
    {
        get
        {
            if (_instance == null)
            {
                // if the singleton hasn't been initialized yet
                _instance = FindObjectOfType<MissionController>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("MissionController");
                    _instance = go.AddComponent<MissionController>();
                }
            }

            return _instance;
        }
    }
    //инициализация счетчиков
    private void Start()
    {
        BossAgressiveBeforeSave = !PlayerPrefs.HasKey("BossAgrBfSave") ? 0 : PlayerPrefs.GetInt("BossAgrBfSave");
        BossFleeBeforeSave = !PlayerPrefs.HasKey("BossFlBfSave") ? 0 : PlayerPrefs.GetInt("BossFlBfSave");
        CountFlee = !PlayerPrefs.HasKey("FleeCnt") ? 0 : PlayerPrefs.GetInt("FleeCnt");
        CountAgressive = !PlayerPrefs.HasKey("AgresCnt") ? 0 : PlayerPrefs.GetInt("AgresCnt");
        CountAgressiveBoss = !PlayerPrefs.HasKey("CntAgrBot") ? 0 : PlayerPrefs.GetInt("CntAgrBot");
        CountFleeBoss = !PlayerPrefs.HasKey("CntFlBot") ? 0 : PlayerPrefs.GetInt("CntFlBot");

        // Restores progress toward the next boss from the totals. For example, MissionCountBoss 5
        // and CountFlee 12 give 2, so three more flee kills spawn a boss. MissionCountBoss must be
        // nonzero, because integer % by zero throws.
        currentBossFlee = CountFlee % MissionCountBoss;
        currentBossPredator = CountAgressive % MissionCountBoss;

        if (BossAgressiveBeforeSave > 0)
        {
            // predator is set on every pass because the predator branch of SpawnBoss clears it.
            for(int i = 0; i < BossAgressiveBeforeSave; i++)
            {
                predator = true;
                SpawnBoss();
            }
        }


        if (BossFleeBeforeSave > 0)
        {
            for (int i = 0; i < BossFleeBeforeSave; i++)
            {
                predator = false;
                SpawnBoss();
            }

        }

        // Starting the maxima at the loaded counts means only kills made after loading can show
        // the record images.
        CountFleeMax = CountFlee;
        CountAgressiveMax = CountAgressive;

        isTime = false;
        t = tMax;
    }

    // создаёт босса в одной из точек
    public void SpawnBoss()
    {
        // Integer Range excludes the upper bound, so any point can be chosen. The bot is lifted
        // one unit and given a random yaw of 0 to 358 degrees.
        int point = Random.Range(0, spawnPoints.Length); //в какой точке спавним

        if (predator)
        {
            g = Instantiate(botBossPredator, spawnPoints[point].transform.position + Vector3.up, 
                Quaternion.Euler(new Vector3(0, Random.Range(0,359), 0)));
            // Registers the predator boss with MapaCreatePoints so it appears on the map.
            MapaCreatePoints.Instance.CreatePoint(g);

            predator = false;

            

        }
        else
        {
            g = Instantiate(botBossHerbivory, spawnPoints[point].transform.position + Vector3.up, Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0))); //спавнишь
            // The other boss gets its own map marker: a map prefab whose MapaBossPosition follows
            // the boss transform, parented under Mapa.
            GameObject map1 = Instantiate(map);
            map1.GetComponent<MapaBossPosition>().BotTrp = g.transform;
            map1.transform.parent = Mapa;
        }
    }

    //Вызывать при уничтожении травоядного/убегающего бота 
    public void AgressiveBots()
    {
        CountAgressive++;
        PlayerPrefs.SetInt("AgresCnt", CountAgressive);
        predator = true;
        // Counts kills since the last predator boss. It is compared with ==, so it is reset to 0
        // at each spawn.
        currentBossPredator++; //растёт количество хищников
        if (currentBossPredator == MissionCountBoss) //при достижении указанного значения спавнит и обнуляет
        {
            // The pending count is saved before spawning, so a boss still alive when the game
            // closes is recreated by Start.
            BossAgressiveBeforeSave++; //сохраняет, что надо заспавнить хищник
            PlayerPrefs.SetInt("BossAgrBfSave", BossAgressiveBeforeSave);
            currentBossPredator = 0;
            SpawnBoss();
        }

        // A new record while the timer is already running doesn't restart t, so this image hides
        // when the earlier countdown ends.
        if(CountAgressive > CountAgressiveMax)
        {
            CountAgressiveMax = CountAgressive;
            isTime = true;
            AgressiveImage.SetActive(true);
        }


    }

    //Аналогично для хищника, наоборот
    public void FleeBots()
    {
        CountFlee++;
        PlayerPrefs.SetInt("FleeCnt", CountFlee);
        predator = false;
        currentBossFlee++;
        if (currentBossFlee == MissionCountBoss)
        {
            BossFleeBeforeSave++;
            PlayerPrefs.SetInt("BossFlBfSave", BossFleeBeforeSave);
            currentBossFlee = 0;
            SpawnBoss();
        }

        if (CountFlee > CountFleeMax)
        {
            CountFleeMax = CountFlee;
            isTime = true;
            FleeImage.SetActive(true);
        }

    }

    /// <summary>
    /// Called when a predator boss dies: it counts the kill, shows its image, and removes one
    /// pending boss so Start won't recreate it.
    /// </summary>
    public void AgressiveBoss()
    {
        CountAgressiveBoss++;
        isTime = true;
        AgressiveBossImage.SetActive(true);
        BossAgressiveBeforeSave--;
        PlayerPrefs.SetInt("BossAgrBfSave", BossAgressiveBeforeSave);
        PlayerPrefs.SetInt("CntAgrBot", CountAgressiveBoss);

    }

    public void FleeBoss()
    {
        CountFleeBoss++;
        isTime = true;
        FleeBossImage.SetActive(true);
        BossFleeBeforeSave--;
        PlayerPrefs.SetInt("BossFlBfSave", BossFleeBeforeSave);
        PlayerPrefs.SetInt("CntFlBot", CountFleeBoss);


    }


    private void Update()
    {
        
        //Обновление картинок в реальный интерфейс
        txtAgressive.text = " " + CountAgressive;
        txtFlee.text = " " + CountFlee;
        txtBossAgressive.text = " " + CountAgressiveBoss;
        txtBossFlee.text = " " + CountFleeBoss;


        //Убираем картинки по истечении таймера
        if (isTime)
        {
            t -= Time.unscaledDeltaTime; //от игры не зависит
        }

        // When the countdown ends, all four images hide together and t is refilled for the next
        // record.
        if(t <= 0)
        {
            AgressiveImage.SetActive(false);
            FleeImage.SetActive(false);
            AgressiveBossImage.SetActive(false);
            FleeBossImage.SetActive(false);
            isTime = false;
            t = tMax;
        }

        
    }
    


}
