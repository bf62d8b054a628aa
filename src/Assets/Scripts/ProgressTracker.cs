/*
 * Keeps the highest unlocked level count in PlayerPrefs under the key "progress", loading it at
 * start and saving whenever it rises or is reset to 1.
 */
using UnityEngine;

public class ProgressTracker : MonoBehaviour {

    public int progress;
    // Use this for initialization
    void Start () {
        progress = load();
        print("Save file loaded. You have already unlocked " + progress + " levels.");

    }
	
	// Update is called once per frame
	void Update () {
		
	}


    void save()
    {
        PlayerPrefs.SetInt("progress", progress);
            
    }

    int load()
    {
        // A missing key reads as 0, so a fresh save starts at 1 level.
        if (PlayerPrefs.GetInt("progress") <= 1)
            return 1;

        return PlayerPrefs.GetInt("progress");
    }

    public void deleteAllProgress()
    {
        progress = 1;
        save();
        print("progress deleted. You have now unlocked " + progress + " levels in your save file");
    }
    public bool updateProgress(int which)
    {
        // Only raises progress; an earlier level returns false and writes nothing.
        if(which > progress)
        {
            progress = which;
            save();
            return true;
        }
        return false;
    }
}
