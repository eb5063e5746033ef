using UnityEngine;

public class VehicleMovement : MonoBehaviour {

    public AudioClip VehicleSound;
    GameObject Player;
    bool WasInHornRange;
	// Use this for initialization
	void Awake () 
    {
        Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
        // Moves 3 units per second, the 0.1 units a frame it had at the 30 frames a second that
        // phones run at by default. A paused game (timeScale 0) stops it.
        gameObject.transform.Translate(Vector3.forward * 3 * Time.deltaTime);
        bool wasInHornRange = WasInHornRange;
        WasInHornRange = false;
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            // Plays the clip once each time the vehicle comes within 0 to 10 units ahead in z and 0
            // to 2 units to the player's right, not again while it stays there.
            if (gameObject.transform.position.z - Player.transform.position.z < 10 && gameObject.transform.position.z > Player.transform.position.z)
            {
                if (gameObject.transform.position.x - Player.transform.position.x > 0)
                {
                    if (gameObject.transform.position.x - Player.transform.position.x < 2)
                    {
                        WasInHornRange = true;
                        if (!wasInHornRange)
                        {
                            this.gameObject.GetComponent<AudioSource>().PlayOneShot(VehicleSound);
                        }
                    }
                }
            }
        }
	}
}
