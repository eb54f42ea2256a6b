/*
 * Ends the level as a win when an object tagged Player enters this trigger, through the scene's
 * game menu.
 */
using UnityEngine;

public class Finish : MonoBehaviour {

    private GameMenuScript GM;

    void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            GM.win();
        }
       
    }

    void Start ()
    {
        GM =  FindObjectOfType<GameMenuScript>();
    }
	
	
}
