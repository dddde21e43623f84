/// <summary>
/// One item of the game: the reward pop-up shows its icon, loaded from Resources, and its name.
/// </summary>
public class TN_Item {

	public	string		_item_icon_path		= "";
	public	string		_item_name			= "";
}
