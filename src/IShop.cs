/// <summary>
/// The owned and equipped birds and the store flags as GameCore hands them out.
/// </summary>
public interface IShop
{
	Character EquippedCharacter { get; set; }
	bool IsRemovedAds { get; set; }
	bool IsUnlockedAllCharacters { get; set; }
	bool IsCharacterBought(Character characterType);
	void AddBoughtCharacter(Character characterType, bool isEquipped);
}
