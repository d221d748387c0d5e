/*
 * Wraps Unity's Social API for login, score posting and leaderboard display. Awake stores the
 * component in a static field that Instance() returns. SetCurrentLeaderboard turns a stage name
 * into the leaderboard ID that later score posts use. AuthenticateUser and PostScoreOnLeaderBoard
 * both set loginSuccessful on a successful login. PostScoreOnLeaderBoard authenticates first when
 * that flag is still false, then reports the score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
 
public class AppleGameCenter : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so when several instances exist the last one to wake is the one Instance()
	/// returns.
	/// </summary>
	private static AppleGameCenter singleton = null;
	public bool loginSuccessful = false;
	/// <summary>
	/// Posts go to this ID until SetCurrentLeaderboard is called.
	/// </summary>
	string leaderboardID = "test.leaderboard";
	Dictionary<string, int> idToRank;

	public static AppleGameCenter Instance() {
		return singleton;
	}

	void Awake() {
		singleton = this;
	}

	void Start () {

	}

	public void SetCurrentLeaderboard(string stageName){
		// Any stage name not matched below falls back to the Mountain1 leaderboard.
		leaderboardID = "mountain1.leaderboard";

		if(stageName.Equals("Mountain1")){
			leaderboardID = "mountain1.leaderboard";
		}
		else if(stageName.Equals("Mountain2")){
			leaderboardID = "mountain2.leaderboard";
		}
		else if(stageName.Equals("Mountain3")){
			leaderboardID = "mountain3.leaderboard";
		}
		else if(stageName.Equals("Desert1")){
			leaderboardID = "desert1.leaderboard";
		}
		else if(stageName.Equals("Desert2")){
			leaderboardID = "desert2.leaderboard";
		}
		else if(stageName.Equals("Desert3")){
			leaderboardID = "desert3.leaderboard";
		}
		else if(stageName.Equals("Snow1")){
			leaderboardID = "snow1.leaderboard";
		}
		else if(stageName.Equals("Snow2")){
			leaderboardID = "snow2.leaderboard";
		}
		else if(stageName.Equals("Snow3")){
			leaderboardID = "snow3.leaderboard";
		}
		else if(stageName.Equals("Grand Canyon1")){
			leaderboardID = "grand1.leaderboard";
		}
		else if(stageName.Equals("Grand Canyon2")){
			leaderboardID = "grand2.leaderboard";
		}
		else if(stageName.Equals("Grand Canyon3")){
			leaderboardID = "grand3.leaderboard";
		}

	}

	public void AuthenticateUser()
	{
		// The callback runs after authentication completes. On failure loginSuccessful is left as
		// it was rather than reset to false.
		Social.localUser.Authenticate((bool success) => 
		{
			if (success)
			{
				loginSuccessful = true;
				PlayerPrefsManager.instance.loggedIn = true;
				Debug.Log ("login successful");
			}
			else
			{
				PlayerPrefsManager.instance.loggedIn = false;
				Debug.Log ("login unsuccessful");
			}
		});
	}

	public void PostScoreOnLeaderBoard(int myScore){
		if(loginSuccessful){
			Social.ReportScore(myScore, leaderboardID, (bool success) => 
				{
					// handle success or failure
					if (success)
					{
						Debug.Log ("Successfully uploaded");
					}
					if(!success){
						Debug.Log("unsuccessful post score");
					}

				});
		}
		else
		{
			// Not yet logged in, so the score is only reported from inside the authentication
			// callback. leaderboardID is read when that callback runs, not when this method was
			// called.
			Social.localUser.Authenticate((bool success) => 
				{
					if (success)
					{
						loginSuccessful = true;
						Social.ReportScore(myScore, leaderboardID, 
							(bool successful) => 
							{
								// handle success or failure
								if (successful)
								{
									Debug.Log ("Successfully uploaded");
								}
								if(!successful){
									Debug.Log("unsuccessful post score");
								}
							});
					}
					else{
						// A failed login also counts as a failed post, so the score is dropped.
						Debug.Log("unsuccessful post score");
					}
				});
		}

	}

	public void ShowLeaderBoard(){
		Social.ShowLeaderboardUI (); 
	}
}
