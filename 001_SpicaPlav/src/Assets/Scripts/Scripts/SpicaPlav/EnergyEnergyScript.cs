/*
 * Shrinks this object to nothing when something enters its trigger, waits three seconds, then
 * grows it back. The trigger handler runs as a coroutine: it zeroes the scale and, after the wait,
 * sets vec. Update sees vec and regrows the object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnergyEnergyScript : MonoBehaviour
{
    public GameObject energy;

    public bool vec;

    public float scale;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // While vec is set, x and y each gain 0.04 per frame, so a regrow from 0 takes about 25
        // frames; z stays 0.
        if (vec)
        {
            var localScale = transform.localScale;
            localScale.y += 0.04f;
            transform.localScale = localScale;
            var localScale2 = transform.localScale;
            localScale2.x += 0.04f;
            transform.localScale = localScale2;
            // The scale is clamped to exactly 1 on x and y, and vec is cleared so growth stops.
            if (!(gameObject.transform.localScale.x < 1))
            {
                var localScale3 = transform.localScale;
                localScale3.y = 1;
                transform.localScale = localScale3;
                var localScale4 = transform.localScale;
                localScale4.x = 1;
                transform.localScale = localScale4;
                vec = false;
            }
        }
    }

    /// <summary>
    /// Unity runs an IEnumerator-returning trigger message as a coroutine, so the three-second wait
    /// does not block the frame.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter2D()
    {
        transform.localScale = new Vector3(0f, 0f, 0f);
        yield return new WaitForSeconds(3f);
        vec = true;
    }
}
