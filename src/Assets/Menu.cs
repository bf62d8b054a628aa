using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

    /// <summary>
    /// Must match the number of "levelNbutton" children under LevelSelector.
    /// </summary>
    private readonly int AMOUNT_OF_LEVELS = 4;

	// Use this for initialization
	void Awake () {

	}

    void Start(){
        goToMenu("Main");
        // Walls are removed while the main menu is shown. Level.Start builds them again.
        GameObject.Find("wallsParent").GetComponent<WallManager>().despawnWalls();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void goToMenu(string whichmenu){
        // Every child is hidden first, so only the requested menu ends up visible.
        clearMenu();

       
        // findMenu returns null for a name that does not match a child exactly.
        findMenu(whichmenu).SetActive(true);



        if (whichmenu.Equals("LevelSelector"))
        {
            enableLevels();
        }
    }

    /// <summary>
    /// Hides all child menus. Returns the name of the last one that was active, or null if none
    /// was.
    /// </summary>
    string clearMenu(){
        //get a list of all menu's
        List<GameObject> menus = new List<GameObject>();
        foreach (Transform t in transform)
        {
            menus.Add(t.gameObject);
        }

        //close all menu's
        string activeMenuName = null;

        foreach (GameObject go in menus){
            if (go.activeSelf) activeMenuName = go.name;
            go.SetActive(false);
        }
        return activeMenuName;
    }

    //finds a menu based on its name.
    public GameObject findMenu(string whichMenu){
        //get a list of children of the menu...
        List<GameObject> menus = new List<GameObject>();
        foreach(Transform g in transform){
            menus.Add(g.gameObject);
        }

        //find a menu with a specific name. the whichMenu string is equal to its name
        foreach(GameObject g in menus){
            if(g.name == whichMenu) return g;
        }
        return null;
    }
    
    //displays the "pause menu" thingy
    public void togglePause()
    {
		GameObject pauseMenu = transform.FindChild("Pause").gameObject;
        if(pauseMenu.activeSelf) pauseMenu.SetActive(false);
        else pauseMenu.SetActive(true);

    }

	//give up
	public void quitLevel(){
        // Needs a live "Level" object. gameOver already switches to the GameOver menu, and the
        // next line shows it again.
        GameObject.Find("Level").GetComponent<Level>().gameOver();
		goToMenu ("GameOver");
	}

	//quit the whole thing
	public void quitGame(){
		print ("Nå hadde du egentlig lukka spillet");
		Application.Quit();
	}

    //makes a level with the certain fuctionality
    public void makeLevel(int whichLevel){
        GameObject Level = Instantiate(Resources.Load("Level")) as GameObject;
        Level.GetComponent<Level>().whichLevel = whichLevel;
        //change music
        if (whichLevel < 3) GameObject.Find("MusicManager").GetComponent<MusicManager>().levelMusic();
        else GameObject.Find("MusicManager").GetComponent<MusicManager>().levelMusicIntense();
    }

    //only enables the buttons in the menu for levels you have passed
    private void enableLevels()
    {
        int progress = GameObject.Find("ProgressTracker").GetComponent<ProgressTracker>().progress;
        for (int i = 1; i <= AMOUNT_OF_LEVELS; i++)
        {
            // progress is the highest unlocked level. For example, progress 2 enables level1button
            // and level2button only.
            if (progress >= i)
                transform.FindChild("LevelSelector").FindChild("level" + i + "button").GetComponent<Button>().interactable = true;
            else
                transform.FindChild("LevelSelector").FindChild("level" + i + "button").GetComponent<Button>().interactable = false;
        }
    }
}
