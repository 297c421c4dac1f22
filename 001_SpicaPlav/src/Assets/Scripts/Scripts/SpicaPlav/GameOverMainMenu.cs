/*
 * A click plays the reverse animations on both spike objects. After 1.1 seconds, Restart loads the
 * MainMenu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverMainMenu : MonoBehaviour
{
    public GameObject topSpice;

    public GameObject botSpice;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        topSpice.animation.Play("GameOverSpiceGorNazaj");
        botSpice.animation.Play("GameOverSpiceDolNazaj");
        // Invoke looks up Restart by its name string, so renaming the method silently breaks the
        // delay.
        Invoke("Restart", 1.1f);
    }

    public virtual void Restart()
    {
        Application.LoadLevel("MainMenu");
    }
}
