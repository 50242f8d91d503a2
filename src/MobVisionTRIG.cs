using UnityEngine;

public class MobVisionTRIG : MonoBehaviour
{
	bool LOST;
	bool SEES; // помечаем что объект в зоне видимости.
	float targetLoss_TIMER; // На случай, когда цель пропадет из виду.
	bool targetLossCounter_ON;
	Transform target;
	Mob_AI _Mob_AI;
	
	
	void Start()
	{
		LOST = true;
		target = GameObject.Find("PlayerCamera").transform;
		_Mob_AI = transform.root.gameObject.GetComponent<Mob_AI>();
	}

		
	/// <summary>
	/// LOST and SEES make the mob react only when visibility changes, not on every physics step.
	/// Only the player inside the vision trigger is looked for.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.tag != "Player")
		return;

		if(LOST && !Physics.Linecast(_Mob_AI.visionPoint.transform.position,target.position,~_Mob_AI.visionTrig_LayerMask))
		{
			LOST = false;
			SEES = true;
			
			_Mob_AI.SEES_PLAYER();
			
			targetLoss_TIMER = 0f;
			targetLossCounter_ON = false;
		}


		// A blocked line after sighting starts the loss timer; when it runs out the player is lost.
		if(SEES && Physics.Linecast(_Mob_AI.visionPoint.transform.position,target.position,~_Mob_AI.visionTrig_LayerMask))
		{
			LOST = true;
			SEES = false;

			targetLossCounter_ON = true;
		}
	}


	/// <summary>
	/// The player leaving the vision trigger re-arms detection only if the mob had seen the player.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Player" && _Mob_AI.sees_player)
		{
			LOST = true;
			SEES = false;
			targetLossCounter_ON = true;
		}
	}
	
	
	void Update()
	{	
		if(targetLossCounter_ON)
		{
			targetLoss_TIMER += Time.deltaTime;
			
			if(targetLoss_TIMER >= _Mob_AI.afterTargetLossTime)
			{
				targetLoss_TIMER = 0f;
				targetLossCounter_ON = false;
				_Mob_AI.PLAYER_IS_LOST();
			}
		}
	}
}
