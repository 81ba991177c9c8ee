using UnityEngine.Events;

/// <summary>
/// The player's coins and scores as GameCore hands them out.
/// </summary>
public interface IPlayer
{
	int Coin { get; set; }
	int Score { get; set; }
	int BestScore { get; set; }
	void OnCoinChangedAddListener(UnityAction callback);
	void OnCoinChangedRemoveListener(UnityAction callback);
	void OnScoreChangedAddListener(UnityAction callback);
	void OnScoreChangedRemoveListener(UnityAction callback);
}
