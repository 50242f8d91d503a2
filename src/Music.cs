using UnityEngine;
using System.Collections;

public class Music : MonoBehaviour
{	
	public AudioClip[] tracks_AR;
	public float nextTrackStart_time = 3f; //кол-во секунд до конца трека, что включить следующий.

	AudioSource current_audioSource;
	float currentTrack_time; // сюда помещаем длину воспроизведения текущего трека, чтоб потом узнать когда включить следующий.
	int currentTrack_ID; // Номер текущего трека.

	
	void Awake()
	{
		// The player keeps running across scene loads.
		DontDestroyOnLoad(this); // Не далить при переключении сцен.
	}


	void Start ()
	{	
		current_audioSource = GetComponent<AudioSource>();

		// The first track is random, and after it tracks play in order and wrap around.
		currentTrack_ID = Random.Range(0,tracks_AR.Length);

		currentTrack_time = tracks_AR[currentTrack_ID].length;
		current_audioSource.clip = tracks_AR[currentTrack_ID];
		current_audioSource.Play();

		StartCoroutine(ChangeTrack_COR());
	}


	IEnumerator ChangeTrack_COR()
	{
		while(true)
		{
			// Starts the next track nextTrackStart_time seconds before the end; for a 120 s clip
			// the wait is 117 s. Tracks must be longer than that offset.
			yield return new WaitForSeconds(currentTrack_time - nextTrackStart_time); // Чтобы не дожидаться окончания трека, а загодя сменить.

			currentTrack_ID = currentTrack_ID + 1; // Меняем текущий трек на следующий.

			if(currentTrack_ID > tracks_AR.Length - 1) // Если номер больше чем кол-во треков, то возвращаемся к первому треку.
			currentTrack_ID = 0;

			current_audioSource.clip = tracks_AR[currentTrack_ID];
			currentTrack_time = tracks_AR[currentTrack_ID].length;
			current_audioSource.Play();
		}
	}
}
