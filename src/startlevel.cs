/*
 * At scene start, activates the level object that matches the saved level. It uses index level
 * minus 1, so level 1 maps to Level[0].
 */
using UnityEngine;

public class startlevel : MonoBehaviour
{
    public GameObject [] Level;
    // Start is called before the first frame update
    void Start()
    {
        print("level " + PlayerPrefs.GetInt("level"));
        for (int i = 0; i <=Level.Length; i++)
        {
            // Only saved levels 1 to 15 activate anything. An unsaved or out-of-range value leaves
            // every level object inactive.
            if (PlayerPrefs.GetInt("level") == 1|| PlayerPrefs.GetInt("level") == 2 || PlayerPrefs.GetInt("level") == 3 || PlayerPrefs.GetInt("level")  == 4 || PlayerPrefs.GetInt("level") == 5 || PlayerPrefs.GetInt("level") == 6 || PlayerPrefs.GetInt("level") == 7 || PlayerPrefs.GetInt("level") == 8 || PlayerPrefs.GetInt("level") == 9 || PlayerPrefs.GetInt("level") == 10 || PlayerPrefs.GetInt("level") == 11 || PlayerPrefs.GetInt("level") == 12 || PlayerPrefs.GetInt("level") == 13 || PlayerPrefs.GetInt("level") == 14 || PlayerPrefs.GetInt("level") == 15)
            {
                Level[PlayerPrefs.GetInt("level") -  1].SetActive(true);
            }
        }       
    }

    private void Awake()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
