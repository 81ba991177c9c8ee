/// <summary>
/// How a shop bird is unlocked: anything but Coin is unlocked by sharing.
/// </summary>
public enum PriceType
{
	Coin,
	Share
}
