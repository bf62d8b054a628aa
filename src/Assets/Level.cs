/*
 * Runs one level. Start registers the level with the in-game UI, starts a timer and creates the
 * dude, mouse, mousehole, background and door/button manager as children, then asks the
 * WallManager for walls. Each frame, Update toggles pause on escape and ends the level after 30
 * seconds. The exits gameOver and levelSuccessful both despawn walls, switch the menu, play a
 * sound and destroy this object together with everything it created. whichLevel is set by
 * Menu.makeLevel right after instantiation, before Start reads it.
 */
using UnityEngine;

public class Level : MonoBehaviour {
    
    private SimpleTimer timer;
    public int whichLevel;

	// Use this for initialization
	void Start () {
        GameObject.Find("Menu").transform.FindChild("InGame").GetComponent<InGameUI>().initialize(this);
        timer = new SimpleTimer();
        timer.start();
		// Mousehole and Menu locate this object by the name "Level".
		transform.name = "Level";
		// The mouse finds the dude as a sibling named "dude" under this object, so both must be
		// parented here.
		makeDude ();
		makeMouse ();
		makeMousehole ();
		makeBackground ();
		makeButtonDoorManager ();
        GameObject.Find("wallsParent").GetComponent<WallManager>().makeWalls();
	}
	
	// Update is called once per frame
	void Update () {
        keyboardInputs();
        checkForTimeOver();
	}

	void keyboardInputs(){
		if (Input.GetKeyDown ("escape")) {
            GameObject.Find("Menu").GetComponent<Menu>().togglePause();
		}
	}

	//spawn and define the dude, the player
	void makeDude(){
		GameObject dude = Instantiate(Resources.Load("Prefabs/dude")) as GameObject;
		dude.transform.SetParent (transform);
		dude.transform.name = "dude";

		//what levels the dude will appear on
        if (whichLevel == 1) dude.transform.position = new Vector3(1, 6, 0);
        if (whichLevel == 2) dude.transform.position = new Vector3(-5, 6, 0);
        if (whichLevel == 3) dude.transform.position = new Vector3(1, 6, 0);
        if (whichLevel == 4) dude.transform.position = new Vector3(1, 6, 0);
    }

    void makeMouse(){
		GameObject mouse = Instantiate (Resources.Load("Prefabs/mouse")) as GameObject;
		mouse.transform.SetParent (transform);
		// ButtonScript, Cheese and Mousehole react only to a collider whose object has this exact
		// name.
		mouse.transform.name = "mouse";

        if (whichLevel == 1) mouse.transform.position = new Vector3(-3, .5f, 0);
        else if (whichLevel == 2) mouse.transform.position = new Vector3(-3, 0, 0);
        else if (whichLevel == 3) mouse.transform.position = new Vector3(-5, -2.8f, 0);
        else if (whichLevel == 4) mouse.transform.position = new Vector3(-3, -2  , 0);
	}

	void makeMousehole(){
		GameObject mousehole = Instantiate (Resources.Load ("Prefabs/mousehole")) as GameObject;
		mousehole.transform.SetParent (transform);
		mousehole.transform.name = "mousehole";

        if (whichLevel == 1) mousehole.transform.position = new Vector3(4, -2, 0);
        if (whichLevel == 2) mousehole.transform.position = new Vector3(4, -2, 0);
        if (whichLevel == 3) mousehole.transform.position = new Vector3(1, 1, 0);
        if (whichLevel == 4) mousehole.transform.position = new Vector3(-6, -2, 0);
    }

	void makeButtonDoorManager(){
		GameObject manager = Instantiate (Resources.Load ("ButtonStuff/ButtonDoorManager")) as GameObject;
		manager.transform.SetParent (transform);
		manager.transform.name = "buttonDoorManager";
		// The manager builds the doors and buttons laid out for this level number.
		manager.GetComponent<DoorButtonManager> ().initialize (whichLevel);
	}

    void makeBackground(){
        GameObject background = Instantiate(Resources.Load("Prefabs/LevelBackground")) as GameObject;
        background.transform.SetParent(transform);
        background.transform.name = "background";
    }

    //when lost level
    public void gameOver(){
        print("Game over!");
        GameObject.Find("wallsParent").GetComponent<WallManager>().despawnWalls();
        GameObject.Find("Menu").GetComponent<Menu>().goToMenu("GameOver");
        GameObject.Find("SfxManager").GetComponent<SfxManager>().gameOverSound();
		// Destroying the level also removes its children, so nothing from the finished level stays
		// behind.
		Destroy (gameObject);
	}

    //when won level
    public void levelSuccessful(){
		print ("you won gz");
        GameObject.Find("wallsParent").GetComponent<WallManager>().despawnWalls();
		GameObject.Find ("Menu").GetComponent<Menu>().goToMenu("LevelSuccessful");
		// Progress is set to the next level's number; Menu.enableLevels enables every level button
		// whose number is at most this value, so winning level 2 unlocks level 3.
		GameObject.Find ("ProgressTracker").GetComponent<ProgressTracker>().updateProgress(whichLevel+1);
    	GameObject.Find ("SfxManager").GetComponent<SfxManager>().levelSuccessfulSound();
		Destroy (gameObject);
	}

    //returns time in seconds since level start
    public int getSecondsElapsed(){
        // The timer value is divided by 1000 with integer division, so 2999 gives 2.
        int time = (int)timer.getElapsedTime()/1000;
        return time;
    }

    //ends the level if time is over
    private void checkForTimeOver(){
        // The check is strictly greater, so the level ends once 31 whole seconds have elapsed, one
        // second after the UI reaches 0.
        if(getSecondsElapsed() > 30){
            gameOver();
        }
    }
}
