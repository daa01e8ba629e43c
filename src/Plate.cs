/*
 * Tells the object named Player whether it is on this plate, sending SetGround true when a
 * collider named Player enters the trigger and false when it leaves.
 */
using UnityEngine;

public class Plate : MonoBehaviour {
    GameObject player;

    // Use this for initialization
    void Awake () {
        player = GameObject.Find("Player");
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name == "Player")
        {
            player.SendMessage("SetGround",true);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.name == "Player")
        {
            player.SendMessage("SetGround", false);
        }
    }
}
