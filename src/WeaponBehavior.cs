using UnityEngine;

/// <summary>
/// The gun: each shot spends a round; a hit hides the duck and counts it in GameGUI.killedDucks.
/// </summary>
public class WeaponBehavior : MonoBehaviour {

	public static bool isoutofAmmo;
	public int ammo;

	// The flag is static and outlives the scene, so each new gun clears it.
	void Awake () {
		isoutofAmmo = false;
	}

	/// <summary>
	/// One shot at what it hit, null for a miss; with no rounds left it does nothing.
	/// </summary>
	public void Shoot (GameObject target)
	{
		if (ammo <= 0) {
			return;
		}
		ammo--;
		if (target != null && target.activeInHierarchy) {
			target.SetActive (false);
			GameGUI.killedDucks++;
		}
		if (ammo == 0) {
			isoutofAmmo = true;
		}
	}
}
