/*
 * Moves and animates the mouse. While a cheese is assigned, the mouse walks straight at it each
 * frame and ignores input. Otherwise, pressing space records where the dude stands, and the mouse
 * runs to that point until it is within one frame's step. animate picks side, up or down walk
 * frames from the direction to the recorded point, or the idle front sprite when not running. The
 * dude is found once at Start, as the sibling named "dude".
 */
using UnityEngine;

public class Mouse : MonoBehaviour {
    private GameObject dude;
    public GameObject cheese;
    /// <summary>
    /// This is a snapshot of the dude's position taken on space, not a live reference, so the mouse
    /// does not follow the dude after the press.
    /// </summary>
    private Vector3 lastWaved;
    private SpriteRenderer spriteRenderer;
    private bool runningToWave;
	public float speed;
    /// <summary>
    /// One frame counter is shared by the horizontal and vertical run animations.
    /// </summary>
    private int whichFrame = 0;

    private Sprite idleFront;
    private Sprite idleSide;
    private Sprite[] sideWalk;
    private Sprite[] downWalk;
    private Sprite[] upWalk;
	// Use this for initialization
	void Start () {
		findTarget ();
        spriteRenderer = GetComponent<SpriteRenderer>();
        loadAnimations();
	}
	
	// Update is called once per frame
	void Update () {
		animate();
        if (cheese != null)
        {
            moveTowardsCheese();
        }
        else {
            keyboardInputs();
            if(runningToWave) moveTowardsLastWaved();
        }
	}


    void keyboardInputs()
    {
        if (Input.GetKeyDown("space"))
        {
            // Pressing space again while running replaces the target with the dude's new position.
            lastWaved = dude.transform.position;
            runningToWave = true;
        }
    }

    //find the gameobject named Dude
    void findTarget(){
        dude = transform.parent.FindChild("dude").gameObject;
    }

    //find distance to target vector
    Vector3 getDistanceToDude(){
        Vector3 myPos = transform.position;
        Vector3 targetPos = dude.transform.position;
        Vector3 targetVector = targetPos - myPos;

        return targetVector;
    }

    Vector3 getDistanceToCheese(){
        Vector3 myPos = transform.position;
        Vector3 targetPos = cheese.transform.position;
        Vector3 targetVector = targetPos - myPos;

        return targetVector;
    }

    Vector3 getDistanceToLastWaved()
    {
        Vector3 myPos = transform.position;
        Vector3 targetPos = lastWaved;
        Vector3 targetVector = targetPos - myPos;

        return targetVector;
    }

    //not in use, previously made
    void moveTowardsDude(){
        transform.position += Vector3.Normalize(getDistanceToDude())  * Time.deltaTime * speed;
	}

    void moveTowardsCheese() {
        transform.position += Vector3.Normalize(getDistanceToCheese()) * Time.deltaTime * speed;
    }

    void moveTowardsLastWaved()
    {
        transform.position += Vector3.Normalize(getDistanceToLastWaved()) * Time.deltaTime * speed;
        // The run stops once the remaining distance is below one step. With a speed of 5 and a
        // deltaTime of 0.02 the step is 0.1, so the run ends within 0.1 of the target.
        if (getDistanceToLastWaved().magnitude < Time.deltaTime * speed) runningToWave = false;
    }
	void OnCollisionEnter2D(Collision2D other){
		if (other.transform.parent.name.Equals ("wallsParent") || other.transform.parent.parent.name.Equals ("buttonDoorManager")) {
		}
	}

	void OnCollisionStay2D(Collision2D other){
		if (other.transform.parent.name.Equals ("wallsParent") || other.transform.parent.parent.name.Equals ("buttonDoorManager")) {
		}
	}

    

    void loadAnimations()
    {
        idleFront = Resources.Load<Sprite>("Prefabs/Sprites/Mouse/idleFrontView01");
        idleSide = Resources.Load<Sprite>("Prefabs/Sprites/Mouse/idleSideView01");
        // Side walking has three frames, and up and down walking have four each; file suffixes
        // start at 01.
        sideWalk = new Sprite[3];
        for (int i = 0; i < 3; i++)
        {
            sideWalk[i] = Resources.Load<Sprite>("Prefabs/Sprites/Mouse/walk0" + (i + 1));
        }
        downWalk = new Sprite[4];
        for (int i = 0; i < 4; i++)
        {
            downWalk[i] = Resources.Load<Sprite>("Prefabs/Sprites/Mouse/walkDown0" + (i + 1));
        }
        upWalk = new Sprite[4];
        for (int i = 0; i < 4; i++)
        {
            upWalk[i] = Resources.Load<Sprite>("Prefabs/Sprites/Mouse/walkUp0" + (i + 1));
        }
    }
    
    void animate()
    {
        if (runningToWave)
        {
            animateRun();
        }
        else {
            // Idle always shows the front view, whatever the last direction was.
            spriteRenderer.sprite = idleFront;
        }
    }

    void animateRun()
    {
        if (horizontal(getDistanceToLastWaved())) animateHorizontalRun();
        else animateVerticalRun();
    }

    void animateHorizontalRun()
    {
        // The counter cycles from 0 to 11, and dividing by 4 maps it to sprites 0, 1 and 2, each
        // held for four frames. The >= test also resets a value up to 15 left by the vertical
        // animation, keeping the index in range.
        if (whichFrame >= 11) whichFrame = 0;
        else whichFrame++;
        if (getDistanceToLastWaved().x > 0f)
            spriteRenderer.flipX = true;
        else
            spriteRenderer.flipX = false;
        spriteRenderer.sprite = sideWalk[whichFrame / 4];
    }

    void animateVerticalRun()
    {
        if (whichFrame >= 15) whichFrame = 0;
        else whichFrame++;
        // Vertical runs count from 0 to 15, giving indices 0 to 3; a negative y offset selects the
        // downward frames.
        if (getDistanceToLastWaved().y < 0f) spriteRenderer.sprite = downWalk[whichFrame / 4];
        else spriteRenderer.sprite = upWalk[whichFrame / 4];
    }
    
    private bool horizontal(Vector3 vector)
    {
        float x = Mathf.Abs(vector.x);
        float y = Mathf.Abs(vector.y);
        // When |x| equals |y| the movement counts as vertical.
        return x > y;
    }

    void teleportToDude() {
        
        // Adding the full offset puts the mouse exactly at the dude's position.
        transform.position+= getDistanceToDude();
    }
}
