/*
 * Fills one row comparing free and VIP contents from a VipDescriptionMaster, choosing Japanese,
 * English or Chinese fields by the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipDescriptionItem : MonoBehaviour
{
    [SerializeField] Text contentsText;
    [SerializeField] Text freeText;
    [SerializeField] Text vipText;
    
    
	public void Initialize(VipDescriptionMaster vdm)
    {

        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            contentsText.text = vdm.titleJP;
            freeText.text = vdm.messageFree;
            vipText.text = vdm.messageVip;
        }
        else if (Language.NowLanguage == Language.LANGUAGE.English)
        {
            contentsText.text = vdm.titleEN;
            freeText.text = vdm.messageFreeEN;
            vipText.text = vdm.messageVipEN;
        }
        else
        {
            contentsText.text = vdm.titleCN;
            freeText.text = vdm.messageFreeCN;
            vipText.text = vdm.messageVipCN;
            FontManager.Incetanse.ChinieseSet(ref contentsText);
            FontManager.Incetanse.ChinieseSet(ref freeText);
            FontManager.Incetanse.ChinieseSet(ref vipText);
        }
    }
}
