/*
 * Repositions this object in two scenes. On the level select screen it slides at 30 units per
 * second and wraps from x below -3000 back to x 1000. In the city scene it leapfrogs 540 units
 * ahead of the player and switches on a street-light group.
 */
using UnityEngine;

public class EnvironmentSpawner : MonoBehaviour {

    GameObject Player;
    GameObject StreetLights1;

    void Awake()
    {
        if (Application.loadedLevelName == "S1_CityToy")
        {
            // Found in Awake because Find cannot see inactive objects, and Start disables it.
            StreetLights1 = GameObject.Find("StreetLightsCentreLine_1");
        }
    }
	// Use this for initialization
	void Start () {
        if (Application.loadedLevelName == "S1_CityToy")
        {
            Player = GameObject.FindGameObjectWithTag("Player");
            StreetLights1.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Application.loadedLevelName == "S0_SelectLevel")
        {
            gameObject.transform.Translate(Vector3.back * 30 * Time.deltaTime);
            if (gameObject.transform.position.x < -3000)
            {
                gameObject.transform.position = new Vector3(1000, 0, 0);
            }
        }
        if (Application.loadedLevelName == "S1_CityToy")
        {
            if (GameObject.FindGameObjectWithTag("Player"))
            {
                // Example: with this object at z 540, the lights come on once the player passes z
                // 270.
                if (Player.transform.position.z > gameObject.transform.position.z / 2)
                {
                    StreetLights1.SetActive(true);
                }

                // Example: with this object at z 0, a player at z 151 moves it to z 540.
                if (gameObject.transform.position.z + 150 < Player.transform.position.z)
                {
                    gameObject.transform.position = new Vector3(
                        0, 0, transform.position.z + 540);
                }
            }
        }
	}
}
