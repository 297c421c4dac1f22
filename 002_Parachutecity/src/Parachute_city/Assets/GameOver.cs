/*
 * Ends the round when this object enters a trigger tagged Finish by raising gameOver on
 * GameControllerC. With sfx 1 it also mutes the menu music and plays its own sound.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
    public GameControllerC gameController;
    public GameObject mainMenuMusic;
    public int sfx;

	// Use this for initialization
	void Start () {
        sfx = PlayerPrefs.GetInt("sfx");
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Finish") {
            
            gameController.gameOver = true;
            if (sfx == 1) {
                mainMenuMusic.audio.volume = 0;
                audio.volume = 0.6f;
                audio.Play();
            }
        
        }


    }
}
