/*
 * Runs one round. It waits for the first tap, then moves the player vertically and steers it by
 * tilt or by on-screen Left/Right zones, depending on the stored input mode. Whenever ForPlayer
 * raises a touch flag, it spawns spike prefabs for the current level. The score grows by 7 per
 * bounce, is shown as score / 7 - 1, and picks which of five level flags is on. When gameOver is
 * raised from outside, one frame of Update stops motion and energy spawning, reports and saves the
 * score, and enables the Restart and Menu zones, which darken the overlay before loading a scene.
 */
using UnityEngine;
using System.Collections;

public class GameControllerC : MonoBehaviour
{
    /// <summary>
    /// Vertical speed used in Update. It is 0 until the first tap and 25 afterwards, ForPlayer
    /// negates it on each bounce, and it is zeroed at game over.
    /// </summary>
    public int speed;
    /// <summary>
    /// Starts at 7 and gains 7 per bounce. The shown value is score / 7 - 1, so 14 shows 1 and 77
    /// shows 10.
    /// </summary>
    public int score;
    public int tiltSpeed;
    /// <summary>
    /// Control mode read from PlayerPrefs: 1 steers by accelerometer and 0 by the Left/Right tap
    /// zones. It is set to 3 at game over, so neither steering branch in Update runs.
    /// </summary>
    int input;
    /// <summary>
    /// Read once in Start, so a best saved at game over appears only after the scene loads again.
    /// </summary>
    int highScore;
    public GameObject player;
    public GameObject scoreText;
    public GameObject bestText;
    public GameObject energy;
    public GameObject spikesUp;
    public GameObject spikesDown;
    public GameObject startScene;
    public GameObject gameOverScene;
    public GameObject music;
    public int musicInt;

    public bool start;
    public bool stop;
    public bool gameOver;
    /// <summary>
    /// Lets the Restart and Menu zones respond. It stays false until game over.
    /// </summary>
    public bool canClick;

    /// <summary>
    /// At most one of these is true at a time. While one is set, Update lerps the overlay colour
    /// towards black or towards clear.
    /// </summary>
    bool startFadeBlack;
    bool startFadeClear;

    public GUITexture black;

    public GameObject[] prefab1;
    public GameObject[] prefab2;
    public GameObject[] prefab3;
    public GameObject[] prefab4;
    public GameObject[] prefab5;

    public GameObject[] prefab11;
    public GameObject[] prefab22;
    public GameObject[] prefab33;
    public GameObject[] prefab44;
    public GameObject[] prefab55;

    /// <summary>
    /// Set by FadeOut and FadeOutToMenu, so further Restart or Menu presses during the fade start
    /// no second scene load.
    /// </summary>
    bool blocker;

    public GameObject banner;
    public Energy energyScript;

    bool spawnBlockUp;
    bool spawnBlockDown;

    /// <summary>
    /// Raised by ForPlayer after a bounce. Update then starts one spawner for the current level and
    /// clears the flag, so each bounce spawns once. spodnjiDotik drives the Down spawners and
    /// zgornjiDotik the Up spawners.
    /// </summary>
    public bool spodnjiDotik;
    public bool zgornjiDotik;

    /// <summary>
    /// Only one score band in Update matches a given score, and each band clears the previous flag
    /// and sets its own.
    /// </summary>
    public bool level1;
    public bool level2;
    public bool level3;
    public bool level4;
    public bool level5;


    
    void Start()
    {

        // Stretches the overlay over the whole screen and shows it; FadeIn then fades it towards
        // clear.
        black.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);

        black.enabled = true;

        blocker = false;

        banner.SetActive(false);

        stop = false;

        StartCoroutine(FadeIn());

        // Keeps the display from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        highScore = PlayerPrefs.GetInt("Best");

        musicInt = PlayerPrefs.GetInt("music");
        input = PlayerPrefs.GetInt("input");

        // 7 corresponds to a shown score of 0. The score text is only written once score exceeds
        // 7.
        score = 7;

        speed = 0;

        level1 = true;

        level2 = false;

        level3 = false;

        level4 = false;

        level5 = false;
        
        start = false;
        zgornjiDotik = false;
        spodnjiDotik = false;

