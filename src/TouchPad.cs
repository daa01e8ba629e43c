/*
 * Turns touches and left mouse clicks into OnTapDown and OnTapUp messages for objects tagged
 * Switcher. Those objects are collected once in Awake. preTouchList keeps, per touch index, the
 * instance ID last pressed, so a touch that slides off every collider can still release it. Each
 * frame Update handles up to five touches, then the mouse on Windows and macOS players and
 * editors. Screen points are projected onto this object's depth before the 2D point test.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchPad : MonoBehaviour {
    private const int MAX_TOUCH_COUNT = 5;

    private List<GameObject> switcherList;
    private List<int> preTouchList;

	// Use this for initialization
	void Awake () {
        GameObject[] switcherArray = GameObject.FindGameObjectsWithTag("Switcher");
        switcherList = new List<GameObject>(switcherArray);
        preTouchList = new List<int>();
        // Every slot starts at -1, meaning no switcher held.
        for (int i = 0; i < MAX_TOUCH_COUNT; i++) {
            preTouchList.Add(-1);
        }

	}
	
	// Update is called once per frame
	public void Update () {
        for (int i = 0; i < Input.touchCount; ++i) {
            // Touches past the fifth are ignored, matching the five slots in preTouchList.
            if(i >= MAX_TOUCH_COUNT) {
                break;
            }
            // Using this object's screen depth as z makes ScreenToWorldPoint return a point on its
            // plane.
            Vector3 cp = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Vector3 _mp = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, cp.z));
            Collider2D detectedCollider = Physics2D.OverlapPoint(new Vector2(_mp.x, _mp.y));
            if (detectedCollider) {
                // The switcher is identified by the collider the downward raycast from the same
                // point reports, compared with each switcher's GameObject instance ID.
                RaycastHit2D hit = Physics2D.Raycast(_mp, -Vector2.up);
                int hitId = hit.collider.gameObject.GetInstanceID();
                foreach (GameObject switcher in switcherList) {
                    if (hitId == switcher.GetInstanceID()) {
                        if(Input.GetTouch(i).phase == TouchPhase.Began) {
                            switcher.SendMessage("OnTapDown");
                        } else if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled) {
                            switcher.SendMessage("OnTapUp");
                            // An ended or canceled touch stores -1, clearing its slot.
                            hitId = -1;
                        }
                    }
                    preTouchList[i] = hitId;
                }
            } else if (Input.GetTouch(i).phase == TouchPhase.Moved && preTouchList[i] != -1) {
                // A touch that moved off all colliders while holding a switcher sends it one
                // OnTapUp and clears the slot.
                foreach (GameObject switcher in switcherList) {
                    if (switcher.GetInstanceID() == preTouchList[i]) {
                        switcher.SendMessage("OnTapUp");
                        preTouchList[i] = -1;
                        break;
                    }
                }
            }
        }
        
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)) {
                bool _mousedown = Input.GetMouseButtonDown(0);
                bool _mouseup = Input.GetMouseButtonUp(0);

                Vector3 cp = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                Vector3 _mp = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, cp.z));

                Vector2 vec = new Vector2(_mp.x, _mp.y);

                Collider2D detectedCollider = Physics2D.OverlapPoint(vec);
                if (detectedCollider) {
                    RaycastHit2D hit = Physics2D.Raycast(vec, -Vector2.up);
                    foreach (GameObject switcher in switcherList) {
                        if (hit.collider.gameObject.GetInstanceID() == switcher.GetInstanceID()) {
                            if (_mousedown) {
                                switcher.SendMessage("OnTapDown");
                            } else if (_mouseup) {
                                switcher.SendMessage("OnTapUp");
                            }
                        }
                        // On release, every switcher other than the one under the cursor also gets
                        // OnTapUp, so releasing anywhere lets go of all of them.
                        if (hit.collider.gameObject.GetInstanceID() != switcher.GetInstanceID() && _mouseup) {
                            switcher.SendMessage("OnTapUp");
                        }
                    }
                } else {
                    // Releasing over empty space sends OnTapUp to every switcher.
                    if (_mouseup) {
                        foreach (GameObject switcher in switcherList) {
                            switcher.SendMessage("OnTapUp");
                        }
                    }
                }
            }
        }
	}
}
