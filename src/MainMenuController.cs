/*
 * On start, shows the main menu unless the change-bird flag is set, in which case
 * BirdSelectController opens the shop instead; it also advances the music playlist and applies the
 * background-music settings.
 */
using UnityEngine;
using ChartboostSDK;
using DarkTonic.MasterAudio;

public class MainMenuController : MonoBehaviour {

	public UITweenController uiTweenController;

	private static MainMenuController instance = null;
	public static MainMenuController Instance { get { return instance; } }

	private void Awake(){
		instance = this;
	}

	public void Start(){

		if(!ChangeBirdStaticClass.isChangeBird){
			uiTweenController.Show ();
		}
		MasterAudio.TriggerNextPlaylistClip();
		GameCore.GameSettings.UpdateBGM ();
		
	}

	public void OnMoreGamesButtonClick(){
		Chartboost.showMoreApps (CBLocation.Default);
	}

	public void OnLeaderboardButtonClick(){
		GPGSController.Instance.PostScore (GameCore.Player.BestScore);
	}
}
