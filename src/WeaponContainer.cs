/*
 * Holds sword and bow objects as two Inspector-set arrays.
 */
using UnityEngine;

public class WeaponContainer : MonoBehaviour
{
	public GameObject[] swords;
	public GameObject[] bows;
}
