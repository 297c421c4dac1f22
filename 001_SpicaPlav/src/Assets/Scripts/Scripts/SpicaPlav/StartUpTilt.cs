/*
 * A click shows the spica marker at x 1.1 and stores input 1, which HowToPlay reads as the tilt
 * mode.
 */
using System;
using UnityEngine;

[Serializable]
public class StartUpTilt : MonoBehaviour
{
    public GameObject spica;

    public int isStart;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        spica.renderer.enabled = true;
        PlayerPrefs.SetInt("input", 1);
        var position = spica.transform.position;
        position.x = 1.1f;
        spica.transform.position = position;
    }
}
