/*
 * Plays looping background music. Start loads three clips and begins the menu song; each public
 * method swaps the clip and restarts playback. Menu.makeLevel picks between the normal and intense
 * level songs.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
    private AudioSource audioSource;
    private AudioClip menuSong;
    private AudioClip levelSong;
    private AudioClip levelSongHard;

    // Use this for initialization
    void Start () {
        menuSong = Resources.Load("Music/menyf1") as AudioClip;
        levelSong = Resources.Load("Music/levelf12") as AudioClip;
        levelSongHard = Resources.Load("Music/levelf34") as AudioClip;
        audioSource = GetComponent<AudioSource>();
        // Looping is set once here and holds for every clip swapped in later.
        audioSource.loop = true;
        menuMusic();

	}

    public void levelMusic() {
        audioSource.clip = levelSong;
        audioSource.Play();
    }

    public void levelMusicIntense() {
        audioSource.clip = levelSongHard;
        audioSource.Play();
    }

    public void menuMusic() {
        audioSource.clip = menuSong;
        audioSource.Play();
    }

    public void menuMusicWithDelay() {
        audioSource.clip = menuSong;
        // The menu song starts after a two-second delay instead of at once.
        audioSource.PlayDelayed(2f);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
