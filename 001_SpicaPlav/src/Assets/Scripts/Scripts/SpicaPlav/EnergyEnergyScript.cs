using System;
using System.Collections;
using Boo.Lang.Runtime;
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
        if (vec)
        {
            var y1 = transform.localScale.y;
            y1 = y1 + 0.04f;
            var localScale = transform.localScale;
            localScale.y = y1;
            var result = (transform.localScale = localScale);
            var x = transform.localScale.x;
            x = x + 0.04f;
            var localScale2 = transform.localScale;
            localScale2.x = x;
            var result2 = (transform.localScale = localScale2);
            if (!(gameObject.transform.localScale.x < 1))
            {
                float obj = 1;
                var localScale3 = transform.localScale;
                localScale3.y = obj;
                var result3 = (transform.localScale = localScale3);
                float obj2 = 1;
                var localScale4 = transform.localScale;
                localScale4.x = obj2;
                var result4 = (transform.localScale = localScale4);
                vec = false;
            }
        }
    }

    public virtual IEnumerator OnTriggerEnter2D()
    {
        transform.localScale = new Vector3(0f, 0f, 0f);
        yield return new WaitForSeconds(3f);
        vec = true;
    }
}
