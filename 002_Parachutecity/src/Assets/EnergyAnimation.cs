/*
 * Two and a half seconds after starting, plays EnergyOut and destroys its object a quarter second
 * later.
 */
using UnityEngine;
using System.Collections;

public class EnergyAnimation : MonoBehaviour {
	// Use this for initialization
	void Start () {
      
        StartCoroutine(Go());
	}
  
    IEnumerator Go()
    {
        yield return new WaitForSeconds(2.5f);

        animation.Play("EnergyOut");
        
        Destroy(gameObject, 0.25f);
    }

}
