using UnityEngine;

/// <summary>
/// It carries only the public isUpdated flag, for other components to set or read.
/// </summary>
public class ObjectBehaviour : MonoBehaviour {
	public bool isUpdated = false;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
