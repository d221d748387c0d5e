/*
 * Makes Google Play Games the active Social platform and wraps login, logout, leaderboard display
 * and score reporting for it. Start builds a default configuration, initializes and activates the
 * platform, then tries to log in. The login result is saved through PlayerPrefsManager.
 * leaderboardID starts null, so SetLeaderboardId has to run before OnShowLeaderBoard or
 * AddScoreToLeaderBoard can target a board. LevelScreen calls it each time the selected level
 * changes.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePGames : MonoBehaviour {

	private static GooglePGames singleton = null;

	string leaderboardID;

	public static GooglePGames Instance() {
		return singleton;
	}

	void Awake() {
		singleton = this;
	}

	// Use this for initialization
	void Start () {
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder ().Build ();

		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate makes this platform Social.Active, which the PlayGamesPlatform casts in LogOut
		// and OnShowLeaderBoard depend on.
		PlayGamesPlatform.Activate();

		LogIn ();
	}

	public void SetLeaderboardId(string stageName){
		// Unmatched stage names fall back to the Mountain1 ID.
		leaderboardID = "YOUR_LEADERBOARD_ID_MOUNTAIN1";

		if(stageName.Equals("Mountain1")){
			leaderboardID = "YOUR_LEADERBOARD_ID_MOUNTAIN1";
		}
		else if(stageName.Equals("Mountain2")){
			leaderboardID = "YOUR_LEADERBOARD_ID_MOUNTAIN2";
		}
		else if(stageName.Equals("Mountain3")){
			leaderboardID = "YOUR_LEADERBOARD_ID_MOUNTAIN3";
		}
		else if(stageName.Equals("Desert1")){
			leaderboardID = "YOUR_LEADERBOARD_ID_DESERT1";
		}
		else if(stageName.Equals("Desert2")){
			leaderboardID = "YOUR_LEADERBOARD_ID_DESERT2";
		}
		else if(stageName.Equals("Desert3")){
			leaderboardID = "YOUR_LEADERBOARD_ID_DESERT3";
		}
		else if(stageName.Equals("Snow1")){
			leaderboardID = "YOUR_LEADERBOARD_ID_SNOW1";
		}
		else if(stageName.Equals("Snow2")){
			leaderboardID = "YOUR_LEADERBOARD_ID_SNOW2";
		}
		else if(stageName.Equals("Snow3")){
			leaderboardID = "YOUR_LEADERBOARD_ID_SNOW3";
		}
		else if(stageName.Equals("Grand Canyon1")){
			leaderboardID = "YOUR_LEADERBOARD_ID_GRAND1";
		}
		else if(stageName.Equals("Grand Canyon2")){
			leaderboardID = "YOUR_LEADERBOARD_ID_GRAND2";
		}
		else if(stageName.Equals("Grand Canyon3")){
			leaderboardID = "YOUR_LEADERBOARD_ID_GRAND3";
		}
	}

	public void LogIn () {
		// Does nothing when already signed in. Otherwise the result is saved immediately, so
		// LevelScreen.ClickLeaderboard can read loggedIn after reloading settings.
		if(!Social.localUser.authenticated){
			Social.localUser.Authenticate((bool success) => {			
				if(success){
					PlayerPrefsManager.instance.loggedIn = true;
					PlayerPrefsManager.instance.Save();
				}
				else
				{
					PlayerPrefsManager.instance.loggedIn = false;
					PlayerPrefsManager.instance.Save();
				}
			});
		}
	}

	public void LogOut () {
		((PlayGamesPlatform) Social.Active).SignOut();
	}

	public void OnShowLeaderBoard () {
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
	}

	public void AddScoreToLeaderBoard(int score){
		// When not signed in, the score is silently not sent and not retried.
		if (Social.localUser.authenticated) {
			Social.ReportScore (score, leaderboardID, (bool success) => {
				if (success) {
				}
			});
		}
	}

	void LoadSettings(){
		PlayerPrefsManager.instance.Load();
	}

}
