// Stand-in for the weapon asset's script, not the asset: only the counts that TopManagerGame reads and
// sets. Shots are not simulated; the start's `set WeaponBehavior.bulletsLeft N` plays a spent shot.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	public int ammo;
	public int bulletsLeft;
	public int maxAmmo;
}
