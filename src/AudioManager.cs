/*
 * Holds the game's sound clips in two arrays indexed by the matching enum values cast to int, and
 * plays them through a caller-supplied AudioSource. PlayOneShot lets overlapping sounds play
 * together rather than cutting off the source's current clip.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public enum Audios{
		FiresFruit,
		ThrowBomb,
		Punch,
		Jump,
		BombExplosion,
		PowerUp,
		MetalFistsHitEnemy,
		EnemyHitByFruit,
		HitByCriminal,
		MissionFailed,
		ThisIsTheLaw,
		MissionAccomplished,
	}

	/// <summary>
	/// The last member, Size, equals the number of entries before it, six, so it can serve as a
	/// count or an exclusive upper bound.
	/// </summary>
	public enum CayetanoAudios{
		BagohinNaNatinAngPilipinas,
		IpaglalabanPoNaminKayo,
		KailanganPoNatingMamili,
		NgayonNa,
		UnlessWeChangeTheSystem,
		WalaNaBangIba,
		Size
	}
	
	/// <summary>
	/// These lengths are only initial values; the arrays serialized in the inspector replace them,
	/// and an index past the assigned length throws IndexOutOfRangeException.
	/// </summary>
	public AudioClip[] audioClips = new AudioClip[10];
	public AudioClip[] cayetanoAudioClips = new AudioClip[5];

	public AudioClip getAudioClip(int clipEnumId){
		return audioClips [clipEnumId];
	}

	public AudioClip getCayetanoAudioClip(int clipEnumId){
		return cayetanoAudioClips [clipEnumId];
	}

	/// <summary>
	/// A null source only logs a message, and no clip plays.
	/// </summary>
	public void PlayCayetanoSound(AudioSource audioSource, int clipID){

		if (audioSource != null) {
			audioSource.PlayOneShot (getCayetanoAudioClip((clipID)));
		} else {
			Debug.Log("Audio Source is Null...");
		}
	}
	
	public void PlaySound(AudioSource audioSource, int clipID){

		if (audioSource != null) {
			audioSource.PlayOneShot (getAudioClip((clipID)));
		} else {
			Debug.Log("Audio Source is Null...");
		}
	}
}
