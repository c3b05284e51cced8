using UnityEngine;

public class Particles : MonoBehaviour {
	
	public float x = 0;
	public float y = -1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Sets the global physics gravity every frame, which affects all rigidbodies and not just
		// this object.
		Physics.gravity = new Vector3(x,y,0);
	}
}
