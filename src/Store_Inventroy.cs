using UnityEngine;

/// <summary>
/// The store's items: inventory type 0 holds the medkits, type 1 the weapons.
/// </summary>
public class Store_Inventroy : MonoBehaviour {

	[System.Serializable]
	public class Inventory_Sub_Type
	{
		public string inventory_Sub_name;
		public int price;
	}

	[System.Serializable]
	public class Inventory_Type
	{
		public Inventory_Sub_Type[] ref_Inventory_Sub_Types;
	}

	public Inventory_Type[] ref_Inventory_Types;

	void Awake ()
	{
		Singleton<Game_Controller>.Instance.ref_Store_Inventory = this;
	}

	public int Get_Madikit ()
	{
		// A new player holds one medkit, as the HUD counts them.
		return PlayerPrefs.GetInt ("Madikit", 1);
	}
}
