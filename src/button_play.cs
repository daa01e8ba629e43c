using UnityEngine;

public class button_play : MonoBehaviour
{
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Loads game_test as a single scene, unloading the current one.
    /// </summary>
    void OnMouseDown()
    {
        print("abc");
        Application.LoadLevel("game_test");
    }

}
