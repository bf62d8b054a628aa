using UnityEngine;

public class Door : MonoBehaviour {
    private GameObject[] spikes;
	
	// Update is called once per frame
	void Update () {
		
	}

	//howMany: how long the spikes-wall is
	//horizontal: true if the door is horizontal, false if it is vertical
    public void initialize(int howMany, bool horizontal) {
        // Spikes become children of this door. open and close reach them through the transform's
        // children, not through this array.
        spikes = new GameObject[howMany];
        for (int i = 0; i < howMany; i++) {
            // Each spike prefab needs a SpriteRenderer, and open and close also need a
            // BoxCollider2D on it.
            GameObject spike = Instantiate(Resources.Load("ButtonStuff/spike")) as GameObject;
            spike.transform.SetParent(transform);
		    spike.transform.name = "spike" + i;
            if (horizontal) {
                spike.transform.position = new Vector3(transform.position.x + i*(spike.GetComponent<SpriteRenderer>().bounds.size.x), transform.position.y, transform.position.z);
            } else {
                // Vertical spikes are spaced at half their height, so they overlap. Horizontal
                // ones sit edge to edge. For example, a height of 1 gives offsets 0, 0.5, 1.
                spike.transform.position = new Vector3(transform.position.x, transform.position.y + i*(spike.GetComponent<SpriteRenderer>().bounds.size.y)/2f, transform.position.z);
            }
        }
	}

	//open the door
	public void open(){
		// Opening disables every child's collider so the mouse can pass, and swaps the sprite.
		for(int i = 0; i < transform.childCount; i++){
			transform.GetChild (i).GetComponent<BoxCollider2D> ().enabled = false;
			transform.GetChild (i).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite>("Prefabs/Sprites/Spikes/spikes01");
		}
	}

	//close the door
	public void close(){
		for(int i = 0; i < transform.childCount; i++){
			transform.GetChild (i).GetComponent<BoxCollider2D> ().enabled = true;
			transform.GetChild (i).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite>("Prefabs/Sprites/Spikes/spikes03");
		}
	}
}
