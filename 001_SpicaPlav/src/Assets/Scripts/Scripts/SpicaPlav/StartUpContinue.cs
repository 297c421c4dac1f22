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
        var flag = true;
        if (spica.renderer.enabled == flag)
        {
            PlayerPrefs.SetInt("isStart", 1);
            Application.LoadLevel("MainMenu");
        }
    }
}
