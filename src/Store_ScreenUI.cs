using UnityEngine;
using Billing;

/// <summary>
/// Buys the store's items through in-app billing, beside Store_Selection_Handler.
/// </summary>
public class Store_ScreenUI : MonoBehaviour {

	/// <summary>
	/// Buys item sub_item of the open tab. A paid weapon is saved as owned (1 under its name), a
	/// paid medkit adds one to "Madikit"; an unpaid purchase changes nothing.
	/// </summary>
	public void SubItemClicked (int sub_item)
	{
		Store_Selection_Handler ref_handler = GetComponent<Store_Selection_Handler> ();
		Store_Inventroy ref_inventory = ref_handler.ref_store_Setting;
		int type = ref_handler.isweaponactive ? 1 : 0;
		string item_name = ref_inventory.ref_Inventory_Types [type].ref_Inventory_Sub_Types [sub_item].inventory_Sub_name;

		if (!InAppBilling.Purchase (item_name))
		{
			ref_handler.ref_fail_buy_Popup.SetActive (true);
			return;
		}

		if (ref_handler.isweaponactive)
			PlayerPrefs.SetInt (item_name, 1);
		else
			PlayerPrefs.SetInt ("Madikit", ref_inventory.Get_Madikit () + 1);
		ref_handler.ref_comp_buy_Popup.SetActive (true);
	}
}
