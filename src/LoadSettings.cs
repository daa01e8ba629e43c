using UnityEngine;

public class LoadSettings : MonoBehaviour {


    private DataBaseV2 mydb;
    private GameObject userCheck;

	// Use this for initialization
	void Start () {
        mydb = new DataBaseV2();
        
        SoundSetting();
        mydb.Close();

    }

    void SoundSetting()
    {
        // Stored sound level becomes the global listener volume for every source.
        AudioListener.volume = mydb.GetSound();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
