/*
 * Places each mission object at a randomly picked spawn point of its own group, then loads the
 * count of collected pieces from PlayerPrefs. Once that count reaches encountersNeed, Update calls
 * LoadBoss every frame, and the first time the player comes within 100 units of BossLocation one
 * random boss prefab is spawned and Lock is hidden. Other scripts reach it through the lazy
 * Instance, raise encounters, and set Win and GameLvl. WinSave writes the scores and level back to
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionCheck : MonoBehaviour
{
    private static MissionCheck _instance;
    public GameObject[] spawnobjects;
    public GameObject[] spawnPoints;
    public int[] pointCount;

    public GameObject[] Boss; //префаб босса
    public GameObject BossLocation; //Локация для босса
    public bool[] spawnsFree; //Свободные и занятые точки для спавна

    public Text missionText;
    public Text currentLvl;
    public GameObject boss;

    public GameObject Lock;
    public int encounters; //сколько найдено
    public int encountersNeed; //сколько требуется
    public bool spawn;
    public GameObject WinScreen;
    public int GameLvl;
    public bool Win;

    /// <summary>
    /// Returns the cached instance, else the first one found in the scene, else a new GameObject
    /// with the component added, so callers get a component even when none was placed in the scene.
    /// </summary>
    public static MissionCheck Instance
    {
        get
        {
            if (_instance == null)
            {
                // if the singleton hasn't been initialized yet
                _instance = FindObjectOfType<MissionCheck>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("MissionCheck");
                    _instance = go.AddComponent<MissionCheck>();
                }
            }

            return _instance;
        }
    }

    void Start()
    {
        RespawnMissionObj();
        encounters = PlayerPrefs.GetInt("Encounter", 0);
        GameLvl = PlayerPrefs.GetInt("GameLVL", 1);
    }

    public void WinSave()
    {
        PlayerPrefs.SetInt("scores", GameController.Instance.scores);
        PlayerPrefs.SetInt("playerXP", GameController.Instance.playerXP);
        PlayerPrefs.SetInt("playerLVL", GameController.Instance.playerLVL);
        PlayerPrefs.SetInt("GameLVL", GameLvl);
    }

    /// <summary>
    /// spawnPoints is read as consecutive groups whose sizes are in pointCount, and group g's
    /// object goes to spawnobjects[g]. Each point gets a 49% chance, since Range yields 0..99 and
    /// only 51..99 pass, and the group's last point is used if none before it was picked. After
    /// placing, the index jumps to the group's last point and the increments at the bottom land on
    /// the next group's first point. Example: pointCount {3,2} with a pick at index 1 gives
    /// 1-1+3-1=2, then 3, the start of group 1.
    /// </summary>
    public void RespawnMissionObj()
    {
        int countOfMissions = 0;
        int countOfPoints = 0;
        for (int i=0; i < pointCount.Length; i++)
        {
            countOfPoints += pointCount[i];
        }
        spawnsFree = new bool[countOfPoints];

        int groupIndex = 0;
        int spawnPointIndex = 0;
        int pointInGroup = 0;
        // Places one object per group until encountersNeed are placed, so encountersNeed must not
        // exceed pointCount.Length or spawnobjects.Length, or the arrays are indexed past their
        // ends.
        while (countOfMissions<encountersNeed)
        {
            if (Random.Range(0,100) > 50)
            {
                spawnobjects[groupIndex].transform.position = spawnPoints[spawnPointIndex].transform.position;
                groupIndex++;
                countOfMissions++;
                spawnPointIndex=spawnPointIndex-pointInGroup;
                spawnPointIndex = spawnPointIndex + pointCount[groupIndex - 1] - 1;
                pointInGroup=-1;
            }
            else if (pointInGroup == pointCount[groupIndex] - 1)
            {
                spawnobjects[groupIndex].transform.position = spawnPoints[spawnPointIndex].transform.position;
                groupIndex++;
                countOfMissions++;
                spawnPointIndex = spawnPointIndex - pointInGroup;
                spawnPointIndex = spawnPointIndex + pointCount[groupIndex - 1] - 1;
                pointInGroup = -1;
            }
            pointInGroup++;
            spawnPointIndex++;
        }
    }

    public void SaveMission()
    {

    }

    public void LoadBoss()
    {
        missionText.text = "Find the treasure";
        if (boss.activeSelf == false)
        {
            boss.SetActive(true);
        }
        // spawn lets the boss appear at most once, even though Update keeps calling LoadBoss while
        // the counts match.
        if (spawn == false) {
            if ((GameController.Instance.playerController.gameObject.transform.position - BossLocation.transform.position).magnitude < 100)
            {
                Instantiate(Boss[Random.RandomRange(0, Boss.Length)], BossLocation.transform.position, Quaternion.identity);
                Lock.SetActive(false);
                spawn = true;
            }
        }
    }
    
    void Update()
    {
        
        // Exact equality, so the boss phase runs only while encounters equals encountersNeed.
        if (encounters == encountersNeed)
        {
            LoadBoss();
        }
	}
}
