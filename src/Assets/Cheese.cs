using UnityEngine;

public class Cheese : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other){
		// Only the object named "mouse" picks the cheese up, and the cheese then removes itself.
		if (other.name.Equals ("mouse")) {
			print ("You picked up the cheese!");
           Destroy(gameObject);
		}
	}

}
