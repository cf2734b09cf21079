using UnityEngine;

/// <summary>
/// Holds shared settings and texts as statics, so values persist across scene loads and are not
/// saved with the component.
/// </summary>
[System.Serializable]
public class GameValues : MonoBehaviour 
{

    // Puzzle difficulty varrible.
    [System.NonSerialized]
    static public int difficulty = 4;

    // Win Game varriable.
    [System.NonSerialized]
    static public bool win;

    // Mute Sound varriable.
    [System.NonSerialized]
    static public bool mute;

    // Game Started varriable.
    [System.NonSerialized]
    static public bool gameStarted;

    // Current languaage, 0 - English [Default], 1 - Portuguese, 2 - Japanese, 3 - Spanish, 4 - German      
    [System.NonSerialized]
    static public int language;   

    // Current game mode
    [System.NonSerialized]
    static public bool gameMode;

    // Yes in multiple languages
    [System.NonSerialized]
    static public string[] yes = { "YES", "SIM", "はい", "SI", "JA" };

    // No int multiple languages
    [System.NonSerialized]
    static public string[] no = { "NO", "NÃO", "いいえ", "NO", "NEIN" };

    // Play again in multiple languages
    [System.NonSerialized]
    static public string[] playAgain = { "PLAY AGAIN?", "JOGAR NOVAMENTE?", "再びプレイ?", "JUGAR NUEVAMENTE?", "WEITER SPIELEN?" };

    // Difficulty in multiple languages
    [System.NonSerialized]
    static public string[] difficultyStringA = { "DIFFICULTY", "DIFICULDADE", "難易度", "DIFICULTAD", "SCHWIERIGKEIT" };
    /// <summary>
    /// The B arrays use alternating case as a display style; Japanese entries reuse the English
    /// text.
    /// </summary>
    [System.NonSerialized]
    static public string[] difficultyStringB = { "dIfFiCulTy", "DiFiCuLdAdE", "dIfFiCulTy", "DiFiCuLtAd", "ScHwIeRiGkEiT" };

    // Game Mode in multiple languages
    [System.NonSerialized]
    static public string[] gameModeStringA = { "GAME MODE : ", "MODO DE JOGO : ", "GAME MODE : ", "MODO DE JUEGO : ", "SPIELART : " };
    /// <summary>
    /// Each text array is indexed by language, so every array must keep exactly five entries in the
    /// order English, Portuguese, Japanese, Spanish, German.
    /// </summary>
    [System.NonSerialized]
    static public string[] gameModeStringB = { "gAmE mOdE", "mOdO dE jOgO", "gAmE mOdE", "mOdO dE jUeGo", "sPiElArT" };

    // You Win in multiple languages
    [System.NonSerialized]
    static public string[] youWin = { "yOu\nWiN!", "VoCê\nVeNcEu!", "yOu\nWiN!", "GaNaStE!", "gEwInNeN!" };

    // You Lose in multiple languages
    [System.NonSerialized]
    static public string[] youLose = { "yOu\nLoSe!", "VoCê\nPeRdEu!", "yOu\nLoSe!", "PeRdIsTe!", "VeRlIeReN!" };

    // Start in multiple languages
    [System.NonSerialized]
    static public string[] start = { "START", "INICIAR", "はじめ", "EMPEZAR", "ANFANGEN" };

    // Quit in multiple languages
    [System.NonSerialized]
    static public string[] quit = { "QUIT", "SAIR", "終了", "SALIR", "BEENDEN" };

    // Back in multiple languages
    [System.NonSerialized]
    static public string[] back = { "Back to the main menu →", "Voltar ao menu principal →", "戻るメインメニューへ →", "Regresar al menú principal →", "Zum Hauptmenü →" };
        
    // Sound in multiple languages
    [System.NonSerialized]
    static public string[] sound = { "ON/OFF Sound ( ♪ )", "LIGAR/DESLIGAR Som ( ♪ )", "オン/オフ サウンド( ♪ )", "ENCENDIDO/APAGADO Sonido ( ♪ )", "Klang EIN/AUS machen ( ♪ )" };

}
