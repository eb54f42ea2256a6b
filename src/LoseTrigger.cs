/*
 * Ends the level as a loss when an object tagged Player enters this trigger, looking up the game
 * menu at each hit.
 */
using UnityEngine;

public class LoseTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            GameMenuScript GM = FindObjectOfType<GameMenuScript>();
            GM.lose();
        }

    }
	
	
}
