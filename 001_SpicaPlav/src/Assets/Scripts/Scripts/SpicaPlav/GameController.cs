/*
 * Moves the player and reacts to its trigger contacts. Update moves the player vertically by
 * hitrost and sideways by device tilt. OnTriggerEnter2D reverses the vertical direction on "Up"
 * and "Down" contacts, counts score and raises a contact flag. The next Update consumes that flag,
 * moves the matching spike group to a random x and plays its animations. Score thresholds fire
 * one-time steps, each guarded by a block flag. A "Spica" contact sets gameOver, which shows the
 * game-over scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameController : MonoBehaviour
{
    /// <summary>
    /// The sign of hitrost is the vertical direction, and each bounce flips it.
    /// </summary>
    public float hitrost;

    public int score;

    public GameObject scoreText;

    public bool gameOver;

    public GameObject gameOverScene;

    private float spawnX;

    public bool spodnjiDotik;

    public bool zgornjiDotik;

    private bool block1;

    private bool block2;

    private bool block3;

    private bool block4;

    public GameObject startSpicaTop;

    public GameObject startSpicaTopChild;

    public GameObject startSpicaBot;

    public GameObject startSpicaBotChild;

    private bool prviDotik;

    private bool level1;

    private bool level2;

    private bool level3;

    private bool level4;

    public int prefabX;

    public GameObject prefab21;

    public GameObject prefab22;

    public GameObject prefab23;

    public GameObject prefab24;

    public GameObject prefab25;

    public GameObject prefab26;

    public GameObject prefab27;

    public bool allowTop;

    public bool disableTop;

    /// <summary>
    /// block1 to block3 start true so that each score threshold fires once. prviDotik marks the
    /// first top contact.
    /// </summary>
    public GameController()
    {
        block1 = true;
        block2 = true;
        block3 = true;
        prviDotik = true;
    }

    public virtual void Start()
    {
        level1 = true;
    }

    public virtual void Update()
    {
        var vector = Vector3.zero;
        vector.x = Input.acceleration.x;
        // The vertical step is scaled by frame time. The tilt step at 137 moves by acceleration.x
        // times 0.2 every frame, regardless of frame time.
        transform.Translate(new Vector3(0f, hitrost*Time.deltaTime*0.2f, 0f));
        transform.Translate(vector*0.2f);
        // gameOverScene is activated on every frame while gameOver is set. Nothing in this class
        // clears it.
        if (gameOver)
        {
            gameOverScene.SetActive(true);
        }

        // On the third point (score 3), the top spikes play TopSpikesGor once, and the level moves
        // from level1 to level2.
        if (score > 2 && block1)
        {
            startSpicaTopChild.animation.Play("TopSpikesGor");
            level1 = false;
            level2 = true;
            block1 = false;
        }

        // The thresholds at 151 and 157 each subtract 5 from hitrost once, when the score reaches
        // 13 and then 19.
        if (score > 12 && block2)
        {
            hitrost -= 5f;
            block2 = false;
        }

        if (score > 18 && block3)
        {
            hitrost -= 5f;
            block3 = false;
        }

        // level1 is set in Start, and level2 replaces it at score 3, so this block runs for the
        // rest of the game.
        if (level1 || level2)
        {
            // After a "Down" contact, the top spike group moves to a random x in [-2, 2], both
            // spike animations play, and the flag is cleared so this runs once per contact.
            if (spodnjiDotik)
            {
                spawnX = UnityEngine.Random.Range(-2f, 2f);
                var position = startSpicaTop.transform.position;
                position.x = spawnX;
                startSpicaTop.transform.position = position;
                startSpicaTopChild.animation.Play("TopSpikesDol");
                spodnjiDotik = false;
                startSpicaBotChild.animation.Play("BotSpikeDol");
            }

            if (zgornjiDotik)
            {
                spawnX = UnityEngine.Random.Range(-2f, 2f);
                var position2 = startSpicaBot.transform.position;
                position2.x = spawnX;
                startSpicaBot.transform.position = position2;
                startSpicaBotChild.animation.Play("BotSpikeGor");
                // prviDotik skips TopSpikesGor on the first top contact and is cleared afterwards,
                // so every later top contact plays it.
                if (!prviDotik)
                {
                    startSpicaTopChild.animation.Play("TopSpikesGor");
                }

                zgornjiDotik = false;
                prviDotik = false;
            }
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        // "Up" and "Down" contacts do the same work and differ only in which contact flag they
        // raise for Update.
        if (other.tag == "Up")
        {
            Debug.Log("Obracam");
            hitrost = -hitrost;
            score++;
            scoreText.GetComponent<TextMesh>().text =
                RuntimeServices.op_Addition(string.Empty, score);
            zgornjiDotik = true;
        }

        if (other.tag == "Down")
        {
            Debug.Log("Obracam");
            hitrost = -hitrost;
            score++;
            scoreText.GetComponent<TextMesh>().text =
                RuntimeServices.op_Addition(string.Empty, score);
            spodnjiDotik = true;
        }

        if (other.tag == "Spica")
        {
            gameOver = true;
        }
    }
}
