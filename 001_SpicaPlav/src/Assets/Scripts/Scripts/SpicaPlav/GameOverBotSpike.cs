/*
 * Plays the GameOverSpiceDol animation on this object when it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverBotSpike : MonoBehaviour
{
    public virtual void Start()
    {
        animation.Play("GameOverSpiceDol");
    }

    public virtual void Update()
    {
    }
}
