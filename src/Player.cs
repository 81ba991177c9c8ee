/*
 * Holds player state with change events. Coin and best score are stored in PlayerPrefs and read
 * back on each get, while the score lives only in memory. Each setter fires its event after
 * storing, and the add and remove methods let the UI subscribe.
 */
using UnityEngine;
using UnityEngine.Events;

public class Player : IPlayer
{
	UnityEvent onCoinChanged;
	UnityEvent onScoreChanged;
	UnityEvent onBestScoreChanged;

	int coin;
	int score;
	int bestScore;
	float sfxVolume;
	float bgmVolume;
		
	public Player()
	{
		this.onCoinChanged = new UnityEvent();
		this.onScoreChanged = new UnityEvent();
		this.onBestScoreChanged = new UnityEvent();
	}
		
	public void OnCoinChangedAddListener(UnityAction callback)
	{
		onCoinChanged.AddListener(callback);
	}
		
	public void OnCoinChangedRemoveListener(UnityAction callback)
	{
		onCoinChanged.RemoveListener(callback);
	}
		
	public void OnScoreChangedAddListener(UnityAction callback)
	{
		onScoreChanged.AddListener(callback);
	}
		
	public void OnScoreChangedRemoveListener(UnityAction callback)
	{
		onScoreChanged.RemoveListener(callback);
	}
		
	public void OnBestScoreChangedAddListener(UnityAction callback)
	{
		onBestScoreChanged.AddListener(callback);
	}
		
	public void OnBestScoreChangedRemoveListener(UnityAction callback)
	{
		onBestScoreChanged.RemoveListener(callback);
	}
		
	public int Coin
	{
		get
		{
			// Read from PlayerPrefs on every access, with a default of 0, so the field only
			// mirrors the last read.
			coin = PlayerPrefs.GetInt("Coin", 0);
			return coin;
		}
		set
		{
			coin = value;
			PlayerPrefs.SetInt("Coin", coin);
			PlayerPrefs.Save();
			// Fires even when the new value equals the old one.
			onCoinChanged.Invoke();
		}
	}
		
	public int Score
	{
		get{ return score; }
		set
		{
			score = value;
			onScoreChanged.Invoke();
		}
	}
		
	public int BestScore
	{
		get
		{
			bestScore = PlayerPrefs.GetInt("BestScore", 0);
			return bestScore;
		}
		set
		{
			// Only a higher value is saved and announced. With 40 stored, setting 35 does nothing,
			// and setting 52 saves 52 and fires the event.
			if (value > BestScore)
			{
				bestScore = value;
				PlayerPrefs.SetInt("BestScore", value);
				PlayerPrefs.Save();
				onBestScoreChanged.Invoke();
			}
		}
	}

	public float SFXVolume
	{
		get
		{
			// Defaults to 0 when nothing has been saved. The volume setters save but fire no
			// event.
			sfxVolume = PlayerPrefs.GetFloat("sfxVolume", 0);
			return sfxVolume;
		}
		set
		{
			sfxVolume = value;
			PlayerPrefs.SetFloat("sfxVolume", sfxVolume);
			PlayerPrefs.Save();
		}
	}

	public float BGMVolume
	{
		get
		{
			bgmVolume = PlayerPrefs.GetFloat("bgmVolume", 0);
			return bgmVolume;
		}
		set
		{
			bgmVolume = value;
			PlayerPrefs.SetFloat("bgmVolume", bgmVolume);
			PlayerPrefs.Save();
		}
	}
}
