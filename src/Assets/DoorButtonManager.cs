/*
 * Builds the spike doors and pressure buttons for one level, as called from
 * Level.makeButtonDoorManager with the level number. For each known level it runs
 * makeButtonsAndDoors first, because that allocates the Doors and Buttons arrays that the later
 * lines index. It then positions every object, sizes each door's spike row through
 * Door.initialize, and gives each ButtonScript the doors it opens and, in level 4, the doors it
 * closes. A level number outside 1 to 4 creates nothing.
 */
using UnityEngine;

public class DoorButtonManager : MonoBehaviour {
	GameObject[] Doors;
	GameObject[] Buttons;
 	int buttons;
 	int doors;
	// Use this for initialization
	void start () {
	}

	//whichLevel is what level will be across
	public void initialize(int whichLevel){
		
		
		if(whichLevel == 1){
			doors = 1;
			buttons = 1;
			makeButtonsAndDoors(buttons, doors);
			
			// Doors are positioned before Door.initialize is called, because initialize places
			// each spike relative to the door's position at that moment; moving a door afterwards
			// still moves its spikes, since they are its children.
			Doors[0].transform.position = new Vector3(2,-2.3f,0);
			Buttons[0].transform.position = new Vector3(-6,-2,0);
			
			// Here the button gets the whole one-element Doors array, so this one press opens the
			// only door.
			Buttons[0].GetComponent<ButtonScript>().door = Doors;
			
			// Six spikes are stacked upward from the door's position, spaced by half a spike
			// sprite's height.
			Doors[0].GetComponent<Door>().initialize(6, false);
			
			
		}

		else if(whichLevel == 2){
			buttons = 2;
			doors = 4;
			makeButtonsAndDoors(buttons, doors);
			
			Doors[0].transform.position = new Vector3(-2, 3.4f, 0);
			Buttons[0].transform.position = new Vector3(-3, -2, 0);
			Doors[1].transform.position = new Vector3(1, -2.3f, 0);
			Buttons[1].transform.position = new Vector3(0, 1.2f, 0);
			Doors[2].transform.position = new Vector3(7.3f, 1, 0);
			Doors[3].transform.position = new Vector3(4, -5, 0);
			
			Doors[0].GetComponent<Door>().initialize(2, false);
			Doors[1].GetComponent<Door>().initialize(6, false);
			// A horizontal door spaces its spikes by a full sprite width along x instead of half a
			// height along y.
			Doors[2].GetComponent<Door>().initialize(3, true);
			Doors[3].GetComponent<Door>().initialize(3,false);
			
			GameObject[] door1 = {Doors[0]};
			// Button 1 opens two doors at once; none of the buttons in this level is given
			// Doors[3].
			GameObject[] door2 = {Doors[1], Doors[2]};
			Buttons[0].GetComponent<ButtonScript>().door = door1;
			Buttons[1].GetComponent<ButtonScript>().door = door2;
		}
		else if(whichLevel == 3){
			
			doors = 7;
			buttons = 3;
			makeButtonsAndDoors(buttons, doors);
			
			Doors[0].transform.position = new Vector3(-3.4f, -2.3f, 0);
			Doors[1].transform.position = new Vector3(4  , -5  , 0);
			Doors[2].transform.position = new Vector3(4, 0.4f, 0);
			Doors[3].transform.position = new Vector3(0, 0.4f, 0);
			Doors[4].transform.position = new Vector3(4, 3.5f, 0);
			Doors[5].transform.position = new Vector3(-6.3f, 0, 0);
			Doors[6].transform.position = new Vector3(0.5f, 0, 0);
			
			Doors[0].GetComponent<Door>().initialize(3, false);
			Doors[1].GetComponent<Door>().initialize(3, false);
			Doors[2].GetComponent<Door>().initialize(3, false);
			Doors[3].GetComponent<Door>().initialize(3, false);
			Doors[4].GetComponent<Door>().initialize(3, false);
			Doors[5].GetComponent<Door>().initialize(3, true);
			Doors[6].GetComponent<Door>().initialize(4, true);
			
			//self explanatory
			Buttons[0].transform.position = new Vector3(-5, -1.5f, 0);
			Buttons[1].transform.position = new Vector3(-5, 1, 0);
			Buttons[2].transform.position = new Vector3(5.5f, -2, 0);
			
			Buttons[0].GetComponent<ButtonScript>().door = new GameObject[]{ Doors[0] };
			Buttons[1].GetComponent<ButtonScript>().door = new GameObject[]{ Doors[1] };
			Buttons[2].GetComponent<ButtonScript>().door = new GameObject[]{ Doors[2] };
		}
		
		else if(whichLevel == 4){

		    doors = 9;
		    buttons = 3;
		    makeButtonsAndDoors(buttons, doors);
		
		    Doors[0].transform.position = new Vector3(-9, 2, 0);
		    Doors[1].transform.position = new Vector3(-6.2f, 0, 0);
		    Doors[2].transform.position = new Vector3(0, -5, 0);
		    Doors[3].transform.position = new Vector3(0, 0.2f, 0);
		    Doors[4].transform.position = new Vector3(-4.5f, -2.3f, 0);
		    Doors[5].transform.position = new Vector3(0, -2.3f, 0);
		    Doors[6].transform.position = new Vector3(0.5f, -0.5f, 0);
		
		    Doors[0].GetComponent<Door>().initialize(3, true);
		    Doors[1].GetComponent<Door>().initialize(3, true);
		    Doors[2].GetComponent<Door>().initialize(3, false);
		    Doors[3].GetComponent<Door>().initialize(3, false);
		    Doors[4].GetComponent<Door>().initialize(3, false);
		    Doors[5].GetComponent<Door>().initialize(5, false);
		    Doors[6].GetComponent<Door>().initialize(5, true);

		    Buttons[0].transform.position = new Vector3(-2, -2.5f, 0);
		    Buttons[1].transform.position = new Vector3(-5, 1, 0);
		    Buttons[2].transform.position = new Vector3(1, 1, 0);
		
		    Buttons[0].GetComponent<ButtonScript>().door = new GameObject[]{Doors[0]};
		    Buttons[1].GetComponent<ButtonScript>().door = new GameObject[]{Doors[2], Doors[5]};
		    Buttons[2].GetComponent<ButtonScript>().door = new GameObject[]{Doors[2], Doors[3], Doors[4]};
            // Pressing button 2 opens doors 2, 3 and 4 and then closes doors 0 and 1, which button
            // 0 may have opened; ButtonScript acts only on the first press.
            Buttons[2].GetComponent<ButtonScript>().doorToClose = new GameObject[] { Doors[0], Doors[1] };
		}
	}
	
	//helper method, creates the buttons and doors. Yeah...
	void makeButtonsAndDoors(int buttons, int doors){
		// The fields are replaced on every call, so earlier arrays are dropped, though their
		// objects stay as children of this manager.
		Doors = new GameObject[doors];
		Buttons = new GameObject[buttons];
		// The loops count the parameters down, not the fields of the same name, so the fields keep
		// their counts. With doors = 4, Door4 is stored at index 3 and so on down to Door1 at
		// index 0, so names are one above their index.
		for(;doors > 0;doors--){
			Doors[doors-1] = Instantiate(Resources.Load("ButtonStuff/door")) as GameObject;
			// Spikes end up two levels below this manager, which Level names buttonDoorManager;
			// Mouse's collision handlers test that grandparent name.
			Doors[doors-1].transform.SetParent(transform);
			Doors[doors-1].transform.name = "Door" + doors;
		}
		for(;buttons > 0;buttons--){
			Buttons[buttons-1] = Instantiate(Resources.Load("ButtonStuff/button")) as GameObject;
			Buttons[buttons-1].transform.SetParent(transform);
			Buttons[buttons-1].transform.name = "Button" + buttons;
		}
	}
}
