/*
 * Slides this object sideways every frame at speed, to the left while move is true and to the
 * right otherwise. It stays still until GameControllerC sets speed to 0.2.
 */
using UnityEngine;
using System.Collections;

public class Energy : MonoBehaviour {
    public float xScale;
    public float xPosition;
    public float speed;
    public bool move;
    public Collider2D player;
	// Use this for initialization
	void Start () {

        
        move = true;

        speed = 0;

	}
	
	// Update is called once per frame
	void Update () {

        if(move){
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }

        if (!move)
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }




	}

    /// <summary>
    /// Pushes right at speed 1 for 0.8 seconds, then resumes the leftward drift at 0.2.
    /// </summary>
    public IEnumerator EnergyUp()
    {
        move = false;

        speed = 1.0f;

        yield return new WaitForSeconds(0.8f); 

        speed = 0.2f;

        move = true;
    }
}
