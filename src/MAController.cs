/*
 * Wraps MasterAudio for game code. On Awake it records its child objects' names as sound-effect
 * group names, and the static mute and unmute calls walk that list, skipping names with no
 * matching group. PlaySFX plays the sound whose name is the enum value's text.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class MAController : MonoBehaviour 
{
	static MAController instance = null;

	public static MAController Instance
	{
		// Unlike the other controllers, this does not search or create; it stays null until an
		// MAController has woken.
		get { return instance; }
	}

	static List<string> sfxNames;

	void Awake()
	{
		instance = this;
		sfxNames = new List<string>();
		GetSFXNames();
	}

	void GetSFXNames()
	{
		foreach (Transform child in instance.transform)
		{
			sfxNames.Add(child.name);
		}
	}

	public static void UnMuteSounds()
	{
		for(int i=0; i<sfxNames.Count; i++)
		{
			string tempGroupName = sfxNames [i];
			if(MasterAudio.GrabGroup(tempGroupName, false)!=null)
			{
				MasterAudio.UnmuteGroup(tempGroupName);
			}
		}
	}

	public static void MuteSounds()
	{
		for(int i=0; i<sfxNames.Count; i++)
		{
			string tempGroupName = sfxNames [i];
			if(MasterAudio.GrabGroup(tempGroupName, false)!=null)
			{
				MasterAudio.MuteGroup(tempGroupName);
			}
		}
	}
		
	//SFX List
		
	public static void PlaySFX(SFXList sfxList)
	{
		MasterAudio.PlaySound (sfxList.ToString());
	}
		
	public void PlayButtonTap()
	{
		PlaySFX (SFXList.buttontap);
	}
}
