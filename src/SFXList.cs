/// <summary>
/// Each name is a Master Audio sound group name.
/// </summary>
public enum SFXList
{
	buy,
	newHighScore,
	birddead,
	PickItem_02,
	gameover,
	buttontap
}
