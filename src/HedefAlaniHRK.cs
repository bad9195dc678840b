/*
 * While the left button is held, follows the x of the mouse ray's hit within 200 units, keeping y
 * at 0.2 and z at 0.
 */
using UnityEngine;

public class HedefAlaniHRK : MonoBehaviour
{
	void Start ()
	{
	
	}
	

	void Update ()
	{
		if (Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit ;
			
			if(Physics.Raycast( ray, out hit , 200))
			{
				this.transform.position = new Vector3( hit.point.x , 0.2f , 0);
			}
		}
	}
}
