/*
 * Holds a reference to a tip label; Start and Update do nothing.
 */
using UnityEngine;

public class GameTip : MonoBehaviour {
	
	public UILabel gameTipLBL;
	
	void Start () {
		
	}
	

	void Update () {
	
	}
}
