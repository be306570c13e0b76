/*
 * Shows a panel with a price and hides it again; the opening animation plays only when an
 * Animation component sits on the same object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NoMoneyWindow : MonoBehaviour
{
    private static NoMoneyWindow _instance;
    public bool opened;
    public int priceValue;

    [Header("References")]
    public GameObject panel;
    public Text priceText;

    /// <summary>
    /// Unlike the other singletons here, nothing is created, so this returns null when the scene
    /// has no such window.
    /// </summary>
    public static NoMoneyWindow Instance
    {
        get
        {
            if (_instance == null)
            {
                // if the singleton hasn't been initialized yet
                _instance = FindObjectOfType<NoMoneyWindow>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Watching an ad only closes the panel here.
    /// </summary>
    public void AfterWatchADS()
    {
        CloseWindow();
    }

    public void OpenWindow(int price)
    {
        OpenWindow(null, price);
    }

    public void OpenWindow(UnityAction after, int price)
    {
        opened = true;
        priceValue = price;
        priceText.text = price.ToString();
        panel.SetActive(true);
        if (GetComponent<Animation>())
            GetComponent<Animation>().Play();
    }

    public void CloseWindow()
    {
        panel.SetActive(false);
    }

    void OnEnable()
    {
    }

    void Update()
    {
    }
}
