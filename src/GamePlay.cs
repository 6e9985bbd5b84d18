/*
 * Sets up a gameplay scene from saved preferences. Awake applies the sound setting and picks the
 * first environment (with a chance of fog and rain) for levels 1 to 7, or the snow environment and
 * skybox otherwise. It then activates the selected bike at its start point and hands it to the
 * camera. Start restores the time scale, moves the destination to the level's marker and schedules
 * a bottom banner ad after 20 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlay : MonoBehaviour
{
    public GameObject[] PlayerBike;
    public GameObject[] PlayerPos;

    public GameObject[] DestinationPosition;
    public GameObject Snow;

    public GameObject panel_Fail;
    public GameObject Destination;
    public GameObject EnvironmentOne;
    public GameObject EnvironmentTwo;
    public GameObject Rain;
    public AudioSource btnsound;
    public Material SnowSky;

    int count=0;

    void Start()
    {
        // Time scale persists across scene loads, and the pause, fail and complete screens set it
        // to 0, so it is reset here.
        Time.timeScale = 1f;
        Invoke("showBanner", 20f);
        // Each pass overwrites the position, so only the last one counts. With level 3 the
        // destination ends on DestinationPosition[2]; with level 0 it stays put.
        for (int i = 0; i < PlayerPrefs.GetInt("level"); i++)
        {

            Destination.transform.position = DestinationPosition[i].transform.position;
        }

    }

    private void Awake()
    {
        // Sound is read as 0 for muted or 1 for full volume; any other value leaves the listener
        // volume unchanged.
        if (MyGameManager.instance.sound == 0)
        {
            AudioListener.volume = 0f;
        }

        if (MyGameManager.instance.sound == 1)
        {
            AudioListener.volume = 1f;
        }
        if (PlayerPrefs.GetInt("level") == 1 || PlayerPrefs.GetInt("level") == 2 || PlayerPrefs.GetInt("level") == 3 || PlayerPrefs.GetInt("level") == 4 || PlayerPrefs.GetInt("level") == 5 || PlayerPrefs.GetInt("level") == 6 || PlayerPrefs.GetInt("level") == 7)
        {
            EnvironmentOne.SetActive(true);
            EnvironmentTwo.SetActive(false);
            Snow.SetActive(false);
            // Integer Random.Range excludes its upper bound, so n is 0 to 4, and fog with rain
            // comes on for 1 or 3.
            int n = Random.Range(0, 5);
            if (n == 1 || n == 3 || n == 5)
            {
                RenderSettings.fog = true;
                Rain.SetActive(true);
            }
            else
            {
                RenderSettings.fog = false;
            }
        }


        else
        {
            EnvironmentOne.SetActive(false);
            EnvironmentTwo.SetActive(true);
            Snow.SetActive(true);
            RenderSettings.skybox = SnowSky;

        }

        // This runs in Awake so the camera's player is set before the camera's own Start computes
        // its offset from it.
        Func_BikeApply();
    }

    void Update()
    {
       
    }
    void showBanner()
    {
        AdsManager.Instance.ShowBannerAtBottom();
    }

	void Func_BikeApply()
	 {
		 // Selections 0 and 1 both use PlayerBike[0], and 2 to 5 use entries 1 to 4. Any other
		 // value activates no bike. Each loop leaves the bike on PlayerPos[level - 1].
		 if(MyGameManager.instance.BikeSelected == 0)
		 {
			 for(int  i=0;i<PlayerPrefs.GetInt("level");i++)
			 {
			   PlayerBike[0].transform.position = PlayerPos[i].transform.position;
			 }
			 PlayerBike[0].SetActive(true);
			 GameObject.Find("Camera").GetComponent<CameraController>().player = PlayerBike[0];
		 }
		 if(MyGameManager.instance.BikeSelected == 1){
			  for(int  i=0;i<PlayerPrefs.GetInt("level");i++)
			 {
			   PlayerBike[0].transform.position = PlayerPos[i].transform.position;
			 }
			 PlayerBike[0].SetActive(true);
			 GameObject.Find("Camera").GetComponent<CameraController>().player = PlayerBike[0];
		 }
		  if(MyGameManager.instance.BikeSelected == 2){
			   for(int  i=0;i<PlayerPrefs.GetInt("level");i++)
			 {
			   PlayerBike[1].transform.position = PlayerPos[i].transform.position;
			 }
			 PlayerBike[1].SetActive(true);
			 GameObject.Find("Camera").GetComponent<CameraController>().player = PlayerBike[1];
		 }
		   if(MyGameManager.instance.BikeSelected == 3){
			      for(int  i=0;i<PlayerPrefs.GetInt("level");i++)
			 {
			   PlayerBike[2].transform.position = PlayerPos[i].transform.position;
			 }
			 PlayerBike[2].SetActive(true);
			 GameObject.Find("Camera").GetComponent<CameraController>().player = PlayerBike[2];
		 }
		    if(MyGameManager.instance.BikeSelected == 4){
			      for(int  i=0;i<PlayerPrefs.GetInt("level");i++)
			 {
			   PlayerBike[3].transform.position = PlayerPos[i].transform.position;
			 }
			 PlayerBike[3].SetActive(true);
			 GameObject.Find("Camera").GetComponent<CameraController>().player = PlayerBike[3];
		 }
		    if(MyGameManager.instance.BikeSelected == 5){
			      for(int  i=0;i<PlayerPrefs.GetInt("level");i++)
			 {
			   PlayerBike[4].transform.position = PlayerPos[i].transform.position;
			 }
			 PlayerBike[4].SetActive(true);
			 GameObject.Find("Camera").GetComponent<CameraController>().player = PlayerBike[4];
		 }
	 }
}
