using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the object "death_player_TRIG": takes damage off the player's HP; at 0 or below the player
/// dies, the death is counted in "numberOfDead" and the level restarts.
/// </summary>
public class DeathPlayer_TRIG : MonoBehaviour
{
    public void TakingDamage(int damage)
    {
        Global._player_HP -= damage;
        if (Global._player_HP <= 0)
        {
            PlayerPrefs.SetInt("numberOfDead", PlayerPrefs.GetInt("numberOfDead") + 1);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
