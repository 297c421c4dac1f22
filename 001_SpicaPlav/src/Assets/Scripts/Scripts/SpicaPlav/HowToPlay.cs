/*
 * Places the help panel on start and shows either the tilt or the tap hint, depending on the
 * stored input mode and where the panel sits.
 */
using System;
using UnityEngine;

[Serializable]
public class HowToPlay : MonoBehaviour
{
    public int input;

    public int howToFirst;

    public GameObject moveables;

    public GameObject tiltControl;

    public GameObject tapControl;

    public virtual void Start()
    {
        // GetInt returns 0 when the key is missing, so a first run gets 0. The panel is then
        // placed at x -10 and 1 is stored. The field still holds 0, so the second branch waits for
        // a later launch, which places the panel at 0.
        howToFirst = PlayerPrefs.GetInt("howToFirst");
        if (howToFirst == 0)
        {
            var position = moveables.transform.position;
            position.x = -10f;
            moveables.transform.position = position;
            PlayerPrefs.SetInt("howToFirst", 1);
        }

        if (howToFirst == 1)
        {
            var position2 = moveables.transform.position;
            position2.x = 0f;
            moveables.transform.position = position2;
        }
    }

    public virtual void Update()
    {
        // Left of x -2, the stored input decides the hint: 1 shows tiltControl and 0 shows
        // tapControl. Right of -2, both are hidden. At exactly -2, neither branch runs and the
        // current state stays.
        if (!(moveables.transform.position.x >= -2f))
        {
            input = PlayerPrefs.GetInt("input");
            if (input == 1)
            {
                tiltControl.SetActive(true);
                tapControl.SetActive(false);
            }

            if (input == 0)
            {
                tiltControl.SetActive(false);
                tapControl.SetActive(true);
            }
        }

        if (!(moveables.transform.position.x <= -2f))
        {
            tiltControl.SetActive(false);
            tapControl.SetActive(false);
        }
    }
}
