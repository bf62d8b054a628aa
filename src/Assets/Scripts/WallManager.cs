/*
 * Hides walls by deactivating this object's children and shows them by activating the children of
 * the object named wallsParent, which may be a different object.
 */
using UnityEngine;

public class WallManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void despawnWalls()
    {
        for(int x=0;x<this.transform.childCount;x++)
        {
            this.transform.GetChild(x).gameObject.SetActive(false);
        }
    }

    public void makeWalls()
    {
        // GameObject.Find skips inactive objects, so wallsParent itself must stay active.
        Transform walls = GameObject.Find("wallsParent").transform;
        for(int x=0; x<walls.childCount;x++)
        {
            walls.GetChild(x).gameObject.SetActive(true);
        }

    }
}
