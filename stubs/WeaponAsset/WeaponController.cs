// Stand-in for the weapon asset's WeaponController: LaunchWeapon(index) launches a copy of that
// weapon's projectile prefab from the controller, facing the controller's way.
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	public GameObject[] projectiles;

	public void LaunchWeapon(int index)
	{
		Instantiate(projectiles[index], transform.position, transform.rotation);
	}
}
