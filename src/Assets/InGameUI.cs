/*
 * Shows a 30-second countdown taken from the Level passed to initialize. Update does nothing until
 * initialize runs. The digits grow in the last ten seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour {
    private Transform timerText;
    private Level level;
    // Use this for initialization
    void Start () {
	}

    public void initialize(Level lvl){
        timerText = transform.GetChild(0);
        level = lvl;
    }
	
	// Update is called once per frame
	void Update () {
        if (level != null) {
            int secondsLeft = 30 - level.getSecondsElapsed();
            timerText.GetComponent<Text>().text = secondsLeft.ToString();
            if (secondsLeft < 11)
            {
                // The font size is 30 minus the seconds left: 10 seconds left gives 20, and 0
                // gives 30.
                timerText.GetComponent<Text>().fontSize = (30 - secondsLeft);
            }
        }
	}
}
