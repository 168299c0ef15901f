/*
 * Feeds a piece image's material. Every frame _PixelSize is set to resolution divided by screen
 * width and height, so resolution 4 on 1920x1080 gives about 0.0021 by 0.0037. SetKomaImage swaps
 * the sprite and texture, sets _Promote from whether komaNum counts as promoted, applies
 * komaScaleList[komaNum] and tints with color[1] when promote is set, else color[0]. OverLap sets
 * _HoleAlpha by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class KomaFade : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private Image image_koma;
    [SerializeField]
    private Sprite[] sprite;

    [SerializeField]
    private Color[] color;
    [SerializeField]
    private int resolution;

    [SerializeField]
    private float[] holeAlpha;

    [SerializeField]
    private float[] komaScaleList = new float[40];

    /// <summary>
    /// In the editor, a missing image is filled from this object's own Image.
    /// </summary>
    private void OnValidate()
    {
        if( image == null)
        {
            image = this.gameObject.GetComponent<Image>();
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        image.material.SetVector("_PixelSize", new Vector4((float)resolution / Screen.width, (float)resolution / Screen.height, 0f, 0f));
        
    }

    // Update is called once per frame
    void Update()
    {
        image.material.SetVector("_PixelSize", new Vector4((float)resolution / Screen.width, (float)resolution / Screen.height, 0f, 0f));
    }

    //駒の駒のスプライトをセット、併せて成フラグをもとに色を変える
    public void SetKomaImage(Sprite sprite, bool promote,int komaNum)
    {
        image.material.SetTexture("_SamplerTex", sprite.texture);
        image.sprite = sprite;

        image.material.SetInt("_Promote", KyokumenUtil.IsPromoted((KOMAINF)komaNum) ? 1 : 0); //成できる駒であるかどうか
        image.material.SetFloat("_CharScaleOutRange", komaScaleList[komaNum]);
        SetColor(promote ? color[1] : color[0]);     
    }
    
    public void SetColor(Color color)
    {
        image.color = color;
    }

    public void OverLap(int num)
    {
        image.material.SetFloat("_HoleAlpha", holeAlpha[num]);
    }
    
    public void DebugTex(int num)
    {
        // Index 0 shows piece 8 unpromoted; index 1 shows piece 1 promoted.
        SetKomaImage(sprite[num],num==1,num == 0 ? 8 :1);
        image_koma.sprite = sprite[num];
    }
    

}
