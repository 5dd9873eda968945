using UnityEngine;

/// <summary>
/// One level under MissionMetas: where the player stands and where the enemies start.
/// </summary>
public class LevelMeta : MonoBehaviour {

	public Transform ref_PlayerPOS;
	public Level_Details ref_desire_Level;
	public GameObject[] DoorsToOpen;
	public int ref_selected_enemyIndex;

	// Enemies in each wave of the wave mode, in order.
	public int[] total_waves;

	[System.Serializable]
	public class Level_Details
	{
		public Transform[] ref_StartingPOS;
		public Transform[] ref_Bazooka_StartingPOS;
	}
}
