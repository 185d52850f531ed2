/*
 * Reports Google Play style achievements through Unity's Social API when the running enemy count
 * hits one of five exact milestones, and opens the platform's achievements screen when this object
 * is clicked. Both paths do nothing useful unless the local user is already authenticated. Each
 * milestone is reported at 100 percent, meaning fully unlocked, in a single call.
 */
using UnityEngine;

public class AchievementsScript : MonoBehaviour {

	public const int achievement_punched_10_drug_addicts = 10;
	public const int achievement_killed_25_drug_pushers = 25;
	public const int achievement_killed_50_drug_pushers = 50;
	public const int achievement_killed_100_drug_pushers = 100;
	public const int achievement_killed_200_drug_pushers = 200;


	/// <summary>
	/// Matches only exact values, so it must be called on every change of the count: with
	/// killedEnemies 25 the 25 ID is reported, while 26 or a jump from 24 to 27 reports nothing.
	/// The success callback runs asynchronously and only logs.
	/// </summary>
	public void checkAchievements(int killedEnemies){
		
		if (Social.localUser.authenticated) {
			switch (killedEnemies) {
			case achievement_punched_10_drug_addicts:
				
				Social.ReportProgress ("ACHIEVEMENT_ID_PUNCHED_10_DRUG_ADDICTS", 100.0f, (bool success) => {
					if(success){
						Debug.Log("Successfully Reported the achievement...");
					}
				});

				break;

			case achievement_killed_25_drug_pushers:
				
				Social.ReportProgress ("ACHIEVEMENT_ID_KILLED_25_DRUG_PUSHERS", 100.0f, (bool success) => {
					if(success){
						Debug.Log("Successfully  the achievement...");
					}
				});
				
				break;

			case achievement_killed_50_drug_pushers:
				
				Social.ReportProgress ("ACHIEVEMENT_ID_KILLED_50_DRUG_PUSHERS", 100.0f, (bool success) => {
					if(success){
						Debug.Log("Successfully Reported the achievement...");
					}
				});
				
				break;

			case achievement_killed_100_drug_pushers:
				
				Social.ReportProgress ("ACHIEVEMENT_ID_KILLED_100_DRUG_PUSHERS", 100.0f, (bool success) => {
					if(success){
						Debug.Log("Successfully Reported the achievement...");
					}
				});
				
				break;

			case achievement_killed_200_drug_pushers:
				
				Social.ReportProgress ("ACHIEVEMENT_ID_KILLED_200_DRUG_PUSHERS", 100.0f, (bool success) => {
					if(success){
						Debug.Log("Successfully Reported the achievement...");
					}
				});
				
				break;

			default:
				break;
			}


		} else {
			Debug.Log("User is not yet authenticated...");
		}

	}



	/// <summary>
	/// Unity calls this on a click on this object's collider; unauthenticated clicks are silently
	/// ignored.
	/// </summary>
	void OnMouseDown () {

		if (Social.localUser.authenticated) {
			Debug.Log("Showing the UI Achievements...");
			Social.ShowAchievementsUI();
		}

	}
}
