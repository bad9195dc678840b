/*
 * Scrolls the material texture vertically, wrapping at 1, so one cycle takes 50 game seconds.
 */
using UnityEngine;

public class Selale : MonoBehaviour
{
    float v;
#region FixedUpdate

    void FixedUpdate()
    {
        v += Time.deltaTime/50;
        if (v > 1)
        {
            v = 0;
        }
        renderer.material.mainTextureOffset = new Vector2(0, v);
    }
    #endregion
}
