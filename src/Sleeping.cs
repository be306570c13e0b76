/*
 * Lets the player sleep at a trigger zone: entering it shows the sleep button, and Sleeeep starts
 * a six-second fade through black. At the first fully black frame the day clock advances by 0.3
 * and health and energy refill to their maxima. Awake takes all references from GameController,
 * overwriting whatever the inspector held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Sleeping : MonoBehaviour
{

    public DayNightSurvival daynight;
    
    public GameObject textSleeping;
    public Image faderBlack1;
    public Image faderBlack2;

    public float timer;
    bool restPending = false;
    float brightness;

    void Awake()
    {
        timer = 0;
        daynight = GameController.Instance.daynight;
        textSleeping = GameController.Instance.textSleeping;
        faderBlack1 = GameController.Instance.faderBlack1;
        faderBlack2 = GameController.Instance.faderBlack2;
        
    }

    //Сон
    public void Sleeeep()
    {
        // Six seconds matches the fade curve in Update, whose black span lies between 4 and 2.
        timer = 6;
        textSleeping.SetActive(true);
        // Joystick and sleep button stay hidden until Update finishes the timer and calls ShowJOY.
        GameController.Instance.HideJOY();
        GameController.Instance.btnSleep.SetActive(false);
        restPending = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GameController.Instance.btnSleep.SetActive(true);
        }
    }

    //Зона отклика

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GameController.Instance.btnSleep.SetActive(false);
        }

    }

    void Update()
    {
        if (timer > 0)
        {
            // Scaled deltaTime, so the fade stops while the game is paused.
            timer -= Time.deltaTime;
            // Fade curve: clear from 6 to 5 s, fading to black from 5 to 4, black from 4 to 2,
            // fading back from 2 to 1, then clear. For example, timer 4.5 gives brightness 0.5 and
            // alpha 0.5.
            brightness = Mathf.Abs(timer - 3) - 1;
            if (brightness > 1)
            {
                
                brightness = 1;
            }
            else if (brightness < 0)
            {
                
                brightness = 0;
                // restPending limits the effects to the first black frame, so time is added only once
                // per sleep.
                if (restPending)
                {
                    daynight.AddTime(0.3f);
                    GameController.Instance.playerData.healthCurrent = GameController.Instance.playerData.healthMax;
                    GameController.Instance.playerData.energyCurrent = GameController.Instance.playerData.energyMax;
                    restPending = false;
                }
            }
            faderBlack1.color = new Color(0, 0, 0, 1 - brightness);
            faderBlack2.color = new Color(0, 0, 0, 1 - brightness);
            // On the last frame brightness has already been clamped to 1, so the faders are clear.
            // The timer is set to exactly 0, the joystick returns and the sleep text hides.
            if (timer <= 0)
            {
                timer = 0;
                GameController.Instance.ShowJOY();
                textSleeping.SetActive(false);
            }
        }
    }
}
