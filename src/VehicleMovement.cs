using UnityEngine;

public class VehicleMovement : MonoBehaviour {

    public AudioClip VehicleSound;
    GameObject Player;
	// Use this for initialization
	void Awake () 
    {
        Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
        // Moves a fixed 0.1 units per frame, not scaled by deltaTime, so speed follows the frame
        // rate.
        gameObject.transform.Translate(Vector3.forward * 0.1f);
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            // Plays the clip on every frame the vehicle is less than 10 units ahead in z (any
            // amount behind also counts) and 0 to 2 units to the player's right.
            if (gameObject.transform.position.z - Player.transform.position.z < 10)
            {
                if (gameObject.transform.position.x - Player.transform.position.x > 0)
                {
                    if (gameObject.transform.position.x - Player.transform.position.x < 2)
                    {
                        this.gameObject.GetComponent<AudioSource>().PlayOneShot(VehicleSound);
                    }
                }
            }
        }
	}
}
