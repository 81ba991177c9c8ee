/// <summary>
/// The store's bundle products, beside the one product per Character.
/// </summary>
public enum InAppUnlocks
{
	unlockallcharacters,
	unlockallcharactersandremoveads
}
