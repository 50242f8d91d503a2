/*
 * Provides debug tools: a console toggled by holding U and pressing L, and a test mode whose
 * hotkeys pause the editor, hide the aim, restore health, change the time scale and toggle the FPS
 * counter. Test mode persists through the PlayerPrefs key test_mode_ON, which Start reads and the
 * console writes. Nothing in this class calls CONSOLE, so it has to be invoked from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForTesting : MonoBehaviour
{
	GameObject fps_counter;
	GameObject console;
	InputField consoleInputField;
	bool test_mode_ON;
	GameObject player;

	[TextArea (20, 10)]
	public string hint = string.Empty; // ★★★★★★★★★★★★ косты-подсказки

	void Start ()
	{
		// If a child named console or fps_counter is missing, Find returns null and reading
		// .gameObject throws.
		console = transform.Find("console").gameObject;
		fps_counter = transform.Find("fps_counter").gameObject;
	
		consoleInputField = (InputField) console.GetComponent("InputField");

		// A missing key or any stored value other than 1 turns test mode off and writes 0, so the
		// key always exists after Start.
		if (PlayerPrefs.HasKey("test_mode_ON") && PlayerPrefs.GetInt("test_mode_ON") == 1) {
			test_mode_ON = true;
		} else {
			PlayerPrefs.SetInt("test_mode_ON", 0);
			test_mode_ON = false;
		}

		player = GameObject.FindWithTag("Player");
	}

	void Update ()
	{
		// переключить консоль
		if (Input.GetKey(KeyCode.U) && Input.GetKeyDown(KeyCode.L)) {
			if (console.activeSelf) {
				console.SetActive(false);
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
			} else {
				console.SetActive(true);
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
			}
		}

		// тестовый режим
		if (test_mode_ON) {
			// Пауза редактора
			if (Input.GetKey(KeyCode.K)) {
				Debug.Break();
			}
		
			// Убрать прицел
			if (Input.GetKeyDown(KeyCode.X)) {
				GameObject.Find("Aim").GetComponent<Image>().enabled = false;
			}

			// Полностью восстановить здоровье
			if (Input.GetKeyDown(KeyCode.M)) {
				print("ВCЁ ЗДОРОВЬЕ");
				Global._player_HP = 100;
			}

			// Нормальная скорость времени
			if (Input.GetKeyDown(KeyCode.Alpha9)) {
				Time.timeScale = 1;
			}
	
			// Остановить время
			if (Input.GetKeyDown(KeyCode.Alpha8)) {
				// Alpha8 and Alpha9 are the top-row 8 and 9 keys; a timeScale of 0 stops physics
				// and zeroes Time.deltaTime until 9 restores 1.
				Time.timeScale = 0;
			}
		
			
			// Переключить FPS
			if (Input.GetKeyDown(KeyCode.F9)) {
                // F9 flips the counter's current active state, so it stays in step with the fps
                // and fps_off console commands.
                if(fps_counter.activeSelf)
                {
                    fps_counter.SetActive(false);
                }
                else
                {
                    fps_counter.SetActive(true);
                }
			}
		}
	}

	// ★★★★★★★★★★★★ ФУНКЦИИ КОНСОЛИ ★★★★★★★★★★★★

	public void CONSOLE()
	{
		// ВЫБРАТЬ ЯЗЫК
		if (consoleInputField.text == "lang 0") {
			// Each command is a separate exact comparison, so text with extra spaces or different
			// letter case matches nothing and is ignored; lang and dif only store the number for
			// other code to read.
			PlayerPrefs.SetInt("Language", 0);// "English"
			print("Язык изменёт на " + PlayerPrefs.GetInt("Language"));
		}
		if (consoleInputField.text == "lang 1") {
			PlayerPrefs.SetInt("Language", 1);// "Russian"
			print("Язык изменёт на " + PlayerPrefs.GetInt("Language"));
		}
		if (consoleInputField.text == "lang 2") {
			PlayerPrefs.SetInt("Language", 2);
			print("Язык изменёт на " + PlayerPrefs.GetInt("Language"));
		}

		// ВЫБРАТЬ СЛОЖНОСТЬ
		if (consoleInputField.text == "dif 0") {
			PlayerPrefs.SetInt("difficulty", 0);// 0
			print("Уровень сложности изменён на " + PlayerPrefs.GetInt("difficulty"));
		}
		if (consoleInputField.text == "dif 1") {
			PlayerPrefs.SetInt("difficulty", 1);
			print("Уровень сложности изменён на " + PlayerPrefs.GetInt("difficulty"));
		}
		if (consoleInputField.text == "dif 2") {
			PlayerPrefs.SetInt("difficulty", 2);
			print("Уровень сложности изменён на " + PlayerPrefs.GetInt("difficulty"));
		}

		// ПЕРЕЗАГРУЗИТЬ УРОВЕНЬ
		if (consoleInputField.text == "reload") {
			// Reloads the active scene, which resets scene objects but not statics such as
			// Global._player_HP.
			UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		}
		
		// СМЕНА СЦЕНЫ СВЕРХУ
		if (consoleInputField.text == "s0") {
			// Commands s0 to s10 load build indexes 0 to 10 directly; an index that is not in the
			// build settings makes LoadScene fail.
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}
		if (consoleInputField.text == "s1") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		}
		if (consoleInputField.text == "s2") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(2);
		}
		if (consoleInputField.text == "s3") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(3);
		}
		if (consoleInputField.text == "s4") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(4);
		}
		if (consoleInputField.text == "s5") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(5);
		}
		if (consoleInputField.text == "s6") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(6);
		}
		if (consoleInputField.text == "s7") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(7);
		}
		if (consoleInputField.text == "s8") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(8);
		}
		if (consoleInputField.text == "s9") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(9);
		}
		if (consoleInputField.text == "s10") {
			UnityEngine.SceneManagement.SceneManager.LoadScene(10);
		}

		// ПОКАЗАТЬ FPS
		if (consoleInputField.text == "fps") {
			fps_counter.SetActive(true);
		}
		if (consoleInputField.text == "fps_off") {
			fps_counter.SetActive(false);
		}
		
		// УДАЛИТЬ СОХРАНЕНИЯ И ОБНОВИТЬ КОЛИЧЕСТВО СМЕРТЕЙ
		if (consoleInputField.text == "pp del") {
			// DeleteAll wipes every key, including test_mode_ON, Language and difficulty. The
			// lines below then write defaults for the death count, the fourteen Achiev_Simbol_S
			// flags, and the input and volume settings before saving.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("numberOfDead", 0);
			print("СОХРАНЕНИЯ УДАЛЕНЫ");
			
			PlayerPrefs.SetInt("Achiev_Simbol_S_0", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_1", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_2", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_3", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_4", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_5", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_6", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_7", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_8", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_9", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_10", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_11", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_12", 0);
			PlayerPrefs.SetInt("Achiev_Simbol_S_13", 0);

			PlayerPrefs.SetInt("mouseInversion_value", 1);
			PlayerPrefs.SetFloat("mouse_sensitivity", 1.5f);
			PlayerPrefs.SetFloat("sound", 1f);
			PlayerPrefs.SetFloat("music", 0.2f);

			PlayerPrefs.Save();
		}
		if (consoleInputField.text == "pp null") {
			// Unlike pp del, this keeps all other keys: Global.SaveNull resets last_loaded_level
			// and the inventory volume, then the settings and time_achiev_values are set to
			// defaults.
			Global.SaveNull();
			print("СОХРАНЕНИЯ ОБНУЛЕНЫ");
			PlayerPrefs.SetInt("mouseInversion_value", 1);
			PlayerPrefs.SetFloat("mouse_sensitivity", 1.5f);
			PlayerPrefs.SetFloat("sound", 1f);
			PlayerPrefs.SetFloat("music", 0.2f);
			PlayerPrefs.SetInt("time_achiev_values", 0);
		}

		// включить и выключить тестовый режим
		if (consoleInputField.text == "test") {
			print("ТЕСТОВЫЙ РЕЖИМ ВКЛЮЧЕН");
			// Sets both the stored flag and the field, so the hotkeys work at once and test mode
			// survives restarts.
			PlayerPrefs.SetInt("test_mode_ON", 1);
			test_mode_ON = true;
            PlayerPrefs.Save();
		}
		if (consoleInputField.text == "test off") {
			print("ТЕСТОВЫЙ РЕЖИМ ВЫКЛЮЧЕН");
			PlayerPrefs.SetInt("test_mode_ON", 0);
			test_mode_ON = false;
            PlayerPrefs.Save();
		}
	}
}
