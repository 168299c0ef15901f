/*
 * Shows one past match as the opponent's rank label and a mark chosen from the result code.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayHistory : MonoBehaviour
{
    [SerializeField] private Text enemyRankText;
    [SerializeField] private Text resultText;

    public void Initialize(string enemyRankString, int result)
    {
        string resultString = "○";
        // Code 3 shows the same mark as code 1 but recolours the text red. Any code outside 0 to 3
        // keeps the default first mark.
        switch (result)
        {
            case 0: //WIN
                resultString = "○";
                break;
            case 1: //LOSE
                resultString = "×";
                break;
            case 2: //DRAW
                resultString = "△";
                break;
            case 3: //DISTANCE
                resultString = "×";
                resultText.color = new Color(255/255f, 30/255f, 30/255f, 1);
                break;
        }
        resultText.text = resultString;

        enemyRankText.text = enemyRankString;
    }
}
