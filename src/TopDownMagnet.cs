using UnityEngine;

/// <summary>
/// Pulls bodies inside its trigger toward it while switched on, with force falling off with the
/// square of the distance.
/// </summary>
public class TopDownMagnet : MonoBehaviour {

    private bool sw;
    AudioSource[] audioComp;

    private const int STATE_ON = 1;
    private const int STATE_OFF = 0;
    private const int FORCE_CONST = 100;

    public float force = 10;
    public float fixDistance = 11;

	// Use this for initialization
	void Start () {
        sw = false;
        audioComp = GetComponents<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ToggleSwitch() {
        if(sw) {
            sw = false;
            audioComp[1].Play();
        } else if (!sw){
            sw = true;
            audioComp[0].Play();
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (sw) {
            // One already inside when the switch turns on is told in OnTriggerStay2D.
            col.SendMessage("SetMagnetics", true);
        }
    }

    void OnTriggerStay2D(Collider2D col) {
        if (sw) {
            col.SendMessage("SetMagnetics", true);
            float distance = Vector3.Distance(this.transform.position, col.transform.position);
            Vector3 forceDirection = (this.transform.position - col.transform.position).normalized;            
            // Inverse square pull, e.g. force 10 at distance 2 gives 10*100/4 = 250. It grows
            // without bound as distance nears 0.
            Vector3 attract = force * FORCE_CONST * forceDirection / (distance * distance);
            col.gameObject.rigidbody2D.AddForce(attract);
        } else if (!sw) {
            col.SendMessage("SetMagnetics", false);
        }
    }
}
