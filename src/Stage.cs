/*
 * A plain data record for one stage: id, name, bolt count and lock state. IsLock is true only when
 * the lock value is exactly 1.
 */
using UnityEngine;

public class Stage{

	int stageId;

	string name;

	int bolt;

	int lockState;

	int tutorial;

	/// <summary>
	/// The numeric fields keep their default of 0 until they are set.
	/// </summary>
	public Stage () {
		name = null;
	}
	
	void Start () {
	}

	void Update () {
	}

	public bool IsLock()
	{
		if(lockState == 1){
			return true;
		}
		return false;
	}
	
	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}

	public int Id {
		get {
			return this.stageId;
		}
		set {
			stageId = value;
		}
	}

	public int Bolt {
		get {
			return this.bolt;
		}
		set {
			bolt = value;
		}
	}
	
	public int Lock {
		get {
			return this.lockState;
		}
		set {
			lockState = value;
		}
	}

	void UpdateStageStatus(Stage st){
	}
}
