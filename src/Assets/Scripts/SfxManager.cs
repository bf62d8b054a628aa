/*
 * Plays sound effects on this object's AudioSource and, after a game-over or success sound, hands
 * back to menu music. Both outcome sounds stop the MusicManager's AudioSource and clear
 * playing_menu; Update then waits for the clip's last second and asks MusicManager to start menu
 * music once.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class SfxManager : MonoBehaviour {

    private AudioSource audioSource;
    private AudioClip buttonSnd;
    private AudioClip gameOverSnd;
    private AudioClip levelSuccessfulSnd;
    private bool playing_menu = false;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.loop = false;
        buttonSnd = Resources.Load("Music/Sfx/knapp") as AudioClip;
        gameOverSnd = Resources.Load("Music/Sfx/defeat") as AudioClip;
        levelSuccessfulSnd = Resources.Load("Music/Sfx/victory") as AudioClip;

    }

    void Update()
    {
        // Button clicks are excluded so they never trigger menu music.
        if(audioSource.isPlaying && (audioSource.clip != buttonSnd))
        {
            // Fires in the final second, e.g. at 4 s of a 5 s clip; playing_menu stops it
            // repeating every frame afterwards.
            if (audioSource.time >= audioSource.clip.length-1)
            {
                if (!playing_menu)
                {
                    GameObject.Find("MusicManager").GetComponent<MusicManager>().menuMusicWithDelay();
                    playing_menu = true;
                }

            }
        }

    }

    public void buttonSound()
    {
        audioSource.clip = buttonSnd;
        audioSource.Play();
    }

    public void gameOverSound()
    {
        playing_menu = false;
        // Depends on a scene object named MusicManager.
        GameObject.Find("MusicManager").GetComponent<AudioSource>().Stop();
        audioSource.clip = gameOverSnd;
        audioSource.Play();
    }

    public void levelSuccessfulSound()
    {
        playing_menu = false;
        GameObject.Find("MusicManager").GetComponent<AudioSource>().Stop();
        audioSource.clip = levelSuccessfulSnd;
        audioSource.Play();
    }


}
