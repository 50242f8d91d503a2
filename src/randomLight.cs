/*
 * Flickers the light smoothly between the two intensities by sampling Perlin noise along time; a
 * larger noise_speed slows the flicker.
 */
using UnityEngine;

public class randomLight : MonoBehaviour
{
	Light _light;
	public float min_intensity = 2.0f; //Минимальное значение
	public float max_intensity = 4.0f;  // Максимальное значение
	public float noise_speed = 1.0f;

	void Start ()
	{
		_light = GetComponent<Light>();
	}


	void Update ()
	{
		_light.intensity = Mathf.Lerp (min_intensity, max_intensity, Mathf.PerlinNoise(10, Time.time/noise_speed));
	}
}
