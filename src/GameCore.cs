/*
 * Keeps one persistent GameCore that owns the player, shop and settings objects and hands them out
 * through static properties. Awake claims the singleton slot, builds the player and shop, copies
 * recorded in-app purchases into the shop's owned birds, and builds the settings last. The static
 * accessors go through Instance, which finds a scene GameCore or creates one.
 */
using UnityEngine;
using CompleteProject; 

public class GameCore : MonoBehaviour
{
	/// <summary>
	/// These three are null until Awake assigns them.
	/// </summary>
	private IPlayer player;
	private IShop shop;
	private IGameSettings gameSettings;

	/// <summary>
	/// Held in memory only, so each new GameCore starts in tutorial mode.
	/// </summary>
	private bool isTutorial = true;

	static GameCore instance = null;
		
	public static GameCore Instance
	{
		get
		{
			if (instance == null)
				instance = GameObject.FindObjectOfType<GameCore>();
			if (instance == null)
				instance = new GameObject("GameCore").AddComponent<GameCore>();
			return instance;
		}
	}
		
	public static IPlayer Player
	{
		get { return Instance.player; }
	}
		
	public static IShop Shop
	{
		get { return Instance.shop; }
	}

	public static IGameSettings GameSettings
	{
		get { return Instance.gameSettings; }
	}

	/// <summary>
	/// Changing this lasts only for the current run and is not saved.
	/// </summary>
	public static bool IsTutorial
	{
		get { return Instance.isTutorial; }
		set { Instance.isTutorial = value;}
	}

	void Awake()
	{
		// Execution continues in both branches, so the steps below also run on a duplicate until
		// Unity removes it at the end of the frame.
		if (instance == null)
			instance = this;
	

		else if (instance != this)
			Destroy(gameObject);
		// Keeps this object, and the player, shop and settings it owns, alive across scene loads.
		DontDestroyOnLoad(gameObject);

		player = new Player ();
		shop = new Shop ();

		// Shop here resolves through Instance, so this call relies on instance already pointing at
		// this object and on shop being assigned above.
		IAPChecker ();

		// Every player owns this bird without it being equipped, even without a purchase.
		if (!Shop.IsCharacterBought (Character.phslamBird)) {
			Shop.AddBoughtCharacter (Character.phslamBird, false);
		}

		// The GameSettings constructor at once applies the stored mute states to the audio.
		gameSettings = new GameSettings();
	}
		
	void Start()
	{
		Application.runInBackground = true;
	}

	/// <summary>
	/// Disabling this component or its object removes the GameCore component, and the GameObject
	/// itself remains.
	/// </summary>
	public void OnDisable()
	{
		Destroy (this);
	}

