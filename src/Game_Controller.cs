/// <summary>
/// The game's shared state, reached through Singleton<Game_Controller>. The scripts register
/// themselves here.
/// </summary>
public class Game_Controller
{
	public GameController ref_gameController;
	public UIController ref_UIController;
	public SoundController ref_soundController;
	public Start_Animation_for_heli ref_start_animation_for_heli;
	public Store_Selection_Handler ref_store_selection_handler;
	public Store_Inventroy ref_Store_Inventory;
	public MainMenuUI ref_MainMenuUI;
	public UI_helpingHand1 ref_UIHelpingHand1;
	public Scene_Controller ref_sceneController;

	public int active_weapon_no;

	// Mission and level numbers are 1-based; the menu sets others.
	public int selected_Mission = 1;
	public int selected_Level = 1;

	// The level's HUD registers as ref_UIController; the level's end reaches it under this name.
	public UIController ref_GamePlayCanvas { get { return ref_UIController; } }
}
