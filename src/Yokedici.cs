/*
 * Destroys any object tagged ok that enters this object's trigger.
 */
using UnityEngine;

public class Yokedici : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider carpan)
    {
        if (carpan.tag == "ok")
        {
            Destroy(carpan.gameObject);
        }
    }
}
