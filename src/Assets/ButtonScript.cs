using UnityEngine;

/// <summary>
/// Opens its doors the first time the mouse touches it and never again. Requires at least one
/// assigned door; any other trigger is ignored.
/// </summary>
public class ButtonScript : MonoBehaviour {
	public GameObject[] door; //the door this button will open
    public GameObject[] doorToClose;
    private bool alreadyPressed = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other){
        //if the mouse and door and not already pressed:
		if (other.name.Equals ("mouse") && door != null && door[0] != null) {
            if (!alreadyPressed) {
                GameObject.Find("SfxManager").GetComponent<SfxManager>().buttonSound();
                GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("ButtonStuff/activationPad03");
                // Set before the doors change, so a later re-entry by the mouse does nothing.
                alreadyPressed = true;
                for (int i = 0; i < door.Length; i++) {
                    door[i].GetComponent<Door>().open();
                }
                // Closing runs after opening, so a door listed in both arrays ends up closed.
                if (doorToClose != null) {
                    for (int i = 0; i < doorToClose.Length; i++) {
                        doorToClose[i].GetComponent<Door>().close();
                    }
                }
            }
		}
	}

}
