/*
 * A click works only once a control choice has enabled the spica renderer. It then stores isStart
 * as 1 and loads MainMenu.
 */
using System;
using UnityEngine;

[Serializable]
public class StartUpContinue : MonoBehaviour
{
    public GameObject spica;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        if (spica.renderer.enabled)
        {
            PlayerPrefs.SetInt("isStart", 1);
            Application.LoadLevel("MainMenu");
        }
    }
}
