// The start: the host's part. Starts the dreamlo replacement on loopback, loads the Main scene,
// then reads commands from standard input, one a line:
//   click OBJECT Component.Method [ARG]   a button press
//   wait SECONDS                          runs frames
//   screen                                each active object's name, with its text
using System;
using System.Globalization;
using System.Linq;
using Dreamlo;
using UnityEngine;
using UnityEngine.UI;

using var leaderboard = new DreamloServer(Scenes.PrivateCode, Scenes.PublicCode).Start();
Scenes.LeaderboardUrl = leaderboard.BaseUrl;
Scenes.Register();
Host.LoadScene(SceneNames.Main.ToString());
Host.Step();

string line;
while ((line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	Console.WriteLine("> " + line);
	try
	{
		switch (words[0])
		{
			case "click" when words.Length >= 3:
				Host.Click(words[1], words[2], words.Length > 3 ? words[3] : null);
				Host.Step();
				break;
			case "wait" when words.Length == 2:
				Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "screen":
				foreach (var go in Host.Objects.Where(g => g.activeInHierarchy))
				{
					string text = go.GetComponent<Text>()?.text ?? go.GetComponent<UILabel>()?.text;
					Console.WriteLine(text == null ? go.name : go.name + ": " + text);
				}
				break;
			default:
				Console.WriteLine("commands: click OBJECT Component.Method [ARG] | wait SECONDS | screen");
				break;
		}
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + e.Message);
	}
}
