/*
 * Holds a shared ad counter that starts at 2, and ResetAdShowCounter sets it to 2 or 3.
 */
using UnityEngine;

public class AdsShowStaticClass {

	public static int adShowCounter = 2;

		
	public static void ResetAdShowCounter()
	{
		adShowCounter = Random.Range (2, 4);
	}
}
