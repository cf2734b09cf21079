/*
 * Sets the text of a UI Text component on the same GameObject to one localized label when the
 * object starts. Start builds eight arrays of one phrase in five languages, then uses textValue to
 * choose the array and the shared GameValues.language to choose the entry.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Instructions : MonoBehaviour 
{

    /// <summary>
    /// Selects which label this Text shows: 1 through 8 map to textA through textH; any other value
    /// leaves the text unchanged.
    /// </summary>
    public int textValue;

    /// <summary>
    /// Every array keeps the same language order by position (English, Portuguese, Japanese,
    /// Spanish, German), so one language index serves all eight.
    /// </summary>
    public string[] textA;
    public string[] textB;
    public string[] textC;
    public string[] textD;
    public string[] textE;
    public string[] textF;
    public string[] textG;
    public string[] textH;



    public virtual void Start()
    {

        // GetComponent returns null when no Text is attached, so any textValue from 1 to 8 would
        // then throw on the assignment.
        Text textDisplay = GetComponent<Text>();

        // The arrays are rebuilt in Start, so values set in the Inspector are replaced.
        textA = new string[] { "gAmE mOdE a", "mOdO dE jOgO a", "gAmE mOdE a", "mOdO dE jUeGo a", "sPiElArT a" };
        textB = new string[] { "Take the MOUSE to the CHEESE", "Leve o RATO ao QUEIJO", "チーズにマウスを取る",
            "Tome el RATÓN al QUESO", "Führen Sie die MAUS durch den KÄSE" };
        textC = new string[] { "GaMe MoDe b", "MoDo De joGo b", "GaMe MoDe b", "MoDo De JuEgO b", "SpIeLaRt b" };
        textD = new string[] { "Pick up all CHEESE PIECES", "Pegue todos os PEDAÇOS DE QUEIJO", "すべてのチーズ片をピックアップ",
            "Recoge todas las PIEZAS DE QUESO", "Nehmen Sie alle KÄSESTÜCKE" };
        textE = new string[] { "→ Move the MOUSE", "→ Mova o RATO", "→ マウスを動かす", "→ Mover el RATÓN", "→ Bewegen Sie die MAUS" };
        textF = new string[] { "→ Move a PIECE", "→ Mova uma PEÇA", "→ ピースを移動する", "→ Mover una PIEZA", "→ Bewegen Sie ein SPIELBRETTTEIL" };
        textG = new string[] { "Avoid the CATS", "Evite os GATOS", "猫を避けます", "Evitar los GATOS", "Meiden Sie den KATZEN" };
        // The embedded newline splits each closing message over two lines in the Text.
        textH = new string[] { "ThAnK yOu\nFoR PlAyInG!", "ObRiGaDo\nPoR jOgar!", "ThAnK yOu\nFoR PlAyInG!", "GrAcIaS\nPoR juGaR!",
            "DaNkE fÜr\nDaS SpIeL!" };

        // GameValues.language indexes each array directly and must stay within 0 to 4.
        if ( textValue == 1 ) { textDisplay.text = textA[GameValues.language]; }
        // With textValue 2 and language 1, this shows "Leve o RATO ao QUEIJO". At most one branch
        // matches, so the order of these checks does not matter.
        if ( textValue == 2 ) { textDisplay.text = textB[GameValues.language]; }
        if ( textValue == 3 ) { textDisplay.text = textC[GameValues.language]; }
        if ( textValue == 4 ) { textDisplay.text = textD[GameValues.language]; }
        if ( textValue == 5 ) { textDisplay.text = textE[GameValues.language]; }
        if ( textValue == 6 ) { textDisplay.text = textF[GameValues.language]; }
        if ( textValue == 7 ) { textDisplay.text = textG[GameValues.language]; }
        if ( textValue == 8 ) { textDisplay.text = textH[GameValues.language]; }

    }

}