        canClick = false;


    }


    void Update()
    {

        bestText.GetComponent<TextMesh>().text = "" + highScore;

        // The first Fire1 press starts the run: vertical speed, optional music, energy drift,
        // energy spawning and the intro animations. start then stays true, so this block runs
        // once.
        if(!start){
            
            if(Input.GetButton("Fire1")){
                speed = 25;

                if (musicInt == 1) { music.SetActive(true); }

                energyScript.speed = 0.2f;
                StartCoroutine(SpawnEnergy());


                startScene.animation.Play();
                scoreText.animation.Play("StartScore");
                start = true;

            
            }
        }

        // gameOver is cleared at the end of this block, so game-over handling runs on one frame
        // each time the flag is raised.
        if (gameOver)
        {
            // stop ends the SpawnEnergy loop after its current wait.
            stop = true;
            energyScript.speed = 0;
            canClick = true;

            gameOverScene.SetActive(true);

            gameOverScene.animation.Play();
            player.animation.Play();

            input = 3;

            speed = 0;

            banner.SetActive(true);
            
            gameOver = false;

            // Reports the shown score; for example, a score of 84 reports 11.
            Social.ReportScore((score / 7 - 1), "YOUR_LEADERBOARD_ID", (bool success) => {
            });


            // Best holds a shown score, so it is scaled by 7 for the comparison. With Best 3 the
            // threshold is 22: a score of 28 (shown 3) stores 3, and a score of 21 (shown 2)
            // stores nothing.
            if (score > highScore * 7 + 1) {

                PlayerPrefs.SetInt("Best", (score / 7 - 1));
            
            }

            
        }


        // The bands use the raw score; 77, 182, 322 and 497 correspond to shown scores 10, 25, 45
        // and 70.
        if (score >= 77 && score < 182) {

            level1 = false;

            level2 = true; 
        
        }

        if (score >= 182 && score < 322) { 
            
            level2 = false;

            level3 = true;
        
        }


        if (score >= 322 && score < 497)
        {

            level3 = false;

            level4 = true;

        } 
        
        if (score >= 497) { 
            
            level4 = false;

            level5 = true;
        
        
        }

        // Each frame moves the colour a deltaTime-scaled share of the remaining distance, so the
        // fade eases out gradually. Clearing runs at twice the darkening rate.
        if (startFadeBlack) {

            black.color = Color.Lerp(black.color, Color.black, 1 * Time.deltaTime); 
        }

        if (startFadeClear) {

            black.color = Color.Lerp(black.color, Color.clear, 2 * Time.deltaTime);
        
        }


        // Tilt mode uses only the accelerometer's x axis, scaled by tiltSpeed and by half the
        // frame time.
        if (input == 1 && start) {

            Vector3 temp = Vector3.zero;
            temp.x = Input.acceleration.x;
            
            player.transform.Translate(temp * tiltSpeed * Time.deltaTime * 0.5f);
        
        }


        // A zero-direction raycast from the pointer returns the 2D collider under it, and the
        // collider's tag identifies the tapped zone.
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hitInfo = Physics2D.Raycast(mouse, Vector2.zero);



        if (hitInfo.collider != null) {

            // Tap mode: holding Fire1 on a Left or Right zone moves the player sideways at
            // tiltSpeed times 0.2 per second.
            if (input == 0 && start)
            {
                if (Input.GetButton("Fire1") && hitInfo.collider.tag == "Left" && start)
                {
                    Debug.Log("Left");

                
                    player.transform.Translate(new Vector3(-(tiltSpeed * Time.deltaTime * 0.2f), 0, 0));
                }

                if (Input.GetButton("Fire1") && hitInfo.collider.tag == "Right" && start)
                {
                
                    player.transform.Translate(new Vector3(tiltSpeed * Time.deltaTime * 0.2f, 0, 0));
                }
            }

            // GetButtonDown fires only on the press frame. canClick limits this to after game
            // over, and blocker limits it to the first press.
            if (Input.GetButtonDown("Fire1") && hitInfo.collider.tag == "Restart" && canClick && !blocker)
            {
                StartCoroutine(FadeOut());
            
            }

            if (Input.GetButtonDown("Fire1") && hitInfo.collider.tag == "Menu" && canClick && !blocker)
            {
                StartCoroutine(FadeOutToMenu());
            }

        }
             
        // Applied every frame. With speed 25 the player moves 5 units per second, upward or
        // downward by the sign ForPlayer last set.
        player.transform.Translate(new Vector3(0, speed * Time.deltaTime * 0.2f, 0));

        // Uses integer division, so a score of 20 still shows 1.
        if (score > 7) { scoreText.GetComponent<TextMesh>().text = "" + (score / 7 - 1); }
        // Each level draws from its own arrays: prefab1 to prefab5 for Up spawns and prefab11 to
        // prefab55 for Down spawns.
        if (level1)
        {

            if (zgornjiDotik)
            {
                StartCoroutine(SpawnUp1());

                zgornjiDotik = false;

            }

            if (spodnjiDotik)
            {

                StartCoroutine(SpawnDown1());

                spodnjiDotik = false;

            }

        }
        if (level2)
        {
            if (zgornjiDotik)
            {
                StartCoroutine(SpawnUp2());

                zgornjiDotik = false;

            }

            if (spodnjiDotik)
            {
                
                StartCoroutine(SpawnDown2());

                spodnjiDotik = false;

            }

        }
        if (level3)
        {
            if (zgornjiDotik)
            {
                StartCoroutine(SpawnUp3());

                zgornjiDotik = false;

            }

            if (spodnjiDotik)
            {
            
                StartCoroutine(SpawnDown3());

                spodnjiDotik = false;

            }

        }
        if (level4)
        {
            if (zgornjiDotik)
            {
                StartCoroutine(SpawnUp4());

                zgornjiDotik = false;

            }

            if (spodnjiDotik)
            {
               
                StartCoroutine(SpawnDown4());

                spodnjiDotik = false;

            }

        }
        if (level5)
        {
            if (zgornjiDotik)
            {
                StartCoroutine(SpawnUp5());

                zgornjiDotik = false;

            }

            if (spodnjiDotik)
            {

                StartCoroutine(SpawnDown5());

                spodnjiDotik = false;

            }

        }

    }

    /// <summary>
    /// Picks an index from 0 to Length - 1, so the array must not be empty. It instantiates that
    /// prefab at the controller's position, plays InUp on the first object tagged SpikesUp, waits
    /// 1.6 seconds, plays OutUp and destroys that object one second later.
    /// </summary>
    IEnumerator SpawnUp1()
    {

        int i = Random.Range(0, prefab1.Length);

        Instantiate(prefab1[i], transform.position, transform.rotation);

        Debug.Log("Spawned"); 

        // Overwritten by every Up spawn, so the field holds whichever object the latest lookup
        // found.
        spikesUp = GameObject.FindGameObjectWithTag("SpikesUp");

        spikesUp.animation.Play("InUp");



        yield return new WaitForSeconds(1.6f);

       

        
        spikesUp.animation.Play("OutUp");

        Destroy(spikesUp, 1);

    }


    IEnumerator SpawnUp2()
    {

        int i = Random.Range(0, prefab2.Length);

        Instantiate(prefab2[i], transform.position, transform.rotation);

        Debug.Log("Spawned");

        spikesUp = GameObject.FindGameObjectWithTag("SpikesUp");

        spikesUp.animation.Play("InUp");



        yield return new WaitForSeconds(1.6f);



        spikesUp.animation.Play("OutUp");

        Destroy(spikesUp, 1);

    }


    IEnumerator SpawnUp3()
    {

        int i = Random.Range(0, prefab3.Length);

        Instantiate(prefab3[i], transform.position, transform.rotation);

        Debug.Log("Spawned");

        spikesUp = GameObject.FindGameObjectWithTag("SpikesUp");

        spikesUp.animation.Play("InUp");



        yield return new WaitForSeconds(1.6f);



        spikesUp.animation.Play("OutUp");

        Destroy(spikesUp, 1);

    }


    IEnumerator SpawnUp4()
    {

        int i = Random.Range(0, prefab4.Length);

        Instantiate(prefab4[i], transform.position, transform.rotation);

        Debug.Log("Spawned");

        spikesUp = GameObject.FindGameObjectWithTag("SpikesUp");

        spikesUp.animation.Play("InUp");



        yield return new WaitForSeconds(1.6f);



        spikesUp.animation.Play("OutUp");

        Destroy(spikesUp, 1);

    }


    IEnumerator SpawnUp5()
    {

        int i = Random.Range(0, prefab5.Length);

        Instantiate(prefab5[i], transform.position, transform.rotation);

        Debug.Log("Spawned");

        spikesUp = GameObject.FindGameObjectWithTag("SpikesUp");

        spikesUp.animation.Play("InUp");

        

        yield return new WaitForSeconds(1.6f);



        spikesUp.animation.Play("OutUp");

        Destroy(spikesUp, 1);

    }




    /// <summary>
    /// Mirrors SpawnUp1 for the bottom, using prefab11, the SpikesDown tag and the InDown and
    /// OutDown clips; the numbered variants differ only in their arrays.
    /// </summary>
    IEnumerator SpawnDown1()
    {

        int i = Random.Range(0, prefab11.Length);

        Instantiate(prefab11[i], transform.position, transform.rotation);

        Debug.Log("Spawned");

        spikesDown = GameObject.FindGameObjectWithTag("SpikesDown");

        spikesDown.animation.Play("InDown");



        yield return new WaitForSeconds(1.6f);



        spikesDown.animation.Play("OutDown");

        Destroy(spikesDown, 1);

    }


    IEnumerator SpawnDown2()
    {

        int i = Random.Range(0, prefab22.Length);

        Instantiate(prefab22[i], transform.position, transform.rotation);

        Debug.Log("Spawned");

        spikesDown = GameObject.FindGameObjectWithTag("SpikesDown");

        spikesDown.animation.Play("InDown");



        yield return new WaitForSeconds(1.6f);



        spikesDown.animation.Play("OutDown");

        Destroy(spikesDown, 1);

    }


    IEnumerator SpawnDown3()
    {

        int i = Random.Range(0, prefab33.Length);

        Instantiate(prefab33[i], transform.position, transform.rotation);

        Debug.Log("Spawned");

        spikesDown = GameObject.FindGameObjectWithTag("SpikesDown");

        spikesDown.animation.Play("InDown");



        yield return new WaitForSeconds(1.6f);



        spikesDown.animation.Play("OutDown");

        Destroy(spikesDown, 1);

    }


    IEnumerator SpawnDown4()
    {

        int i = Random.Range(0, prefab44.Length);

        Instantiate(prefab44[i], transform.position, transform.rotation);

        Debug.Log("Spawned");

        spikesDown = GameObject.FindGameObjectWithTag("SpikesDown");

        spikesDown.animation.Play("InDown");



        yield return new WaitForSeconds(1.6f);



        spikesDown.animation.Play("OutDown");

        Destroy(spikesDown, 1);

    }


    IEnumerator SpawnDown5()
    {

        int i = Random.Range(0, prefab55.Length);

        Instantiate(prefab55[i], transform.position, transform.rotation);

        Debug.Log("Spawned");

        spikesDown = GameObject.FindGameObjectWithTag("SpikesDown");

        spikesDown.animation.Play("InDown");



        yield return new WaitForSeconds(1.6f);



        spikesDown.animation.Play("OutDown");

        Destroy(spikesDown, 1);

    }


    /// <summary>
    /// Clears the overlay for three seconds, then stops lerping at whatever colour it has reached.
    /// </summary>
    IEnumerator FadeIn()
    {

        startFadeClear = true;

        startFadeBlack = false;

        yield return new WaitForSeconds(3);


        startFadeClear = false;

        startFadeBlack = false;
    }

    /// <summary>
    /// Darkens the overlay for 1.2 seconds and then loads Level1; FadeOutToMenu does the same with
    /// MainMenu.
    /// </summary>
    IEnumerator FadeOut()
    {

        blocker = true;

        startFadeClear = false;

        startFadeBlack = true;

        yield return new WaitForSeconds(1.2f);

        Application.LoadLevel("Level1");


        startFadeClear = false;

        startFadeBlack = false;
    }

    IEnumerator FadeOutToMenu()
    {

        blocker = true;

        startFadeClear = false;

        startFadeBlack = true;

        yield return new WaitForSeconds(1.2f);

        Application.LoadLevel("MainMenu");


        startFadeClear = false;

        startFadeBlack = false;
    }


    /// <summary>
    /// Waits 5 seconds, then places one energy prefab every 5 seconds at a random point with x in
    /// -1.84 to 1.84 and y in -2.77 to 3.36. stop is checked before each spawn and after each wait.
    /// </summary>
    IEnumerator SpawnEnergy()
    {

        yield return new WaitForSeconds(5);


        while (true)
        {

            for (int i = 0; i < 1; i++)
            {




                if (!stop) { Instantiate(energy, new Vector2(Random.Range(-1.84f, 1.84f), Random.Range(-2.77f, 3.36f)), Quaternion.identity); }


                yield return new WaitForSeconds(5);




            }

         
                // Leaves the loop and ends the coroutine.
                if (stop)
                {

                    break;




                }
       

        }

    }



}
