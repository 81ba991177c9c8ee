/*
 * The player's own leaderboard card: UpdateComponents writes rank, name and best score as text,
 * and UpdateImage assigns the profile sprite.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System;
using Facebook.Unity;

public class ProfileController : MonoBehaviour {
	public UILabel placeLabel;
	public UI2DSprite profileImage;
	public UILabel nameLabel;
	public UILabel bestScoreLabel;

	public void UpdateComponents(int place, string name, int bestScore){
		placeLabel.text = String.Format("{0}", place);
		nameLabel.text = String.Format("{0}", name);
		bestScoreLabel.text = String.Format("{0}", bestScore);
	}

	public void UpdateImage(Sprite imageSprite = null){
		profileImage.sprite2D = imageSprite;
	}
}
