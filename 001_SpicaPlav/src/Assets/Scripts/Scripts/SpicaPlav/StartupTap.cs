/*
 * On start, reads isStart and resets it to 0. If it was 1 or more, the scene loads MainMenu right
 * away, so the skip happens once. A click shows the spica marker at x -1.2 and stores input 0.
 */
using System;
using UnityEngine;

[Serializable]
public class StartupTap : MonoBehaviour
{
    public GameObject spica;

    public int isStart;

    public virtual void Start()
    {
        isStart = PlayerPrefs.GetInt("isStart");
        PlayerPrefs.SetInt("isStart", 0);
        if (isStart >= 1)
        {
            Application.LoadLevel("MainMenu");
        }
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        spica.renderer.enabled = true;
        PlayerPrefs.SetInt("input", 0);
        var position = spica.transform.position;
        position.x = -1.2f;
        spica.transform.position = position;
        // Clearing isStart here undoes any earlier value, so only a continue click can set it
        // again.
        PlayerPrefs.SetInt("isStart", 0);
    }
}
