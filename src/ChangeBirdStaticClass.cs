/*
 * Holds one shared flag, false by default, that any code can read or set.
 */
using UnityEngine;

public class ChangeBirdStaticClass {

	public static bool isChangeBird = false;
}
