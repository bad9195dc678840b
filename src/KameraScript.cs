/*
 * Turns one- and two-finger touches into camera pan, tilt and zoom. Unless kilit is set, Update
 * picks pan for one finger or zoom for two. When a touch begins it snapshots position, rotation
 * and zoom, and on movement it offsets those snapshots by how far the fingers have travelled since
 * then. RefreshCamera then clamps the targets and eases the camera towards them each frame;
 * KameraKilit and KameraKilitAc freeze and release the mode choice and the tilt.
 */
using UnityEngine;

public class KameraScript : MonoBehaviour
{
	const float viewSize = 16;
	const float viewMargin = 10;
	const float animSpeed = 50;
	public Camera camMain;
	public Transform camTransform;
	public Transform zoomTransform;
	bool kilit;
	public Transform myTransform;
	bool yaklasma, gezinme;
	Vector3 currentPosition, oldPosition;
	Vector3 currentRotation, oldRotation;
	float currentZoom, oldZoom;
	float minView = 25, maxView = 60;
	float firstDistance;
	float screenRate;
	Vector2[] oldMousePos = new Vector2[2];
	
	void Start ()
	{
		myTransform = transform;
		currentPosition = myTransform.position;
		currentRotation = myTransform.eulerAngles;
		// On a 16:9 screen, screenRate is about 1.78, so maxView becomes 25 + 50 / 1.78, about 53.
		screenRate = (float)Screen.width / (float)Screen.height;
		maxView = minView + (animSpeed / screenRate);
	}
	
	void Update ()
	{
		bool[] touchStart = new bool[2];
		bool[] touchMove = new bool[2];
		bool[] touchEnd = new bool[2];
		Vector2[] mousePos = new Vector2[2];
		
		if (Input.touchCount > 0)
		{
			touchStart[0] = Input.GetTouch(0).phase == TouchPhase.Began ? true : false;
			touchMove[0]  = Input.GetTouch(0).phase == TouchPhase.Moved ? true : false;
			touchEnd[0]   = Input.GetTouch(0).phase == TouchPhase.Ended ? true : false;
			mousePos[0]   = Input.GetTouch(0).position;
		}
		
		if (Input.touchCount > 1)
		{
			touchStart[1] = Input.GetTouch(1).phase == TouchPhase.Began ? true : false;
			touchMove[1]  = Input.GetTouch(1).phase == TouchPhase.Moved ? true : false;
			touchEnd[1]   = Input.GetTouch(1).phase == TouchPhase.Ended ? true : false;
			mousePos[1]   = Input.GetTouch(1).position;
		}
		
		if ( kilit == false )
		{
			if ( Input.touchCount > 1 )
			{
				yaklasma = true;
				gezinme = false;
			}
			else if ( Input.touchCount > 0 )
			{
				yaklasma = false;
				gezinme = true;
			}
			else
			{
				yaklasma = false;
				gezinme = false;
			}
		}
		
		if ( touchStart[0] || touchStart[1] )
		{
			oldMousePos[0] = mousePos[0];
			oldMousePos[1] = mousePos[1];
			oldPosition = 	currentPosition;
			oldRotation = 	currentRotation;
			oldZoom = 		currentZoom;
			
			if ( yaklasma )
			    firstDistance = Vector3.Distance( camMain.ScreenToViewportPoint( mousePos[0] ), camMain.ScreenToViewportPoint( mousePos[1] ) );
		}	 
		
		if ( touchMove[0] || touchMove[1] )
		{
			if ( gezinme )
			{
				// The offset is in viewport units. Dragging 192 pixels left on a 1920-pixel-wide
				// full-screen camera gives mp.x 0.1, which moves x by 0.1 × 16 × zoom; a drag of a
				// tenth of the height tilts the camera by 6 degrees.
				Vector3 mp = camMain.ScreenToViewportPoint ( ( oldMousePos[0] - mousePos[0] ) );
				currentPosition.x = oldPosition.x + mp.x * viewSize * currentZoom;
				currentRotation.x = oldRotation.x + mp.y * 60;   
			}
			
			if ( yaklasma )
			{
				currentZoom = oldZoom + ( Vector3.Distance( camMain.ScreenToViewportPoint( mousePos[0] ), camMain.ScreenToViewportPoint( mousePos[1] ) ) - firstDistance );
			}
		}
		
		RefreshCamera();
		
	}
	
	void RefreshCamera()
	{
		// At zoom 0.5 the zoom child moves to z 4.5, x is held between 6 and 14, and y drops to
		// 1.4. At zoom 0, x is pinned to 10, so panning has no effect.
		currentZoom = Mathf.Clamp(currentZoom, 0, 1);
		zoomTransform.localPosition = Vector3.Lerp(zoomTransform.localPosition, new Vector3(0, 0, currentZoom*9f), Time.deltaTime*animSpeed);
			
		currentPosition.x = Mathf.Clamp(currentPosition.x, -(currentZoom*8f) + viewMargin, (currentZoom*8f) + viewMargin);
		currentPosition.y = 2f - (currentZoom*1.2f);
		// Lerp clamps its factor, so below 50 frames per second deltaTime × 50 exceeds 1 and the
		// camera snaps straight to the target.
		myTransform.position = Vector3.Lerp(myTransform.position, currentPosition, Time.deltaTime * animSpeed);
		
		if(!kilit)
		{
			currentRotation.x = Mathf.Clamp(currentRotation.x, 20, 80);
			myTransform.eulerAngles = Vector3.Lerp(myTransform.eulerAngles, currentRotation, Time.deltaTime * animSpeed);
		}
	}
	
	public void KameraKilit()
	{
		currentZoom = 0;
		
		kilit = true;
	}
	
	public void KameraKilitAc()
	{
		
		kilit = false;
	}
}
