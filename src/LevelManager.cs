/*
 * Holds one level's settings and hands them to GameStateManager at Start, picking the cut-scene
 * overload when haveCutScene is set. GameStateManager later calls back CutSceneCompleted when the
 * player confirms the objective, and EnableEnemyManger at spawn; OnDisable switches the enemies
 * off again.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	[Header ("Objective")]
	public	string		objective;
	
	[Header ("Cut Scene Setting")]
	public	bool		haveCutScene;
	public	bool		mustWatchCutScene;
	public	GameObject	cutScenePath;
	public	GameObject	cutSceneCam;

	[Header ("Reward Of Player")]
	public	int			onLevelCompleteCash;

	[Header ("Time Property")]
	public	bool			useTime		= true;
	/// <summary>
	/// Starting countdown: minutes 2 with seconds 59 gives about three minutes.
	/// </summary>
	public	float			seconds		= 59;
	public	float			minutes;
	public	int				skipTime	= 4;

	[Header ("MiniMap")]
	public	bool		useMinimap;

	[Header ("Player Attributes")]
	public	Transform	spawnPoint;
	public	GameObject	enemyManager;

	public static	LevelManager instence;

	private void Awake () {
		instence	= this;
	}

	private void Start () {
		spawnPoint.gameObject.SetActive (false);
		if (haveCutScene) {
			GameStateManager.instance.SetCurrentLevelObjective (onLevelCompleteCash, useTime, seconds, minutes, objective, mustWatchCutScene, skipTime, useMinimap, this, spawnPoint);
		}
		else {
			// Without a cut scene the camera is still switched on here; CutSceneCompleted turns it
			// off when OK is pressed.
			cutSceneCam.SetActive (true);
			GameStateManager.instance.SetCurrentLevelObjective (onLevelCompleteCash, useTime, seconds, minutes, objective, useMinimap, this, spawnPoint);
		}
	}

	public void CutSceneCompleted () {
		cutScenePath.SetActive (false);
		cutSceneCam.SetActive (false);
	}

	public void EnableEnemyManger () {
		enemyManager.SetActive (true);
	}

	private void OnDisable () {
		enemyManager.SetActive (false);
	}
}
