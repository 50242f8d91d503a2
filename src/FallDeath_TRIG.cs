/*
 * Handles a tank falling into this trigger. For an object tagged Player_1 or Player_2, it disables
 * the tank's TankPhisController and the LookAtSmooth on its TowersPrefab child, then reports the
 * tank's player_ID to VictoryCounter.
 */
using UnityEngine;

public class FallDeath_TRIG : MonoBehaviour
{
    VictoryCounter _VictoryCounter;

	void Start()
	{
        _VictoryCounter = GameObject.Find("VictoryCounter_Canvas").GetComponent<VictoryCounter>();
    }

	void OnTriggerEnter(Collider _collider) {
        if (_collider.gameObject.tag == "Player_1" || _collider.gameObject.tag == "Player_2") {
            GameObject _obj = _collider.gameObject;
            _obj.GetComponent<TankPhisController>().enabled = false;
            _obj.transform.Find("TowersPrefab").GetComponent<LookAtSmooth>().enabled = false;
            _VictoryCounter.PlayerDead(_obj.GetComponent<TankPlayer>().player_ID);
        }
	}
}
