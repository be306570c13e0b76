/*
 * Each frame shows both buttons while any object in menu is active, and hides them when none is.
 */
using UnityEngine;

public class ShowHideUrls : MonoBehaviour
{
    public GameObject[] menu;
    public GameObject btn1;
    public GameObject btn2;


    bool anyMenuShown = false;

    void Update()
    {
        // activeSelf reads each object's own flag, so a menu under an inactive parent still counts
        // as shown. The checks below skip SetActive calls that would change nothing.
        anyMenuShown = false;
        foreach (GameObject menuObject in menu)
        {
            if (menuObject.activeSelf)
                anyMenuShown = true;
        }
        if (anyMenuShown)
        {
            if (!btn1.activeSelf)
                btn1.SetActive(true);
            if (!btn2.activeSelf)
                btn2.SetActive(true);
        }
        else
        {
            if (btn1.activeSelf)
                btn1.SetActive(false);
            if (btn2.activeSelf)
                btn2.SetActive(false);
        }
        
    }
}
