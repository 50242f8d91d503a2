/*
 * Round and match manager. PlayerDead records a death, disables all weapon animators and, on the
 * first death, schedules RoundEnd after roundEndTime seconds. RoundEnd awards the win to the
 * survivor, freezes that tank, updates the score texts and schedules NewRound. NewRound reloads
 * the scene and sometimes shows an ad. Win counts are kept in Global, and a match ends at three
 * wins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class VictoryCounter : MonoBehaviour
{
	/// <summary>
	/// Deaths in the current round; a second death before RoundEnd runs makes the round a draw.
	/// </summary>
	[HideInInspector]
	public int deadPlayersCount;
    private int roundEndTime = 3;
    private GameObject player_1, player_2;
    private TankPlayer _TankPlayer_1,_TankPlayer_2;
    public GameObject CounterPrefab;
    private TankPhisController _PhisController_1;
    private TankPhisController _PhisController_2;
    private LookAtSmooth _LookAtSmooth_1;
    private LookAtSmooth _LookAtSmooth_2;
    public Text[] player_1_red_text_AR, player_2_blue_text_AR, winner_red_text_AR, winner_blue_text_AR;
    public GameObject winnerPrefab;
    public Image HP_P1_red_image, HP_P2_blue_image;
    private AudioSource win_sound;
    private AudioSource music_sound;
    private float current_music_volume;
    /// <summary>
    /// ID of the most recent dead player; RoundEnd gives the win to the other one.
    /// </summary>
    private int _dead_player_ID;

    void Start ()
	{
        player_1 = GameObject.FindWithTag("Player_1");
        _TankPlayer_1 = player_1.GetComponent<TankPlayer>();
        _PhisController_1 = player_1.GetComponent<TankPhisController>();
        _LookAtSmooth_1 = player_1.transform.Find("TowersPrefab").GetComponent<LookAtSmooth>();
        player_2 = GameObject.FindWithTag("Player_2");
        _TankPlayer_2 = player_2.GetComponent<TankPlayer>();
        _PhisController_2 = player_2.GetComponent<TankPhisController>();
        _LookAtSmooth_2 = player_2.transform.Find("TowersPrefab").GetComponent<LookAtSmooth>();
        win_sound = GetComponent<AudioSource>();
        if (GameObject.FindWithTag("Music"))
        {
            music_sound = GameObject.FindWithTag("Music").GetComponent<AudioSource>();
        }
	}



    public void PlayerDead (int dead_player_ID)
    {
        _dead_player_ID = dead_player_ID;
        deadPlayersCount++;
        // Only the first death schedules RoundEnd, so a second death within roundEndTime seconds
        // is handled by that same call.
        if (deadPlayersCount == 1)
        {
            Invoke("RoundEnd", roundEndTime);
        }
        // The weapon animators of both tanks are disabled at any death.
        foreach (GameObject weapon in _TankPlayer_1.weapons_AR)
        {
            weapon.GetComponent<Animator>().enabled = false;
        }

        foreach (GameObject weapon in _TankPlayer_2.weapons_AR)
        {
            weapon.GetComponent<Animator>().enabled = false;
        }
    }

  
    public void RoundEnd ()
    {
        if (music_sound)
        {
            // The volume is saved before it may be muted, so NewRound can restore it.
            current_music_volume = music_sound.volume;
        }
        if (deadPlayersCount == 1)
        {
            // The survivor is frozen: its move sound is stopped, its rigidbody made kinematic, and
            // its physics controller and turret tracking are disabled.
            if (_dead_player_ID == 1)
            {
                Global.player_2_victory_count++;
                _PhisController_2.move_sound.Stop();
                _PhisController_2.playerRigidbody.isKinematic = true;
                _PhisController_2.enabled = false;
                _LookAtSmooth_2.enabled = false;
            } else if (_dead_player_ID == 2)
            {
                Global.player_1_victory_count++;
                _PhisController_1.move_sound.Stop();
                _PhisController_1.playerRigidbody.isKinematic = true;
                _PhisController_1.enabled = false;
                _LookAtSmooth_1.enabled = false;
            }
            // The texts are updated before the match-winning reset below, so they show 3.
            foreach (Text player_1_red_text in player_1_red_text_AR)
            {
                player_1_red_text.text = "" + Global.player_1_victory_count;
            }
            foreach (Text player_2_blue_text in player_2_blue_text_AR)
            {
                player_2_blue_text.text = "" + Global.player_2_victory_count;
            }
            // NewRound normally follows after 3 seconds. On a third win it is rescheduled for 5
            // seconds and the winner panel is shown.
            Invoke("NewRound", 3);
            if (Global.player_1_victory_count == 3)
            {
                CancelInvoke("NewRound");
                Invoke("NewRound", 5);
                winnerPrefab.SetActive(true);
                foreach (Text winner_red_text in winner_red_text_AR)
                {
                    winner_red_text.text = Translator.GetText(19);
                }
                // Both counts go back to 0, so the next match starts from zero wins.
                Global.player_1_victory_count = 0;
                Global.player_2_victory_count = 0;
                if (music_sound)
                {
                    music_sound.volume = 0;
                }
                win_sound.Play();
            }
            else if (Global.player_2_victory_count == 3)
            {
                CancelInvoke("NewRound");
                Invoke("NewRound", 5);
                winnerPrefab.SetActive(true);
                foreach (Text winner_blue_text in winner_blue_text_AR)
                {
                    winner_blue_text.text = Translator.GetText(20);
                }
                Global.player_1_victory_count = 0;
                Global.player_2_victory_count = 0;
                if (music_sound)
                {
                    music_sound.volume = 0;
                }
                win_sound.Play();
            }
            CounterPrefab.SetActive(true);
        } else if (deadPlayersCount == 2)
        {
            // Two deaths mean a draw: no win is counted and the scene reloads at once.
            NewRound();
        }
    }
    /// <summary>
    /// Clears the winner UI, restores the music volume, reloads the current scene and counts rounds
    /// toward an ad.
    /// </summary>
    public void NewRound()
    {
        winnerPrefab.SetActive(false);
        foreach (Text winner_red_text in winner_red_text_AR)
        {
            winner_red_text.text = "";
        }
        CounterPrefab.SetActive(false);
        deadPlayersCount = 0;
        //возвращаем прежние значения:
        if (music_sound)
        {
            music_sound.volume = current_music_volume;
        }
        //перезагружаем сцену:
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        //вызываем рекламу:
        Global.rounds_for_ads_count++;
        // Random.Range(2, 4) gives 2 or 3, so an ad is due every two or three rounds; with the
        // count at 2 and a threshold of 2, the count resets and ShowAd runs. This code still runs
        // after LoadScene because the scene change completes on the next frame.
        int random_ads_round_time = Random.Range(2, 4);
        if (Global.rounds_for_ads_count >= random_ads_round_time)
        {
            Global.rounds_for_ads_count = 0;
            ShowAd();
        }
    }

    /// <summary>
    /// If the placement is not ready, no ad is shown this time, and the round counter has already
    /// been reset.
    /// </summary>
    private void ShowAd()
    {
        // Readiness is checked for the rewardedVideo placement, which is the one shown.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo");
        }
    }

}
