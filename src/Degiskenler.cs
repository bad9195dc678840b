/*
 * Holds game-wide values in static fields that every scene and script shares for the life of the
 * application; only the two multipliers and dostSure start with set values.
 */
using UnityEngine;

public static class Degiskenler
{
	public static int dostFiyatCarpan = 10 ;//10
	public static int dusmanKarCarpan = 5; //5
	public static bool topAtes;
	public static Vector3 GullePos;
	public static int dost01Siparis;
	public static int dost02Siparis;
	public static int dost03Siparis;
	public static int dostAdNo;
	public static int dusmanAdNo;
	public static int ucanAdNo;

	/// <summary>
	/// The array has eleven entries, so valid indexes are 0 to 10.
	/// </summary>
	public static float[] dostSure = {2,2.5f,2.7f,1,1,1,3.7f,4,4.3f,4.5f,5};
	public static int hedefCan;
	public static int mevcutCan;
	public static float dostKaleCan;
	public static float dusmanKaleCan;
	public static int toplamAltin;
	public static int mevcutAltin;
}
