using UnityEngine;

/// <summary>
/// On an enemy's body collider: hands the damage to that enemy.
/// </summary>
public class Enemy_Body : MonoBehaviour {

	public void Damage_Enemey (int damage)
	{
		transform.root.GetComponent<Enemy_AI_Human> ().ApplyDamage (damage);
	}
}