	/// <summary>
	/// For each purchasable bird, a recorded purchase that the shop lacks is added as owned but not
	/// equipped, and each add saves PlayerPrefs separately. RedBird and BrownBird are not checked
	/// here.
	/// </summary>
	public void IAPChecker()
	{
		if (Purchaser.Instance.IsIAPBought (Character.YellowBird))
		{
			if (!Shop.IsCharacterBought (Character.YellowBird))
			{
				Shop.AddBoughtCharacter (Character.YellowBird, false);

			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.BatmanBird))
		{
			if (!Shop.IsCharacterBought (Character.BatmanBird))
			{
				Shop.AddBoughtCharacter (Character.BatmanBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.ChickenBird))
		{
			if (!Shop.IsCharacterBought (Character.ChickenBird))
			{
				Shop.AddBoughtCharacter (Character.ChickenBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.EyeBird))
		{
			if (!Shop.IsCharacterBought (Character.EyeBird))
			{
				Shop.AddBoughtCharacter (Character.EyeBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.KnightBird))
		{
			if (!Shop.IsCharacterBought (Character.KnightBird))
			{
				Shop.AddBoughtCharacter (Character.KnightBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.LuigiBird))
		{
			if (!Shop.IsCharacterBought (Character.LuigiBird))
			{
				Shop.AddBoughtCharacter (Character.LuigiBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.MarioBird))
		{
			if (!Shop.IsCharacterBought (Character.MarioBird))
			{
				Shop.AddBoughtCharacter (Character.MarioBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.MushroomBird))
		{
			if (!Shop.IsCharacterBought (Character.MushroomBird))
			{
				Shop.AddBoughtCharacter (Character.MushroomBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.NyanBird))
		{
			if (!Shop.IsCharacterBought (Character.NyanBird))
			{
				Shop.AddBoughtCharacter (Character.NyanBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.PikaBird))
		{
			if (!Shop.IsCharacterBought (Character.PikaBird))
			{
				Shop.AddBoughtCharacter (Character.PikaBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.PinkBird))
		{
			if (!Shop.IsCharacterBought (Character.PinkBird))
			{
				Shop.AddBoughtCharacter (Character.PinkBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.ToastBird))
		{
			if (!Shop.IsCharacterBought (Character.ToastBird))
			{
				Shop.AddBoughtCharacter (Character.ToastBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought (Character.TVBird))
		{
			if (!Shop.IsCharacterBought (Character.TVBird))
			{
				Shop.AddBoughtCharacter (Character.TVBird, false);
			}
		}

		if (Purchaser.Instance.IsIAPBought(Character.phslamBird))
		{
			if (!Shop.IsCharacterBought(Character.TVBird))
			{
				Shop.AddBoughtCharacter(Character.phslamBird, false);
			}
		}

		// Either bundle purchase grants every bird through PurchaseAllBirds.
		if (Purchaser.Instance.IsIAPBought (InAppUnlocks.unlockallcharacters)) 
		{
			PurchaseAllBirds ();
		}

		if (Purchaser.Instance.IsIAPBought (InAppUnlocks.unlockallcharactersandremoveads))
		{
			PurchaseAllBirds ();
			Shop.IsRemovedAds = true;
		}

		// Together with the first bundle check, a recorded unlockallcharacters purchase ends with
		// all birds owned and ads removed.
		if (Purchaser.Instance.IsIAPBought (InAppUnlocks.unlockallcharacters))
		{
			Shop.IsRemovedAds = true;
		}

	}

	/// <summary>
	/// Adds only birds that are not yet owned. AddBoughtCharacter would overwrite an owned bird's
	/// flag with false, so the guard keeps the equipped bird equipped. BrownBird is not included,
	/// and RedBird is owned from the Shop constructor.
	/// </summary>
	public void PurchaseAllBirds()
	{
		if (!Shop.IsCharacterBought (Character.YellowBird)) {
			Shop.AddBoughtCharacter (Character.YellowBird, false);
		}

		if (!Shop.IsCharacterBought (Character.BatmanBird)) {
			Shop.AddBoughtCharacter (Character.BatmanBird, false);
		}

		if (!Shop.IsCharacterBought (Character.ChickenBird)) {
			Shop.AddBoughtCharacter (Character.ChickenBird, false);
		}

		if (!Shop.IsCharacterBought (Character.EyeBird)) {
			Shop.AddBoughtCharacter (Character.EyeBird, false);
		}

		if (!Shop.IsCharacterBought (Character.KnightBird)) {
			Shop.AddBoughtCharacter (Character.KnightBird, false);
		}

		if (!Shop.IsCharacterBought (Character.LuigiBird)) {
			Shop.AddBoughtCharacter (Character.LuigiBird, false);
		}

		if (!Shop.IsCharacterBought (Character.MarioBird)) {
			Shop.AddBoughtCharacter (Character.MarioBird, false);
		}

		if (!Shop.IsCharacterBought (Character.MushroomBird)) {
			Shop.AddBoughtCharacter (Character.MushroomBird, false);
		}

		if (!Shop.IsCharacterBought (Character.NyanBird)) {
			Shop.AddBoughtCharacter (Character.NyanBird, false);
		}

		if (!Shop.IsCharacterBought (Character.PikaBird)) {
			Shop.AddBoughtCharacter (Character.PikaBird, false);
		}

		if (!Shop.IsCharacterBought (Character.PinkBird)) {
			Shop.AddBoughtCharacter (Character.PinkBird, false);
		}

		if (!Shop.IsCharacterBought (Character.ToastBird)) {
			Shop.AddBoughtCharacter (Character.ToastBird, false);
		}

		if (!Shop.IsCharacterBought (Character.TVBird)) {
			Shop.AddBoughtCharacter (Character.TVBird, false);
		}

		if (!Shop.IsCharacterBought(Character.phslamBird)) {
			Shop.AddBoughtCharacter(Character.phslamBird, false);
		}
		// This is set after the loop, so the flag is saved only once every listed bird has been
		// added.
		Shop.IsUnlockedAllCharacters = true;
	}
}
