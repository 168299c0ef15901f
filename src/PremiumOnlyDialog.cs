/*
 * Gates UI actions on premium status: a caller passes an index, and for an entitled user the
 * prompt object is hidden and the matching UnityEvent fires, otherwise the prompt is shown
 * instead. ChackCustom also accepts a petit premium value of 1, and MyPage moves to the my-page
 * scene with the solicitation flag set.
 */
using UnityEngine;
using UnityEngine.Events;

public class PremiumOnlyDialog : MonoBehaviour {

    [SerializeField]
    GameObject obj;

    public UnityEvent[] unityEvent;

	public void Chack(int actNum)
    {
        if(SaveData.IsVip == true)
        {
            obj.SetActive(false);

            // An actNum at or beyond the array length, or an empty slot, hides the prompt but
            // invokes nothing.
            if (actNum < unityEvent.Length)
            {
                if (unityEvent[actNum] != null)
                {
                    unityEvent[actNum].Invoke();
                }
            }
        }
        else
        {
            obj.SetActive(true);
        }
    }

    public void ChackCustom(int actNum)
    {
        //プレミアムの場合、またはプチプレミアムで発動可能な場合
        if (SaveData.IsVip == true || SaveData.IsPetitVip == 1)
        {
            obj.SetActive(false);

            if (actNum < unityEvent.Length)
            {
                if (unityEvent[actNum] != null)
                {
                    unityEvent[actNum].Invoke();
                }
            }
        }
        else
        {
            obj.SetActive(true);
        }
    }

    public void MyPage()
    {
        MyPageManager.VipSolicitation = true;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.MyPage.ToString());
    }
}
