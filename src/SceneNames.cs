/// <summary>
/// Each name is the scene name that SceneLoader loads.
/// </summary>
public enum SceneNames
{
	Main,
	Gameplay
}
