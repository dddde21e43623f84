/// <summary>
/// The player's game data. One shared copy, reached through This(); the counters read it every
/// frame.
/// </summary>
public class System_GameData {

	private static System_GameData	_this		= null;

	public	int			_ruby		= 0;
	public	int			_token		= 0;

	public static System_GameData This()
	{
		if (_this == null)
		{
			_this = new System_GameData();
		}
		return _this;
	}
}
