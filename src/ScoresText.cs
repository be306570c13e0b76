/*
 * Writes GameController's score into the Text on the same object every frame; the Text is looked
 * up once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoresText : MonoBehaviour
{
    Text txt;

    void Awake()
    {
        txt = GetComponent<Text>();
    }

    void Update()
    {
        UpdateScores();
    }

    public void UpdateScores()
    {
        txt.text = GameController.Instance.scores.ToString();
    }
}
