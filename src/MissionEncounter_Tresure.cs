/*
 * When the Player-tagged collider touches it, marks the mission won, shows the win screen, pauses,
 * adds 5000 points and raises GameLvl, which stays in memory until MissionCheck.WinSave stores it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionEncounter_Tresure : MonoBehaviour
{

    void Start()
    {

    }

    // Триггер победы в игре
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MissionCheck.Instance.Win = true;
            MissionCheck.Instance.WinScreen.SetActive(true);
            GameController.Instance.SetPause(true);
            GameController.Instance.scores += 5000;
            MissionCheck.Instance.GameLvl++;
        }
    }
}
