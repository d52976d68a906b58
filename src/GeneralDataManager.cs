using UnityEngine;

/// <summary>
/// Holds the coin balance and writes it to PlayerPrefs under the coins key.
/// </summary>
public class GeneralDataManager : IDataManager
{
	//====================
	// MEMBERS
	//====================
	// Constants
	private const string saveKeyGeneral    = "general_data";
	private const string saveKeyCoins      = "coins";

	// Static
	private static GeneralDataManager instance;

	// Built in
	[SerializeField]
	private int numCoins                   = 0;

	//====================
	// PROPERTIES
	//====================
	public static GeneralDataManager Instance
	
	{
		get { return instance; }
	}

	public int NumCoins
	{
		get { return numCoins; }
	}

	//====================
	// AWAKE / UPDATE
	//====================
	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (Equals(instance))
		{
			instance = null;
		}
	}

	//====================
	// PUBLIC METHODS
	//====================
	public override void Init()
	{
		// No save data? exit...
		if ( !PlayerPrefs.HasKey(saveKeyCoins) )
		{
			return;
		}

		// Just get the int
		numCoins              = PlayerPrefs.GetInt(saveKeyCoins, 0);
	}

	public override void Save()
	{
		PlayerPrefs.SetInt(saveKeyCoins, numCoins);
	}

	public void AddCoins(int coins)
	{
		// Negative amounts are ignored; every accepted change is written straight away.
		if (coins < 0)
		{
			return;
		}
		numCoins             += coins;
		Save();
	}

	/// <summary>
	/// Returns false and leaves the balance unchanged when the amount is negative or more than the
	/// balance.
	/// </summary>
	public bool SpendCoins(int coins)
	{
		// Invalid number? exit...
		if ( coins < 0 )
		{
			return false;
		}

		// Enough coins?
		if ( coins <= numCoins )
		{
			// Take away coins and save
			numCoins         -= coins;
			Save();

			return true;
		}

		return false;
	}
}
