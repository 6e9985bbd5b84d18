/*
 * Keeps one persistent MyGameManager across scene loads, so the selected level, bike, win state
 * and sound flag survive scene changes. Later copies are destroyed.
 */
using UnityEngine;

public class MyGameManager : MonoBehaviour
{

    public static MyGameManager instance = null;
    public int level_Selected;
    public int BikeSelected;
    public int Win;
    public int sound; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
            if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        sound = 1;
    }
}
