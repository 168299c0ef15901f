/*
 * Draws an animated pie chart from senkeiRankManager.rateList. Show rebuilds one filled Image per
 * rate, rotating each so its slice begins where the previous slice ended, then starts a coroutine
 * that sweeps maskImage open by speed each step. Rates act as fill fractions, so a full circle
 * needs them to sum to 1.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;



public class CircleGraph : MonoBehaviour {
    [SerializeField]
    UnityEngine.UI.Image elementOrigin;
    [SerializeField]
    SenkeiRankManager senkeiRankManager;
    [SerializeField]
    UnityEngine.UI.Image maskImage;


    List<float> rateList = new List<float>();
    [SerializeField]
    float speed = 0.05f;
    List<UnityEngine.UI.Image> elementList = new List<UnityEngine.UI.Image>();



    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    void Initialize()
    {
        foreach(var v in elementList)
        {
            // Destroy only takes effect at frame end, but the list is cleared now so no old
            // element is reused.
            Destroy(v.gameObject);
        }

        elementList.Clear();

        // This is the manager's own list object, so later changes there show up on the next Show.
        rateList = senkeiRankManager.rateList;

        if (rateList.Count <= 0) return;

        var startRate = 1f;
        for(int i = 0, max = rateList.Count; i< max; i++)
        {
            UnityEngine.UI.Image e = Instantiate(elementOrigin);
            e.gameObject.transform.SetParent(gameObject.transform);
            e.gameObject.transform.localPosition = Vector3.zero;
            e.gameObject.transform.localScale = Vector3.one;
            e.gameObject.SetActive(true);

            // Example: rates 0.5 and 0.3 give angles 0 and (1-0.5)*-360 = -180, so the second
            // slice starts halfway round.
            e.gameObject.transform.localEulerAngles = new Vector3(0, 0, (1-startRate) *-360);


            e.fillAmount = rateList[i];

            e.color = new Vector4(
                    Random.Range(0.6f,1f),
                    Random.Range(0.6f, 1f),
                    Random.Range(0.6f, 1f),
                    1f
                );
            elementList.Add(e);

            startRate -= rateList[i];

        }
    }

    IEnumerator ShowAnim()
    {
        maskImage.fillAmount = 0f;

        while (true)
        {
            if (maskImage.fillAmount >= 1.0f) break;
            // Image clamps fillAmount at 1, so the loop ends; speed must be positive or it never
            // does.
            maskImage.fillAmount += speed;
            yield return new WaitForSeconds(0);
        }
    }

    public void Show()
    {
        Initialize();
        StartCoroutine(ShowAnim());
    }
}
