/*
 * Localizes UI Text labels from one static table. Each TranslatableText registers itself in
 * Translator's static list on Awake and unregisters on destroy. Translator writes the label for
 * each entry's textID, taken from the current language row, into that entry's Text. SelectLanguage
 * stores the row and refreshes every registered label at once. Enabling any label also refreshes
 * them all, so a label shown after a language change picks up the current row. All state is
 * static, so the language and the list outlive scene loads, and entries leave the list only
 * through OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Goes on a GameObject that has a Text component; the component is what ties that label to a
/// column of the table.
/// </summary>
public class TranslatableText : MonoBehaviour
{
    /// <summary>
    /// Column index into LineText, 0 to 24; the same ID gives the matching label in every language
    /// row.
    /// </summary>
    public int textID;
    /// <summary>
    /// Hidden in the inspector but public, because Translator writes the translated string through
    /// this field.
    /// </summary>
    [HideInInspector]
    public Text UIText;

    void Awake()
    {
        // Fetched before registering, so the Text is already cached by the time any UpdateTexts
        // reaches this entry.
        UIText = GetComponent<Text>();
        // Awake waits until the object is first activated, so a label that starts inactive is
        // registered, and then refreshed by its OnEnable, only when first shown.
        Translator.Add(this);
    }

    void OnEnable()
    {
        // Calls the global refresh, which rewrites every registered label including this one, so a
        // re-enabled label shows the current language.
        Translator.UpdateTexts();
    }
    void OnDestroy()
    {
        // Removing the entry keeps destroyed components out of the static list, which outlives the
        // scene that created them.
        Translator.Delete(this);
    }
}

/// <summary>
/// All members are static, so callers go through the class name and no instance of this component
/// is needed for translation to work.
/// </summary>
public class Translator : MonoBehaviour
{
    /// <summary>
    /// Row index into LineText; it defaults to 0, the English row, until SelectLanguage runs. Valid
    /// values are 0 to 8, one per language row.
    /// </summary>
    static int LanguageId;

    /// <summary>
    /// Shared across all scenes: entries are added in TranslatableText.Awake and removed in
    /// OnDestroy.
    /// </summary>
    private static List<TranslatableText> texts = new List<TranslatableText>();

    /// <summary>
    /// A rectangular array of 9 language rows by 25 text columns. C# requires every row of this
    /// initializer to have the same length, and the column index is the textID, so a new label
    /// needs one entry appended to every row in the same position.
    /// </summary>
    private static string[,] LineText = new string[,]
    {
        {
            "New Game", //0
            "Continue", //1
            "Options", //2
            "Developer", //3
            "Exit", //4

            "Sound volume", //5
            "Music volume", //6
            "Mouse inversion", //7
            "Mouse sensitivity", //8
            "Field of view", //9
            "Screen resolution", //10
            "Full screen", //11
            "Language", //12

            "Loading ...", //13

            "Previous save will be overwritten!", //14

            "Play", //15

            "Game saved", //16

            "Restart", //17

            "2 players", //18
            "Player 1 won!", //19
            "Player 2 won!", //20

            "Damage", //21
            "Projectile speed", //22
            "Damage radius", //23

            "Buy version without ads!" //24
        },

        {
            "Новая игра", //0
            "Продолжить", //1
            "Опции", //2
            "Разработчик", //3
            "Выход", //4

            "Громкость звука", //5
            "Громкость музыки", //6
            "Инверсия мыши", //7
            "Чувствительность мыши", //8
            "Угол обзора", //9
            "Разрешение экрана", //10
            "На весь экран", //11
            "Язык", //12

            "Загрузка ...", //13

            "Предыдущее сохранение будет перезаписано!", //14

            "Играть", //15

            "Игра сохранена", //16

            "Перезагрузка", //17

            "2 игрока", //18
            "Игрок 1 победил!", //19
            "Игрок 2 победил!", //20

            "Урон", //21
            "Скорость снаряда", //22
            "Радиус поражения", //23

            "Купить версию без рекламы!" //24
        },

        {
            "Neues spiel", //0
            "Fortsetzen", //1
            "Optionen", //2
            "Spieleentwickler", //3
            "Beenden", //4

            "Lautstärke sound", //5
            "Lautstärke musik", //6
            "Maus invertieren", //7
            "Maus empfindlichkeit", //8
            "Betrachtungswinkel", //9
            "Bildschirmauflösung", //10
            "Vollbild", //11
            "Sprache", //12

            "Wird geladen ...", //13

            "Die vorherige Speicherung wird überschrieben!", //14

            "Abspielen", //15

            "Fortschritt gespeichert", //16

            "Starten Sie neu", //17

            "2 spieler", //18
            "Spieler 1 hat gewonnen!", //19
            "Spieler 2 hat gewonnen!", //20

            "Schaden", //21
            "Feuerrate", //22
            "Schadensradius", //23

            "Version ohne Werbung kaufen!" //24
        },

        {
            "Nouvelle partie", //0
            "Continuer", //1
            "Options", //2
            "Développeur", //3
            "Quitter", //4

            "Volume sonore", //5
            "Volume de musique", //6
            "Inversion de la souris", //7
            "Sensibilité de la souris", //8
            "Angle de vision", //9
            "Résolution de l'écran", //10
            "Plein écran", //11
            "Langue", //12

            "Chargement ...", //13

            "La sauvegarde précédente du jeu sera écrasée!", //14

            "Démarrer le jeu", //15

            "Sauvegarde de jeu terminée", //16

            "Redémarrer", //17

            "2 joueurs", //18
            "Le joueur 1 a gagné!", //19
            "Le joueur 2 a gagné!", //20

            "Dommages", //21
            "Vitesse du projectile", //22
            "Rayon de dégâts", //23

            "Acheter la version sans publicité!" //24
        },

        {
            "Nuevo juego", //0
            "Continuar", //1
            "Opciones", //2
            "Desarrollador", //3
            "Salir", //4

            "Volumen de sonido", //5
            "Volumen de música", //6
            "Invertir ratón", //7
            "Sensibilidad del ratón", //8
            "Campo de visión", //9
            "Resolución", //10
            "Pantalla completa", //11
            "Idioma", //12

            "Cargando ...", //13

            "El anterior guardado del juego será sobreescrito!", //14

            "Jugar", //15

            "Progreso guardado", //16

            "Reiniciar", //17

            "2 jugadores", //18
            "El jugador 1 ganó!", //19
            "El jugador 2 ganó!", //20

            "Daño", //21
            "Velocidad de proyectil", //22
            "Zona de daño", //23

            "Comprar versión sin anuncios!" //24
        },

        {
            "Novo jogo", //0
            "Continue o jogo", //1
            "Opções", //2
            "Desenvolvedor", //3
            "Sair", //4

            "Volume de som", //5
            "Volume de música", //6
            "Inversão do mouse", //7
            "Sensibilidade do mouse", //8
            "Campo de visão", //9
            "Resolução", //10
            "Tela cheia", //11
            "Idioma", //12

            "Carregando ...", //13

            "A gravação anterior do jogo será substituída!", //14

            "Iniciar jogo", //15

            "O progresso foi salvo", //16

            "Reiniciar", //17

            "2 jogadores", //18
            "Jogador 1 venceu!", //19
            "Jogador 2 venceu!", //20

            "Dano", //21
            "Velocidade do projétil", //22
            "Raio de dano", //23

            "Compre a versão sem anúncios!" //24
        },

        {
            "新しいゲームを開始する", //0
            "ゲームを続ける", //1
            "オプション", //2
            "開発者", //3
            "出口", //4

            "音量", //5
            "音楽ボリューム", //6
            "マウスの反転", //7
            "マウス速度", //8
            "視野角", //9
            "解像度", //10
            "全画面表示", //11
            "言語", //12

            "読み込んでいます...", //13

            "前回の保存は上書きされます！", //14

            "ゲームを開始する", //15

            "進行状況が保存されました", //16

            "再起動", //17

            "2人のプレーヤー", //18
            "プレイヤー1が勝ちました！", //19
            "プレイヤー2が勝ちました！", //20

            "発射体のダメージ", //21
            "発射体の飛行速度", //22
            "ダメージ半径", //23

            "広告なしのバージョンを購入する！" //24
        },

        {
            "새 게임 시작", //0
            "계속 게임", //1
            "설정", //2
            "개발자", //3
            "종료", //4

            "사운드 볼륨", //5
            "음악 볼륨", //6
            "마우스 움직임 반전", //7
            "마우스 감도", //8
            "시야각", //9
            "해상도", //10
            "전체 화면", //11
            "언어", //12

            "로드 중 ...", //13

            "이전 저장이 이미 존재하면 덮어 씁니다!", //14

            "게임 시작", //15

            "진행 상황 저장 됨", //16

            "다시 시작", //17

            "2 플레이어", //18
            "1 번 선수가 승리했습니다!", //19
            "2 번 선수가 승리했습니다!", //20

            "손해", //21
            "발사체 속도", //22
            "피해 범위", //23

            "광고없이 버전을 구입하십시오!" //24
        },
        
        {
            "开始一个新游戏", //0
            "继续比赛", //1
            "选项", //2
            "开发人员", //3
            "退出", //4

            "音量", //5
            "音乐量", //6
            "鼠标反转", //7
            "鼠标灵敏度", //8
            "视角", //9
            "分辨率", //10
            "全屏", //11
            "语言", //12

            "载入中...", //13

            "之前的保存将被覆盖！", //14

            "玩", //15

            "游戏已保存", //16

            "重启", //17

            "2名玩家", //18
            "玩家1赢了！", //19
            "玩家2赢了！", //20

            "弹丸损坏", //21
            "弹丸速度", //22
            "伤害半径", //23

            "购买没有广告的版本！" //24
        }
    };

    /// <summary>
    /// The id is stored unchecked. If it is outside 0 to 8 and any label is registered, the
    /// UpdateTexts call that follows throws IndexOutOfRangeException.
    /// </summary>
    public static void SelectLanguage(int id)
    {
        LanguageId = id;
        UpdateTexts();
    }

    public static string GetText(int textKey)
    {
        // Reads row first, then column; for example, LanguageId 1 and textKey 13 return the entry
        // in row 1, column 13.
        return LineText[LanguageId, textKey];
    }

    public static void Add(TranslatableText idtext)
    {
        // There is no duplicate check; each component adds itself once, from its own Awake.
        texts.Add(idtext);
    }

    public static void Delete(TranslatableText idtext)
    {
        // List.Remove drops the first matching entry and does nothing if the component is not
        // present.
        texts.Remove(idtext);
    }

    public static void UpdateTexts()
    {
        // Walks the list by index and overwrites each label's text, so every registered entry
        // needs a Text component on its GameObject.
        for (int i = 0; i < texts.Count; i++)
        {
            // For example, with LanguageId 2 and a label whose textID is 4, the label's text
            // becomes LineText[2, 4].
            texts[i].UIText.text = LineText[LanguageId, texts[i].textID];
        }
    }
}
