using UnityEngine;

public class BlastWave : MonoBehaviour {
	public float explosionForce = 50;	// сила взрыва
	public float waveRadius = 0.3f;		// радиус, на котором действует сила взрыва
	
	/// <summary>
	/// Runs on every enable, so a reused explosion object pushes bodies again each time it is
	/// switched on.
	/// </summary>
	void OnEnable () {
		// моментально проверяем все объекты, которые попали в область действия взрыва
		Collider[] colliders = Physics.OverlapSphere(transform.position, waveRadius);
		
		// через цикл определяем компонент Rigidbody у каждого объекта в области взрыва
		foreach (Collider hit in colliders) {
			Rigidbody rb = hit.GetComponent<Rigidbody>();
			// если у объекта есть компонент Rigidbody и это не коллайдер крови, то он получает силу
			if (rb != null && hit.tag != "blood_colliders") {
				// The force falls off with distance and reaches zero at waveRadius. An upward
				// modifier of 0 adds no lift.
				rb.AddExplosionForce(explosionForce, transform.position, waveRadius, 0.0f);
			}
		}
		
		// эта функция сообщает скрипту, что область действия взрыва должна исчезнуть ровно через 2 секунды
		Invoke ("Disabled", 2f);
	}

	// эта функция выключает объект взрыва
	void Disabled () {
		// Turning the object off lets the next SetActive(true) run OnEnable again.
		gameObject.SetActive (false);
	}
}
