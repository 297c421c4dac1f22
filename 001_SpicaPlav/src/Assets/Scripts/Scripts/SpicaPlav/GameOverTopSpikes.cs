/*
 * Plays the GameOverSpiceGor animation on this object when it starts, and deactivates the assigned
 * player object.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverTopSpikes : MonoBehaviour
{
    public GameObject score;

    public GameObject player;

    public virtual void Start()
    {
        animation.Play("GameOverSpiceGor");
        player.SetActive(false);
    }

    public virtual void Update()
    {
    }
}
