// Stand-in for the iTween plug-in: MoveTo puts the object's x at the value given, here at once,
// then sends "oncomplete" to "oncompletetarget" (the object itself when none is named).
using System;
using System.Collections;
using UnityEngine;

public class iTween {

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Vector3 position = target.transform.position;
		position.x = Convert.ToSingle (args["x"]);
		target.transform.position = position;
		if (args.ContainsKey ("oncomplete")) {
			GameObject receiver = (args["oncompletetarget"] as GameObject) ?? target;
			receiver.SendMessage ((string)args["oncomplete"]);
		}
	}
}
