/*
 * Turns the player's trigger contacts into GameControllerC changes. A bounce trigger reverses
 * vertical speed, adds 7 to the score and requests a spike spawn on the opposite side. A spike
 * trigger ends the round, and an energy pickup runs Energy.EnergyUp. Each contact plays a clip
 * when the stored sfx setting is 1.
 */
using UnityEngine;

public class ForPlayer : MonoBehaviour {
    public GameControllerC gameController;
    public AudioClip piano;
    public AudioClip lose;
    public Energy energyScript;
    public int sfx;
    public GameObject mainMenuMusic;
	// Use this for initialization
	void Start () {
        sfx = PlayerPrefs.GetInt("sfx");
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
        

        

        // Touching Up sets spodnjiDotik, which spawns bottom spikes; touching Down sets
        // zgornjiDotik, which spawns top spikes. Pitch 1.5 versus 1.0 tells the two bounces apart.
        if (other.tag == "Up") {
            Debug.Log("Dotik Zgoraj");

            gameController.speed = -gameController.speed;

            gameController.score += 7;

            gameController.spodnjiDotik = true;
            if (sfx == 1) {
                audio.clip = piano;
                audio.pitch = 1.5f;
                audio.Play();
            }

          }

        if (other.tag == "Down")
        { Debug.Log("Dotik Zgoraj");

            gameController.speed = -gameController.speed;

            gameController.score += 7;

            gameController.zgornjiDotik = true;
            if (sfx == 1) {
                audio.clip = piano;
                audio.pitch = 1.0f;
                audio.Play();
            }

        }

        // The menu music is muted and the current clip stopped before the lose clip plays.
        if (other.tag == "Spica")
        {
            
            gameController.gameOver = true;
            if (sfx == 1) {
                mainMenuMusic.audio.volume = 0;
                audio.Stop();
                audio.clip = lose;
                audio.pitch = 1f;
                audio.volume = 0.6f;
                audio.Play();
              
            }
        }

        if (other.tag == "Energy")
        {
            // The coroutine runs on this component, so it keeps going after the pickup is
            // destroyed.
            StartCoroutine(energyScript.EnergyUp());
            Destroy(other.gameObject);
            if (sfx == 1) {
                audio.clip = piano;
                audio.pitch = 2f;
                audio.Play();
            }
        }
    }
}
