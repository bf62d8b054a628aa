using UnityEngine;

public class Mousehole : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other){
		//win the level by getting the mouse here
		if (other.name.Equals ("mouse")) {
            // Reaching the hole wins the level. This needs the level object to be named "Level".
            GameObject.Find("Level").GetComponent<Level>().levelSuccessful();
		}
	}

}
