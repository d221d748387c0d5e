using System;
using UnityEngine;

/// <summary>
/// The host: starts on the Menu scene and reads commands, one a line, until the input ends or the
/// game quits. PlayerPrefs are kept in PlayerPrefs.txt in the working folder.
/// </summary>
public static class Program {

	public static void Main() {
		Host.Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Host.Execute(line);
		}
	}
}
