/*
 * Fills one numbered entry: the number label with a trailing dot, a PanelNode showing the given
 * KOMAINF at position 0,0, and a name label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TagProcess : MonoBehaviour {

    [SerializeField]
    private Text numberText;

    [SerializeField]
    private PanelNode komaPanelNode;

    [SerializeField]
    private Text komaName;

    public void Initialize(int number , KOMAINF komaInf , string komaNameString , GameControllerBase gameControllerBase){
        numberText.text = number.ToString() + ".";
        komaPanelNode.SetInfo(0,0,komaInf,false,gameControllerBase);
        komaName.text = komaNameString;
    }



}
