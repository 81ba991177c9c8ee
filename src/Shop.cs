/*
 * Records owned birds as one JSON object in PlayerPrefs, where each owned bird's enum name maps to
 * a bool marking whether it is equipped. Ownership means the key is present. Equipping clears
 * every true flag and then sets one. Each change writes the whole object back and saves.
 */
using UnityEngine;

//Type of Characters
public enum Character
{
	RedBird,
	BatmanBird,
	ChickenBird,
	EyeBird,
	KnightBird,
	LuigiBird,
	MarioBird,
	MushroomBird,
	NyanBird,
	PikaBird,
	PinkBird,
	ToastBird,
	TVBird,
	YellowBird,
	phslamBird,
	BrownBird
}

public class Shop : IShop
{
	JSONObject jsonCharacterTypeData;

	Character equippedCharacter;

	public Shop()
	{
		// Starts from an empty JSON object when nothing has been saved yet.
		jsonCharacterTypeData = new JSONObject (PlayerPrefs.GetString("CharacterEquipped", "{}"));

		//All players need to have the default Character bought
		if (!IsCharacterBought (Character.RedBird))
		{
			AddBoughtCharacter (Character.RedBird, true);
		}
	}

	/// <summary>
	/// Stored as 1 or 0, and false when never set.
	/// </summary>
	public bool IsRemovedAds
	{
		get
		{ 
			return PlayerPrefs.GetInt ("IsRemovedAds", 0) == 1 ? true : false; 
		}
		set
		{
			int bought = value ? 1 : 0;
			PlayerPrefs.SetInt ("IsRemovedAds", bought);
			PlayerPrefs.Save (); 
		}
	}

	public bool IsUnlockedAllCharacters
	{
		get
		{ 
			return PlayerPrefs.GetInt ("IsUnlockedAllCharacters", 0) == 1 ? true : false; 
		}
		set
		{
			int bought = value ? 1 : 0;
			PlayerPrefs.SetInt ("IsUnlockedAllCharacters", bought);
			PlayerPrefs.Save (); 
		}
	}

	//Character Equipped
	public Character EquippedCharacter
	{
		get
		{
			// Returns the first owned bird with a true flag, in stored key order, or RedBird when
			// none is true.
			for (int i = 0; i < jsonCharacterTypeData.list.Count; i++)
			{
				string key = jsonCharacterTypeData.keys [i];
				JSONObject j = jsonCharacterTypeData.list [i];
					
				if (j.b)
				{
					return (Character) System.Enum.Parse (typeof(Character), key);
				}
			}

			//Defaults to RedBird
			return Character.RedBird;
		}
		set
		{
			// First clears every true flag, so at most the requested bird ends up equipped.
			for (int i = 0; i < jsonCharacterTypeData.list.Count; i++)
			{
				string key = jsonCharacterTypeData.keys [i];
				JSONObject j = jsonCharacterTypeData.list [i];
					
				if (j.b)
				{
					jsonCharacterTypeData.SetField (key, false);
				}
			}
				
			// An unowned bird is not equipped; the clearing is saved all the same, so memory and
			// disk both fall back to RedBird.
			if(jsonCharacterTypeData.HasField(value.ToString()))
			{
				jsonCharacterTypeData.SetField (value.ToString(), true);
			}
			PlayerPrefs.SetString("CharacterEquipped", jsonCharacterTypeData.ToString());
			PlayerPrefs.Save();
		}
	}
		
	public bool IsCharacterBought(Character characterType)
	{
		return jsonCharacterTypeData.HasField(characterType.ToString ());
	}
		
	public void AddBoughtCharacter(Character characterType, bool isEquipped)
	{
		if (jsonCharacterTypeData.HasField (characterType.ToString ()))
		{
			// Adding an owned bird again overwrites its flag, so passing false unequips it.
			jsonCharacterTypeData.SetField(characterType.ToString(), isEquipped);
		}
		else
		{
			jsonCharacterTypeData.AddField(characterType.ToString (), isEquipped);
		}
			
		PlayerPrefs.SetString("CharacterEquipped", jsonCharacterTypeData.ToString());
		PlayerPrefs.Save();
	}
}
