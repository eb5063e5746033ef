/*
 * Level select screen. It shows the saved coin total, positions the plane scrollbar from the saved
 * plane choice, slides the displayed plane sideways on Next and Prev, and stores the chosen plane
 * in PlayerPrefs before the game scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GcSelectLevel : MonoBehaviour {

    public GameObject[] AirPlanes;
    GameObject PlayerPlane;
    bool PlaneNext;
    bool PlanePrev;
    Scrollbar ScrollBar;

    private Text Text_TotalCoins;
    void Awake()
    {
        PlayerPlane = GameObject.FindGameObjectWithTag("Plane");
        ScrollBar = GameObject.Find("Scrollbar").GetComponent<Scrollbar>();
        Text_TotalCoins = GameObject.Find("Text_TotalCoins").GetComponent<Text>();
        Text_TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        // Planes 1 to 4 map to scrollbar steps of about a third: 1 is 0, 2 is 0.33, 3 is 0.66 and
        // 4 is 1. Any other value, including a missing key read as 0, leaves the scrollbar where
        // the scene set it.
        if (PlayerPrefs.GetInt("CurrentPlayerPlane") == 1)
        {
            ScrollBar.value = 0;
        }
        else if(PlayerPrefs.GetInt("CurrentPlayerPlane") == 2) 
        {
            ScrollBar.value = 0.33f;
        }
        else if (PlayerPrefs.GetInt("CurrentPlayerPlane") == 3)
        {
            ScrollBar.value = 0.66f;
        }
        else if (PlayerPrefs.GetInt("CurrentPlayerPlane") == 4)
        {
            ScrollBar.value = 1f;
        }

    }
    void Update()
    {
        // The flags stay set after a press, so the plane keeps moving at 15 units per second,
        // independent of frame rate, until the other button reverses it.
        if (PlaneNext)
        {
            PlayerPlane.transform.position = new Vector3(PlayerPlane.transform.position.x + 15 * Time.deltaTime, PlayerPlane.transform.position.y, PlayerPlane.transform.position.z);
        }
        if (PlanePrev)
        {
            PlayerPlane.transform.position = new Vector3(PlayerPlane.transform.position.x - 15 * Time.deltaTime, PlayerPlane.transform.position.y, PlayerPlane.transform.position.z);
        }
    }

    public void FncBtnPress(Button button)
    {
        // Matches on the GameObject name of the button passed in, so a renamed button falls
        // through every case and does nothing.
        switch (button.name)
        {
            case "Button_StartGame":
                Application.LoadLevel("S1_CityToy");
                break;
            case "Button_Back":
                Application.LoadLevel("S0_MainMenu");
                break;
            case "Button_NextPlane":
                PlaneNext = true;
                PlanePrev = false;
                Debug.Log("Plane Should Move Forward");
                break;
            case "Button_PrevPlane":
                PlaneNext = false;
                PlanePrev = true;
                Debug.Log("Plane Should Move Back");
                break;
            case "Button_Airplane1":
                PlayerPrefs.SetInt("CurrentPlayerPlane", 1);
                PlayerPrefs.SetFloat("AirPlane1_Speed", 100);
                break;
            case "Button_Airplane2":
                PlayerPrefs.SetInt("CurrentPlayerPlane", 2);

                break;
            case "Button_Airplane3":
                PlayerPrefs.SetInt("CurrentPlayerPlane", 3);

                break;
            case "Button_Airplane4":
                PlayerPrefs.SetInt("CurrentPlayerPlane", 4);
                break;
        }
    }
}
