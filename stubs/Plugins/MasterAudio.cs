// Stand-in for the Master Audio sound plug-in (a sound device: nothing is heard). The sound
// groups are the child objects of the MasterAudio object in the scene; mute states are kept
// across scenes as the plug-in's persistent object keeps them, and what played is recorded.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio : MonoBehaviour
	{
		static readonly HashSet<string> mutedGroups = new HashSet<string>();
		/// <summary>The groups that played, in order.</summary>
		public static readonly List<string> Played = new List<string>();
		public static bool PlaylistMuted;
		public static int PlaylistClip;

		static MasterAudio()
		{
			Host.OnReset += () =>
			{
				mutedGroups.Clear();
				Played.Clear();
				PlaylistMuted = false;
				PlaylistClip = 0;
			};
		}

		public static Transform GrabGroup(string groupName, bool logIfMissing = true)
		{
			var master = FindObjectOfType<MasterAudio>();
			if (master)
				foreach (Transform group in master.transform)
					if (group.name == groupName) return group;
			if (logIfMissing) Debug.LogError("No sound group " + groupName);
			return null;
		}

		public static bool IsGroupMuted(string groupName) => mutedGroups.Contains(groupName);
		public static void MuteGroup(string groupName) => mutedGroups.Add(groupName);
		public static void UnmuteGroup(string groupName) => mutedGroups.Remove(groupName);
		public static void MutePlaylist() => PlaylistMuted = true;
		public static void UnmutePlaylist() => PlaylistMuted = false;
		public static void TriggerNextPlaylistClip() => PlaylistClip++;

		/// <summary>Plays the group's sound unless the group is missing or muted.</summary>
		public static void PlaySound(string groupName)
		{
			if (GrabGroup(groupName, false) != null && !mutedGroups.Contains(groupName)) Played.Add(groupName);
		}
	}
}
