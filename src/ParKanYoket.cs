/*
 * Destroys its object once more than sure seconds of game time have passed since it started.
 */
using UnityEngine;

public class ParKanYoket : MonoBehaviour
{
    public float sure;
    float gecenZaman;
#region FixedUpdate
    void FixedUpdate()
    {
        gecenZaman += Time.deltaTime;
        if (gecenZaman > sure)
        {
           Destroy(gameObject);
        }
    }
    #endregion
}
