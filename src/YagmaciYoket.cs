/*
 * Parents itself under the silinecekAskerTG holder and destroys itself once its yagmaci animation
 * passes 97 percent.
 */
using UnityEngine;

public class YagmaciYoket : MonoBehaviour
{

    void Start()
    {
        transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
    }
    void FixedUpdate()
    {
        if(animation["yagmaci"].normalizedTime > 0.97f)
        { 
            Destroy(gameObject);
        }
    }
  
}
