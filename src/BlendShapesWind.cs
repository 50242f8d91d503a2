/*
 * Drives one blend shape weight on this object's SkinnedMeshRenderer every frame, either from an
 * animation curve sampled over time or from Perlin noise between two limits. When both switches
 * are on, the noise step runs second and overwrites the curve value.
 */
using UnityEngine;

public class BlendShapesWind : MonoBehaviour {
	SkinnedMeshRenderer skinMeshRenderer;
	public int blendShapeID;   // индекс Blend Shape
	[HeaderAttribute("ВЕТЕР ИЗ КРИВОЙ")]	
	public AnimationCurve animCurve; // кривая определяющая амплитуду колебаний
	public bool wind_сurve_ON;
	[HeaderAttribute("ВЕТЕР ИЗ РАНДОМА")]	
	public bool wind_noise_ON;
	public float windSpeed = 2;
	public float windDirectionForce = 1;
	public float min_intensity = 45.0f; //Минимальное значение
	public float max_intensity = 55.0f;  // Максимальное значение
	public float noise_speed = 3.0f;
	public float fix_value = 5;
	
	float old_value;
	float new_value;

	void Start()
	{
		skinMeshRenderer = GetComponent<SkinnedMeshRenderer>();
	}
	
	void Update()
	{
		// Curve time is Time.time*windSpeed; at 2 s with speed 2 the curve is sampled at 4, then
		// scaled by windDirectionForce.
		if(wind_сurve_ON)
		skinMeshRenderer.SetBlendShapeWeight(blendShapeID, animCurve.Evaluate(Time.time*windSpeed) * windDirectionForce);

		if(wind_noise_ON)
		{
			old_value = skinMeshRenderer.GetBlendShapeWeight (blendShapeID);
			skinMeshRenderer.SetBlendShapeWeight(blendShapeID, Mathf.Lerp (min_intensity, max_intensity, Mathf.PerlinNoise(10, Time.time/noise_speed)));
			new_value = skinMeshRenderer.GetBlendShapeWeight (blendShapeID);

			// With a positive fix_value one side always holds, so fix_value is added on top: with
			// the defaults 45..55 and noise 0.5 the weight becomes 50, then 55 is written.
			if(new_value > old_value - fix_value || new_value < old_value + fix_value)
			{
				new_value = new_value + fix_value;
				skinMeshRenderer.SetBlendShapeWeight(blendShapeID, new_value);
			}
		}
	}
}
