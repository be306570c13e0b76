/*
 * A collectible map piece that bobs in place and stays hidden on later runs once its PlayerPrefs
 * key is saved. When the player picks it up, it raises and stores MissionCheck's encounter count,
 * then destroys itself.
 */
using UnityEngine;

public class PartOfMap : MonoBehaviour
{
    public int iPart;
    public GameObject mapa;
    public GameObject partmapa;
    public AudioSource coin;
    float t;
    float vy;

    

    private void Awake()
    {
        vy = transform.position.y;
        if (PlayerPrefs.HasKey("Mapa" + iPart.ToString()))
        {
            this.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        t += Time.deltaTime;
        // Bobs 0.15 units around the starting height, one cycle about every 0.9 seconds (2π/7).
        transform.position = new Vector3(transform.position.x, vy + Mathf.Sin(t*7) * 0.15f, transform.position.z); 
    }
    //При подборе открывает карту, увеличивает счёт, сохраняет предмет, уничтожает объект
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            coin.Play();
            mapa.SetActive(true);
            MissionCheck.Instance.encounters++;
            PlayerPrefs.SetInt("Encounter", MissionCheck.Instance.encounters);
            PlayerPrefs.SetInt("Mapa"+iPart.ToString(), 1);
            partmapa.SetActive(false);
            Destroy(gameObject);
        }
                
    }
}
