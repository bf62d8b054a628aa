/*
 * Moves a 2D character from keyboard axes on each physics step, keeps it inside a fixed rectangle,
 * and swaps its sprite to play idle, walk and wave sequences loaded from Resources at start.
 * FixedUpdate runs in a fixed order. idle() first writes the resting or waving sprite,
 * keyboardInputs() then overwrites it with a walk frame for any held direction key, and last the
 * position is shifted and kept in bounds. One counter, whichFrame, drives both walk and wave
 * frames, and the waving and idle_horizontal flags carry state between steps.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

    /// <summary>
    /// Units per second; scaled by Time.deltaTime, and also the size of the push-back step in
    /// keepInsideOfScreen.
    /// </summary>
    public float speed;
    /// <summary>
    /// Sprite bounds divided by 1.5 in Start, used as margins so the sprite's edges rather than its
    /// pivot stay within the limits.
    /// </summary>
    float half_size_x;
    float half_size_y;

    private SpriteRenderer spriteRenderer;
    private Rigidbody2D rb2d;
    private Sprite idleFront;
    private Sprite idleSide;
    private Sprite[] waveFront;
    private Sprite[] waveSide;
    private Sprite[] walkDown;
    private Sprite[] walkSide;
    private Sprite[] walkUp;


    /// <summary>
    /// Set by Space, cleared by any direction key in animate; while set, idle() plays the wave
    /// frames instead of a still sprite.
    /// </summary>
    private bool waving = false;
    /// <summary>
    /// Remembers whether the last direction was sideways, which picks the side or front idle and
    /// wave sprites.
    /// </summary>
    private bool idle_horizontal = false;

    /// <summary>
    /// Tick shared by walk (0 to 15) and wave (0 to 7); dividing by 4 holds each sprite for four
    /// physics steps.
    /// </summary>
    private int whichFrame = 0;



    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Needs a sprite already assigned to the SpriteRenderer at start.
        half_size_x = spriteRenderer.sprite.bounds.size.x/1.5f;
        half_size_y = spriteRenderer.sprite.bounds.size.y/1.5f;
        loadSprites();
    }


    void FixedUpdate()
    {
        idle();
        keyboardInputs();
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed stays per second.
        float moveHorizontal = Input.GetAxis("Horizontal") * speed * Time.deltaTime;
        float moveVertical = Input.GetAxis("Vertical") * speed * Time.deltaTime;

        move(moveHorizontal, moveVertical);
        keepInsideOfScreen();
    }


    private void keyboardInputs()
    {
        //horizontal_animation
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            animate(true, true);
        // Keys are checked independently, so with several held the last matching call sets the
        // sprite, and each call advances whichFrame, so diagonal input steps the animation twice
        // per update.
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            animate(true, false);
        //vertical_animation
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            animate(false, true);
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            animate(false, false);
        if (Input.GetKey(KeyCode.Space))
        {
            // Only sets the flag; the wave shows from the next step, when idle() runs.
            waving = true;
        }
            
    }


    private void move(float horizontal, float vertical)
    {
        Vector3 movement = new Vector3(horizontal, vertical, 0.0f);
        // Shifts the transform directly rather than moving through physics.
        transform.position += movement;
    }


    private void keepInsideOfScreen()
    {
        // Rather than clamping, each out-of-bounds axis is pushed back by one step's movement;
        // e.g. with half_size_y 0.5, y above 3.9 moves down by speed*deltaTime.
        if (transform.position.y > (4.4f) - half_size_y)
            move(0, -speed*Time.deltaTime);
        else if (transform.position.y < (-5.0f) + half_size_y)
            move(0,speed * Time.deltaTime);

        // Horizontal limits are 9 minus the margin each side, e.g. with half_size_x 0.4 the
        // push-back starts past 8.6 or -8.6.
        if (transform.position.x > (10 - 1.0f) - half_size_x)
            move(-speed * Time.deltaTime, 0);
        else if (transform.position.x < (-10 + 1.0f) + half_size_x)
            move(speed * Time.deltaTime, 0);

    }

    /// <summary>
    /// Paths are under a Resources folder; an asset that isn't found loads as null and shows no
    /// sprite when selected.
    /// </summary>
    void loadSprites()
    {
        idleFront = Resources.Load<Sprite>("Prefabs/Sprites/Dude/idleFrontView01");
        idleSide = Resources.Load<Sprite>("Prefabs/Sprites/Dude/idleSideView01");
        waveFront = new Sprite[2];
        for (int x = 0; x < 2; x++)
        {
            // Frame files are numbered from 01, hence x + 1.
            waveFront[x] = Resources.Load<Sprite>("Prefabs/Sprites/Dude/WaveFrontView0" + (x + 1));
        }
        waveSide = new Sprite[4];
        for (int x = 0; x < 2; x++)
        {
            waveSide[x] = Resources.Load<Sprite>("Prefabs/Sprites/Dude/WaveSideView0" + (x + 1));
        }
        walkDown = new Sprite[4];
        for (int x = 0; x < 4; x++)
        {
            walkDown[x] = Resources.Load<Sprite>("Prefabs/Sprites/Dude/walkDown0" + (x + 1));
        }
        walkSide = new Sprite[4];
        for (int x = 0; x < 4; x++)
        {
            walkSide[x] = Resources.Load<Sprite>("Prefabs/Sprites/Dude/walkLeft0" + (x + 1));
        }
        walkUp = new Sprite[4];
        for (int x = 0; x < 4; x++)
        {
            walkUp[x] = Resources.Load<Sprite>("Prefabs/Sprites/Dude/walkUp0" + (x + 1));
        }
    }
    
    void animate(bool horizontal, bool left)
    {
        waving = false;
        if (horizontal)
        {
            idle_horizontal = true;
            // Counts 0..15, and /4 maps them to indices 0..3, e.g. 13 / 4 = 3, the last walk
            // frame; after 15 it wraps to 0.
            if(whichFrame >= 15)
                whichFrame = 0;
            else
                whichFrame++;
            spriteRenderer.sprite = walkSide[whichFrame / 4];
            // Left shows the side frames unflipped; right mirrors them with flipX.
            if (left)
                spriteRenderer.flipX = false;
            else
                spriteRenderer.flipX = true;
            
        }
        else
        {
            idle_horizontal = false;
            if (whichFrame >= 15)
                whichFrame = 0;
            else
                whichFrame++;
            // For vertical calls, left means up: W/Up pass true, S/Down pass false.
            if (!left)
                spriteRenderer.sprite = walkDown[whichFrame / 4];
            else
                spriteRenderer.sprite = walkUp[whichFrame / 4];
        }
    }

    void wave(bool front)
    {
        // Eight-tick cycle: 0..3 show frame 0, 4..7 frame 1; a walk count above 7 resets to 0
        // first.
        if (whichFrame >= 7)
            whichFrame = 0;
        else
            whichFrame++;
        if (front)
            spriteRenderer.sprite = waveFront[whichFrame / 4];
        else
            spriteRenderer.sprite = waveSide[whichFrame / 4];
    }

    void idle()
    {
        // Runs before keyboardInputs, so this sprite stays only when no direction key is held.
        if (!waving)
        {
            if (!idle_horizontal)
                spriteRenderer.sprite = idleFront;
            else
                spriteRenderer.sprite = idleSide;
        }
        else
        {
            if (!idle_horizontal)
                wave(true);
            else
                wave(false);
        }
    }

}
