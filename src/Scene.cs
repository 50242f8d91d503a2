using UnityEngine;

/// <summary>
/// The level's general script on "GENERAL_SCRIPTS", which MobAttack_TRIG looks for.
/// </summary>
public class Scene : MonoBehaviour
{
}
