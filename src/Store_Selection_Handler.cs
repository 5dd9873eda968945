/*
 * Runs a store screen that shows one item at a time from either a weapon list or a medikit list.
 * isweaponactive chooses which list the Next/Previous buttons step through. Stepping calls
 * Click_weapon or click_Medikit, which fill the shared name, image and price widgets. For weapons,
 * an owned flag read from PlayerPrefs under the matching store-inventory sub-type name decides
 * whether Continue or the buy panel is shown. Buy_Click hands the current cursor to the
 * Store_ScreenUI on the same GameObject, and Awake registers the component with the
 * Game_Controller singleton.
 */
using UnityEngine;
using UnityEngine.UI;
public class Store_Selection_Handler : MonoBehaviour {

	public Text Object_name;
	public Image Object_Image;
	public GameObject Buy_Objects;
	public Text object_price;



	/// <summary>
	/// Cursor into ref_weapons_Details. The Next/Previous cycle keeps it between 1 and Length-1,
	/// and OnEnable and the Weapon tab reset it to 1.
	/// </summary>
	int temp_weapon_no;
	/// <summary>
	/// Cursor into ref_Medikit_Details, cycled over the full range 0 to Length-1.
	/// </summary>
	int temp_medikit_no;

	/// <summary>
	/// True while the weapon list is shown. Selection_Buttons and Buy_Click branch on it, and
	/// Clicks_Handler switches it.
	/// </summary>
	[HideInInspector]
	public bool isweaponactive;
	
	public Store_Inventroy ref_store_Setting;
	public GameObject Continue_Btn;
	
	/// <summary>
	/// One store entry per weapon. ref_weapon_image is its list thumbnail, tinted by ownership and
	/// selection.
	/// </summary>
	[System.Serializable]
	public class weapons_Details
	{
		public string ref_weapon_name;
		public int ref_weapon_id;
		public int ref_price;
		
		public Sprite ref_weapon_sprite;
		public Image  ref_weapon_image;

	}

	public weapons_Details[] ref_weapons_Details;




	[System.Serializable]
	public class Medikit_Details
	{
		public string ref_medikit_name;
		public int ref_medikit_id;
		public int ref_medikit_price;
		
		public Sprite ref_medikit_sprite;
		public Image  ref_medikit_image;
		
	}
	public Medikit_Details[] ref_Medikit_Details;

	int previous_medikit,current_medikit;

	/// <summary>
	/// Runs each time the store is shown. It reopens on weapon entry 1 with the buy panel hidden,
	/// and shows Continue only once play has been pressed on the main menu.
	/// </summary>
	private void OnEnable ()
	{
		temp_weapon_no =1;
		isweaponactive = true;
		Buy_Objects.SetActive (false);

		if (!Singleton<Game_Controller>.Instance.ref_MainMenuUI.isplaypressed)
		{

			Continue_Btn.SetActive(false);
		}else
		{
			
			Continue_Btn.SetActive(true);
		}



	}

	public GameObject ref_buy_Popup;
	public GameObject ref_fail_buy_Popup;
	public GameObject ref_comp_buy_Popup;


	void Awake () 
	{
		Singleton<Game_Controller>.Instance.ref_store_selection_handler = this;
	}

	void Start ()
	{

		
		ref_buy_Popup.SetActive (false);
		ref_fail_buy_Popup.SetActive (false);
		ref_comp_buy_Popup.SetActive (false);

		// Start runs after the first OnEnable; Continue again shows only after play was pressed.
		Continue_Btn.SetActive(Singleton<Game_Controller>.Instance.ref_MainMenuUI.isplaypressed);

		// Initial game weapon number 2 matches what Click_weapon sets for entry 1 (1 + 1).
		Singleton<Game_Controller>.Instance.active_weapon_no = 2;
		selected_Weapon_Gun=0;
		
	}

	void Update ()
	{

	}

