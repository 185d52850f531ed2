/*
 * Spawns enemies at the screen edges while the player moves, counts kills, and drives punch mode,
 * achievements, mission completion and the kill text from that count. Start finds the scene
 * objects by name and starts a repeating check. Each tick spawns at most one enemy and the
 * following tick only clears the flag, so a moving player sees spawns on alternate ticks.
 * updateNumberOfKills runs once per kill, and decreaseHealth applies an enemy's Damage to the
 * player's Health.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EnemyManager : MonoBehaviour {

	
	/// <summary>
	/// Counts every kill, punched or not, and is compared against the mission's required kills.
	/// </summary>
	private int totalEnemyKills = 0;
	/// <summary>
	/// Counts kills since punch mode was last reset, leaving out kills made by the power punch.
	/// </summary>
	private int numOfKillsForPunchMode = 0;

	private Player _player;
	private AchievementsScript _achievements;
	private TextMesh _numberOfKillsText;
	private MissionManager _missionManager;
	private EveryPlayManager _everyPlayMGR;

	private int enemyCount;
	/// <summary>
	/// Set right after a spawn so that the next tick skips spawning and clears it.
	/// </summary>
	private bool isEnemyGenerated;
	
	/// <summary>
	/// Holds prefabs spawned at RIGHT_POINT; the right branch indexes this list with no count
	/// check, so it must not be empty.
	/// </summary>
	public List<GameObject> enemiesList = new List<GameObject>();
	/// <summary>
	/// Holds prefabs spawned at LEFT_POINT; an empty list turns left spawns into no-ops.
	/// </summary>
	public List<GameObject> leftEnemiesList = new List<GameObject>();
	public int killsToEnablePunch = 3;
	/// <summary>
	/// Read once in Start, so changing it later does not change the spawn rate.
	/// </summary>
	public float enemyGenerationInterval = 1.0f;

	/// <summary>
	/// Sets only the spawn x; each prefab keeps its own y and z.
	/// </summary>
	private float LEFT_POINT = -31.5f;
	private float RIGHT_POINT = 31.5f;
	
	private string LEFT_POS = "LEFTPOS";
	private string RIGHT_POS = "RIGHTPOS";

	public GameObject BOSS_ITOM;

	private int LAST_POS = 1;//1 for left, 2 for right

	void Start () 
	{
		_missionManager = GameObject.Find("MissionManager").GetComponent<MissionManager>();
		_player = GameObject.Find("Player").GetComponent<Player>();
		_achievements = GameObject.Find("Achievements").GetComponent<AchievementsScript>();
		_numberOfKillsText = GameObject.Find("NumberOfKills").GetComponent<TextMesh>();
		_everyPlayMGR = GameObject.Find("EveryPlayManager").GetComponent<EveryPlayManager>();

		// The first check runs after one second, then every enemyGenerationInterval seconds until
		// cancelAllInvokes.
		InvokeRepeating("checkIfPlayerIsMoving",1.0f, enemyGenerationInterval);
	}


	private void checkIfPlayerIsMoving()
	{
		Debug.Log("[+]checkIfPlayerIsMoving");
		bool isPlayerMoving = _player.isMoving();
		
		if(isPlayerMoving && !isEnemyGenerated)
		{
			Debug.Log("[ ]createEnemyOrEnemies");
			createEnemyOrEnemies();
		}
		else
		{
			isEnemyGenerated = false;
		}
		Debug.Log("[-]checkIfPlayerIsMoving");
	}

	public void createEnemyOrEnemies()
	{
		createEnemy();
	}

	private void createEnemy()
	{
		// Integer Random.Range excludes the upper bound, so pos is 1 or 2 with equal chance.
		int pos = UnityEngine.Random.Range(1,3);
		switch(pos)
		{
			case 1:	//left position
				generateEnemy(LEFT_POS);
			break;
				
			case 2:	//right position
				generateEnemy(RIGHT_POS);
			break;
		}
		isEnemyGenerated = true;
	}

	private void generateEnemy(string pos)
	{
		GameObject enemy = null;

		Vector3 position;

		if(pos.Equals(LEFT_POS))
		{
			if(leftEnemiesList.Count > 0)
			{
				int i = UnityEngine.Random.Range(0,leftEnemiesList.Count);
				enemy = leftEnemiesList[i];
				position = enemy.gameObject.transform.position;
				position.x = LEFT_POINT; 
				randomizeEnemyPosition(enemy,position);
			}
		}
		else
		{
			// The right side is used whenever pos is not LEFT_POS.
			int i = UnityEngine.Random.Range(0,enemiesList.Count);
			enemy = enemiesList[i];
			position = enemy.gameObject.transform.position;
			position.x = RIGHT_POINT;
			randomizeEnemyPosition(enemy,position);
		}
	}

	private void randomizeEnemyPosition(GameObject enemy, Vector3 position)
	{
		// genPos is 1 or 2 and is stored in LAST_POS; each branch instantiates the prefab at the
		// given position with the prefab's own rotation.
		int genPos = UnityEngine.Random.Range(1,3);

		if(LAST_POS != genPos)
		{
			switch(genPos)
			{
				case 1://up
					Instantiate(enemy,position,enemy.gameObject.transform.rotation);
				break;

				case 2://down
					Instantiate(enemy,position,enemy.gameObject.transform.rotation);
				break;
			}
			
			LAST_POS = genPos; 
		}
		else
		{
			if(genPos == 1)//top
			{
				Instantiate(enemy,position,enemy.gameObject.transform.rotation);
			}
			else
			{
				Instantiate(enemy,position,enemy.gameObject.transform.rotation);
			}
			LAST_POS = genPos;
		}
	}

	private void ShowNugNugOrKokeyOrTotoyBrownOrNogCybotHAHAHA()
	{
		// Spawns BOSS_ITOM at this manager's position.
		Instantiate(BOSS_ITOM, gameObject.transform.position, gameObject.transform.rotation);
	}

	public void cancelAllInvokes()
	{
		CancelInvoke("checkIfPlayerIsMoving");
		CancelInvoke("generateEnemies");
	}

	/// <summary>
	/// isHitByPowerPunch keeps punch kills from counting toward the next punch mode, while the
	/// total counts every kill.
	/// </summary>
	public void updateNumberOfKills(bool isHitByPowerPunch)
	{
		if(!isHitByPowerPunch)
		{
			NumberOfEnemyKillsForPunch++;
		}

		totalEnemyKills++;

		//check punchmode
		ifPunchShouldBeEnabled();
		
		if(_achievements != null)
		{
			_achievements.checkAchievements(totalEnemyKills);
		}
		
		//check mission
		if(_missionManager.RequiredKills.Equals(totalEnemyKills))
		{
			if(_missionManager.missionTitle.Equals("Makati"))
			{
				// For the Makati mission, this stops spawning, schedules the boss five seconds
				// later, removes the center wall and lets the player move right up to x 22.
				cancelAllInvokes();
				Invoke("ShowNugNugOrKokeyOrTotoyBrownOrNogCybotHAHAHA",5);

				//get Movement Component
				Movement movement = _player.GetComponent<Movement>();
				GameObject objScreenWall = GameObject.Find("ScreenWallCenter");
				Destroy(objScreenWall);
				movement.maxRightMovement = 22f;
			}
			else
			{
				Debug.Log("Mission Accomplished...");
				_missionManager.missionIsAccomplished();
			}
			
		}

		// Receives the punch-kill count and its threshold after each kill.
		_everyPlayMGR.enableAndDisableRecording(NumberOfEnemyKillsForPunch, killsToEnablePunch);

		//update number of kills text in scene
		_numberOfKillsText.text = totalEnemyKills + string.Empty;
	}
	
	public void ifPunchShouldBeEnabled()
	{	
		// Runs on every kill; enablePunchMode ignores repeat calls while the button is already
		// shown.
		if(NumberOfEnemyKillsForPunch >= killsToEnablePunch)
		{
			_player.enablePunchMode();
		}
	}

	public void callMissionAccomplished()
	{
		_missionManager.missionIsAccomplished();
	}

	/// <summary>
	/// Called when punch mode ends, so the next punch needs a fresh killsToEnablePunch non-punch
	/// kills.
	/// </summary>
	public void resetNumberOfKillsForPunchMode()
	{
		NumberOfEnemyKillsForPunch = 0; 
	}

	public int NumberOfEnemyKillsForPunch
	{
		get
		{
			return numOfKillsForPunchMode;
		}
		
		set
		{
				numOfKillsForPunchMode = value;
		}
	}

	public int getTotalKills()
	{
		return totalEnemyKills;
	}

	/// <summary>
	/// Passes the enemy's damage to Health.DecreaseHealth only when both components exist, the
	/// damage is positive and health is still above zero.
	/// </summary>
	public void decreaseHealth(GameObject PlayerObj, Collision2D EnemyCollide)
	{
		Health health = PlayerObj.GetComponent<Health>();
		Damage damage = EnemyCollide.gameObject.GetComponent<Damage>();

		if(damage != null && health != null)
		{
			int damageValue = damage.CurrentDamage;
			if(damageValue > 0)
			{
				Debug.Log("[Before]Player's Health: " + health.CurrentHealth);
				if(health.CurrentHealth > 0)
				{
					health.DecreaseHealth(damageValue);
				}
				else
				{
					Debug.Log("The Player Should be dead now!");
				}
				Debug.Log("[After]Player's Health: " + health.CurrentHealth);
				
			}
			else
			{
				Debug.Log("Enemy does not have a damage! :D");
			}
		}
		else
		{
			Debug.LogError("Object does not have health or damage component");
		}
	}
}
