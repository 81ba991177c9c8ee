/// <summary>
/// The sound settings as GameCore hands them out.
/// </summary>
public interface IGameSettings
{
	bool SFX { get; set; }
	bool Music { get; set; }
	void UpdateBGM();
}
