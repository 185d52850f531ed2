/*
 * Fires a pooled "soybeanForEnemy" projectile from the child "EnemyGun" every ShootInterval
 * seconds, starting after one interval. Shots are aimed with the direction Enemy reported when
 * this Start ran. cancelInvoke stops further shots, as Enemy does on a lethal bullet hit.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {

	public GameObject bulletPrefab;
	public float ShootInterval = 3f;

	private Transform _enemyGun;
	private Enemy _enemy;
	private string _direction;

	// Use this for initialization
	void Start () {
		_enemy = GetComponent<Enemy> ();	
		_direction = _enemy.getDirection ();

		_enemyGun = gameObject.transform.FindChild ("EnemyGun");

		//Time is in Random Seconds
		float time = Random.Range(1f, 2f);
		InvokeRepeating ("Shoot", ShootInterval, ShootInterval);
	}

	private void Shoot(){
		GameObject obj = ObjectPoolerScript.current.GetPooledObject("soybeanForEnemy");
		obj.transform.position = _enemyGun.transform.position;
		obj.transform.rotation = _enemyGun.transform.rotation;
		obj.SetActive (true);

		//if necessary.
		EnemyBullet enemyBullet = obj.GetComponent<EnemyBullet>();
		enemyBullet.setDirectionOfBullet (_direction);
	}

	public void cancelInvoke(){
		CancelInvoke ("Shoot");
	}
}