	/// <summary>
	/// Index of the weapon picked in the store, or 0 while a medikit is shown.
	/// </summary>
	[HideInInspector]
	public int selected_Weapon_Gun;
	public void Selection_Buttons (string Button_Name)
	{


		if(isweaponactive)
		{
			switch (Button_Name)
			{
			case "Next":
				temp_weapon_no++;	
				// Weapon cycling skips entry 0. With 4 entries, Next goes 1, 2, 3 and then wraps
				// to 1, and Previous from 1 wraps to 3.
				if(temp_weapon_no > ref_weapons_Details.Length-1)
				{
					temp_weapon_no=1;

				}
			
				break;

			case "Previous":
				temp_weapon_no--;
				if(temp_weapon_no < 1)
				{
					temp_weapon_no=ref_weapons_Details.Length-1;
					
				}

				break;
			}

				// Runs for any button name, so an unrecognised name just re-shows the current
				// weapon.
				Click_weapon (temp_weapon_no);



		}else
		{



			switch (Button_Name)
			{
			case "Next":
				temp_medikit_no++;	
				// Medikits cycle over every entry. With 3 entries, Next from 2 wraps to 0 and
				// Previous from 0 wraps to 2.
				if(temp_medikit_no > ref_Medikit_Details.Length-1)
				{
					temp_medikit_no=0;

				}
				
				break;
				
			case "Previous":
				temp_medikit_no--;
				if(temp_medikit_no < 0)
				{
					temp_medikit_no=ref_Medikit_Details.Length-1;
					
				}
				
				break;
			}

			click_Medikit (temp_medikit_no);
		}

	}



	public void Click_weapon (int weapon_no)
	{
		selected_Weapon_Gun = weapon_no;
		
		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
		
		// The game-wide weapon number is one more than the store index, so entry 1 becomes weapon
		// 2.
		Singleton<Game_Controller>.Instance.active_weapon_no = weapon_no+1;


		Object_name.text = ref_weapons_Details [weapon_no].ref_weapon_name;
		Object_Image.sprite = ref_weapons_Details [weapon_no].ref_weapon_sprite;
		Object_Image.SetNativeSize ();
		
		// The cursor is replaced by the entry's ref_weapon_id, so later Next/Previous steps start
		// from that id rather than from weapon_no.
		temp_weapon_no = ref_weapons_Details [weapon_no].ref_weapon_id;

		// Ownership is a PlayerPrefs int keyed by the sub-type name in store inventory type 1 at
		// the same index. A value of 1 means owned, and a missing key reads as 0. Owned items get
		// Continue and a white thumbnail; unowned ones get a black thumbnail, the store price and
		// the buy panel.
		if (PlayerPrefs.GetInt (ref_store_Setting.ref_Inventory_Types [1].ref_Inventory_Sub_Types [weapon_no].inventory_Sub_name, 0) == 1) {
			
			ref_weapons_Details[weapon_no].ref_weapon_image.color= Color.white;
			
			Continue_Btn.SetActive(true);
			Buy_Objects.SetActive(false);
		}else
		{
			Continue_Btn.SetActive(false);
			ref_weapons_Details[weapon_no].ref_weapon_image.color= Color.black;
			
			object_price.text = ref_store_Setting.ref_Inventory_Types[1].ref_Inventory_Sub_Types[weapon_no].price.ToString();
			Buy_Objects.SetActive(true);
			
		}
		
		

	}

	/// <summary>
	/// Tints every weapon thumbnail from entry 1 up by ownership, then marks the entry at the
	/// cursor red. Entry 0 is not touched.
	/// </summary>
	void click_Weapon_Effect ()
	{
		for (int i=1; i<ref_weapons_Details.Length; i++) {

			if (PlayerPrefs.GetInt (ref_store_Setting.ref_Inventory_Types [1].ref_Inventory_Sub_Types [i].inventory_Sub_name, 0) == 1) {
				
				ref_weapons_Details [i].ref_weapon_image.color= Color.white;
		
			}else
			{
				ref_weapons_Details [i].ref_weapon_image.color= Color.black;

			}
		
		}
		ref_weapons_Details [temp_weapon_no].ref_weapon_image.color= Color.red;


	}

