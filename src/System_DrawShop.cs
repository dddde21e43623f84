using UnityEngine;

/// <summary>
/// The draw shop. One shared instance per scene; the reward pop-up reopens its ten-item list.
/// </summary>
public class System_DrawShop : MonoBehaviour {

	private static System_DrawShop	_instance		= null;

	public	GameObject	TenItemList			= null;

	public static System_DrawShop Instance
	{
		get
		{
			if (_instance == null)
			{
				Debug.LogError("System_DrawShop == null");
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else if (_instance != this)
		{
			Destroy(gameObject);
		}
	}

	public	void	ShowTenItem ()
	{
		TenItemList.SetActive(true);
	}
}
