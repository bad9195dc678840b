using UnityEngine;

public class HaritaButon : MonoBehaviour 
{
	/// <summary>
	/// Sized for two flag sprites by default. The Inspector can change the length.
	/// </summary>
	public UISprite [] bayraklar = new UISprite[2];

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
