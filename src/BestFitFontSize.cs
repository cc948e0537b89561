/*
 * Forces a canvas update so this Text's best-fit size exists, then gives otherText that same font
 * size at start.
 */
using UnityEngine.UI;
using UnityEngine;

public class BestFitFontSize : MonoBehaviour
{
    public Text otherText;
    private Text text;

    void Start()
    {
        text = GetComponent<Text>();
        UnityEngine.Canvas.ForceUpdateCanvases();
        this.otherText.fontSize = this.text.cachedTextGenerator.fontSizeUsedForBestFit;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
