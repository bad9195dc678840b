using UnityEngine;
using System.Collections;

public class CilCilAltin : MonoBehaviour
{
	void Start ()
	{
		StartCoroutine("YokOL");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Removes the object 0.5 s of scaled game time after Start.
	/// </summary>
	IEnumerator YokOL ()
	{
		yield return new WaitForSeconds(0.5f);
		Destroy (this.gameObject);
	}
}