	/// <summary>
	/// Medikits take their price from their own entry and have no ownership check, so the buy panel
	/// stays as Clicks_Handler set it.
	/// </summary>
	public void click_Medikit (int medikitno)
	{
		selected_Weapon_Gun = 0;
		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();

		Object_name.text = ref_Medikit_Details [medikitno].ref_medikit_name;
		Object_Image.sprite = ref_Medikit_Details [medikitno].ref_medikit_sprite;
		Object_Image.SetNativeSize ();
		temp_medikit_no = ref_Medikit_Details [medikitno].ref_medikit_id;
		object_price.text = ref_Medikit_Details [medikitno].ref_medikit_price.ToString();

	
	}

	/// <summary>
	/// Each pass overwrites Continue from entry i, so after the loop it reflects the last weapon's
	/// ownership. The exception is when the weapon at temp_weapon_no is owned: then the buy panel
	/// is hidden and Continue forced on, a check that does not depend on i.
	/// </summary>
	public void Basic_Store_Settings ()
	{

		for (int i=0; i<ref_weapons_Details.Length; i++) {

			if (PlayerPrefs.GetInt (ref_store_Setting.ref_Inventory_Types [1].ref_Inventory_Sub_Types [i].inventory_Sub_name, 0) == 1) {
				
				Continue_Btn.SetActive(true);
				
			}else
			{
				Continue_Btn.SetActive(false);
				
				
			}

			if (PlayerPrefs.GetInt (ref_store_Setting.ref_Inventory_Types [1].ref_Inventory_Sub_Types [temp_weapon_no].inventory_Sub_name, 0) == 1) {
				
				
				Buy_Objects.SetActive(false);
				Continue_Btn.SetActive(true);
				
			}
			
			
		}

			



	}


	/// <summary>
	/// Needs a Store_ScreenUI on the same GameObject, which receives the weapon or medikit cursor
	/// depending on the active list.
	/// </summary>
	public void Buy_Click ()
	{
		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
		
		if (isweaponactive)
		{
			GetComponent<Store_ScreenUI>().SubItemClicked (temp_weapon_no);

		}else {

			GetComponent<Store_ScreenUI>().SubItemClicked (temp_medikit_no);
		
		}



		Debug.Log ("Weapon clicked and its ready to buy");
	}

	/// <summary>
	/// The Weapon tab resets to entry 1, runs Basic_Store_Settings and then shows Continue anyway,
	/// and tints entry 1 gray. The Medikit tab resets to entry 0 and shows its price with the buy
	/// panel. It then whitens the thumbnails at previous_medikit and current_medikit before marking
	/// entry 0 red.
	/// </summary>
	public void Clicks_Handler (string Btn_name)
	{
		switch (Btn_name) {
		case "Weapon":
			isweaponactive = true;
			temp_weapon_no = 1;
			Basic_Store_Settings();
			Continue_Btn.SetActive(true);
			
			Object_name.text= ref_weapons_Details [1].ref_weapon_name;
			Object_Image.sprite= ref_weapons_Details [1].ref_weapon_sprite;
			Object_Image.SetNativeSize ();

			
			ref_weapons_Details [1].ref_weapon_image.color= Color.gray;

			Buy_Objects.SetActive(false);

			break;
		
		case "Medikit":
			isweaponactive = false;
			temp_medikit_no = 0;
			Buy_Objects.SetActive(true);
			Continue_Btn.SetActive(false);
			Object_name.text= ref_Medikit_Details [0].ref_medikit_name;
			Object_Image.sprite= ref_Medikit_Details [0].ref_medikit_sprite;
			
			Object_Image.SetNativeSize ();	
			object_price.text = ref_Medikit_Details [0].ref_medikit_price.ToString();
			
			ref_Medikit_Details[previous_medikit].ref_medikit_image.color= Color.white;
			ref_Medikit_Details[current_medikit].ref_medikit_image.color= Color.white;
			ref_Medikit_Details[0].ref_medikit_image.color= Color.red;

			break;
		}
	}
}
