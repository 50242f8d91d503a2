using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Static state shared across scenes. It survives scene loads but not an app restart.
/// </summary>
public class Global : MonoBehaviour {
	
	// ОБЩЕЕ ДЛЯ ОДИНОЧНОГО И ПВП РЕЖИМА
	public static int _player_HP;// для отображения HP во время матча и во время смерти
    public static bool test_mode;
    public static int player_1_victory_count;// количество побед первого игрока в текущем раунде
    public static int player_2_victory_count;// количество побед второго игрока в текущем раунде
    public static int player_1_tank_ID; // содержит в себе ID выбранного первым игроком танка
    public static int player_2_tank_ID; // содержит в себе ID выбранного вторым игроком танка
    public static int rounds_for_ads_count; // остчёт первых пяти раундо

    // ПЕРВЫЙ ЗАПУСК
    public static void FirstLoad()
    {
        // Writes the first-run marker along with every default value.
        PlayerPrefs.SetInt("game_was_started", 1);
        PlayerPrefs.SetInt("test_mode_ON", 0);
        // ОПРЕДЕЛЯЕТСЯ СИСТЕМНЫЙ ЯЗЫК. ЯЗЫК ИГРЫ УСТАНОВЛЕН 0, ЕСЛИ ТЕКУЩИЙ ЯЗЫК НЕ РУССКИЙ, НЕМЕЦКИЙ, ФРАНЦУЗСКИЙ, ИСПАНСКИЙ, ПОРТУГАЛЬСКИЙ, ЯПОНСКИЙ, КОРЕЙСКИЙ и УПРОЩЁННЫЙ КИТАЙСКИЙ.
        if (Application.systemLanguage == SystemLanguage.Russian) {
            // Language is stored as an int code: 1 to 8 for the listed system languages, 0 for any
            // other.
            PlayerPrefs.SetInt("Language", 1);
        } else if (Application.systemLanguage == SystemLanguage.German) {
            PlayerPrefs.SetInt("Language", 2);
        } else if (Application.systemLanguage == SystemLanguage.French) {
            PlayerPrefs.SetInt("Language", 3);
        } else if (Application.systemLanguage == SystemLanguage.Spanish) {
            PlayerPrefs.SetInt("Language", 4);
        } else if (Application.systemLanguage == SystemLanguage.Portuguese) {
            PlayerPrefs.SetInt("Language", 5);
        } else if (Application.systemLanguage == SystemLanguage.Japanese) {
            PlayerPrefs.SetInt("Language", 6);
        } else if (Application.systemLanguage == SystemLanguage.Korean) {
            PlayerPrefs.SetInt("Language", 7);
        } else if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
            PlayerPrefs.SetInt("Language", 8);
        } else {
            PlayerPrefs.SetInt("Language", 0);
        }
		PlayerPrefs.SetFloat("mouse_sensitivity", 1.5f);
		PlayerPrefs.SetInt("FOV", 60);
		PlayerPrefs.SetInt("mouseInversion_value", 1);
		PlayerPrefs.SetInt("fullscreen", 1);
        PlayerPrefs.SetFloat("sound", 1f);
        PlayerPrefs.SetFloat("music", 0.7f);
        PlayerPrefs.SetInt("last_loaded_level", 0);
		// Load runs after the defaults. player_HP does not exist yet, so GetInt gives 0, except in
		// scene 1.
		Load();

        print("ПЕРВЫЙ ЗАПУСК ИГРЫ: язык системы " + PlayerPrefs.GetInt("Language"));
    }

    // СОХРАНИТЬ ИГРУ (ТОЛЬКО ДЛЯ ОДИНОЧНОГО РЕЖИМА)
    public static void Save() {
		// Only HP is written. Level and inventory keys are written elsewhere.
		PlayerPrefs.SetInt("player_HP", _player_HP);
        PlayerPrefs.Save();
	}

	// ЗАГРУЗИТЬ ИГРУ (ТОЛЬКО ДЛЯ ОДИНОЧНОГО РЕЖИМА)
	public static void Load() {
		_player_HP = PlayerPrefs.GetInt("player_HP");
		// The scene with build index 1 always starts at 100 HP, whatever was saved.
		if (SceneManager.GetActiveScene().buildIndex == 1) {
			_player_HP = 100;
		}
	}

	// ОБНУЛЕНИЕ СОХРАНЕНИЯ (ТОЛЬКО ДЛЯ ОДИНОЧНОГО РЕЖИМА)
	public static void SaveNull() {
		// Resets progress to level 0 and an inventory volume of 3.
		PlayerPrefs.SetInt("last_loaded_level", 0);
		PlayerPrefs.SetInt("current_inventory_volume", 3);
		PlayerPrefs.Save();
	}
}
