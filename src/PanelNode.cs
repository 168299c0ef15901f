/*
 * Drives one UI cell of the board or one hand slot. It shows the piece image and its shadow, the
 * selection and move-possible marks, hint and tutorial marks, a count label and a record mark.
 * SetInfo must be called first, because SpriteUpdate, Select and FlyAnimation all read the
 * GameControllerBase it stores. A tap goes through Select to a GameMoveController, which receives
 * this node as a drop from hand or as a board selection. While a piece is lifted, FlyAnimation
 * plays a clip and runs a coroutine that pulses the piece colour until the piece is set down.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelNode : MonoBehaviour
{
    public KOMAINF komaInf;
    [SerializeField]
    private Image komaImage;
    [SerializeField]
    private Image komaImageShadow;
    [SerializeField]
    private Animation komaAnimation;
    [SerializeField]
    private Image selectImage;
    [SerializeField]
    private Animation selectImageAnimation;
    [SerializeField]
    private Image[] goAbleImage;
    [SerializeField]
    private Image goAbleShadowImage;
    [SerializeField]
    private Image tutorialMarkImage;
    [SerializeField]
    private Image hintMarkImage;
    [SerializeField]
    private KomaFade denshoMark;
    [SerializeField]
    private Animator komaFadeAnim;

    /// <summary>
    /// Assigned by SetInfo. Most methods dereference it, so they need SetInfo to have run.
    /// </summary>
    private GameControllerBase gmb;
    [SerializeField]
    private Text numberText;

    public int dan;
    public int suji;
    public bool goAble;
    public bool isHand;
    /// <summary>
    /// Decides the orientation SetNumberText uses: 0 is upright, and any other value is mirrored.
    /// </summary>
    public int handPlayerIndex;
    /// <summary>
    /// Handle of the running FlyColorAnime loop, kept so the loop can be stopped when the piece is
    /// set down or lifted again.
    /// </summary>
    private Coroutine flyAnimationCoroutine = null;
    /// <summary>
    /// Last state passed to FlyAnimation, used so that repeating the same value does nothing.
    /// </summary>
    private bool fly;
    private Coroutine fryColorCoroutine;

    private Vector3[] NumberTextPosition = new Vector3[0];   

    public void SetInfo(int _width, int _height, KOMAINF _komaInf, bool _isHand,GameControllerBase gameControllerBase)
    {
        // gmb is assigned before SpriteUpdate because SpriteUpdate reads boardVector and the
        // sprite arrays from it.
        this.gmb = gameControllerBase;
        dan = _width;
        suji = _height;
        isHand = _isHand;
        SpriteUpdate(_komaInf);
        gameObject.SetActive(true);
    }

    public void SelectImageActiceChenge(bool set)
    {
        selectImage.gameObject.SetActive(set);
    }

    public void Select()
    {
        // Only a GameMoveController handles taps; with any other controller the tap is ignored.
        if (gmb is GameMoveController)
        {
            var g = (GameMoveController)gmb;
            if (isHand)
            {
                g.InsertKoma(this);
            }else
            {
                g.SelectNode(this);
            }
            return;
        }
    }

    public void SpriteUpdate(KOMAINF _komaInf)
    {
        komaInf = _komaInf;
        KOMAINF inJiff = komaInf;
        // When the board scale is not Vector3.one, the owner of the piece is swapped before
        // choosing the sprite, and that same scale is applied to both the image and the shadow.
        if (gmb.boardVector != Vector3.one)
        {
            inJiff = KyokumenUtil.SwitchOwner(inJiff);
        }

        this.komaImage.transform.localScale = gmb.boardVector;
        this.komaImageShadow.transform.localScale = gmb.boardVector;

        if (Language.KomaLanguage == 0)//日本語
        {
            // The sprite arrays are indexed by the KOMAINF value, so they need an entry for every
            // value passed in.
            this.komaImage.sprite = gmb.komaSprite[(int)inJiff];
            this.komaImageShadow.sprite = gmb.komaSprite[(int)inJiff];
        }
        else
        {
            this.komaImage.sprite = gmb.enkomaSprite[(int)inJiff];
            this.komaImageShadow.sprite = gmb.enkomaSprite[(int)inJiff];
        }

        bool chek = this.komaImage.sprite;//駒画像がなければfalse
        // The shadow and the image are switched together, so the shadow never shows without its
        // piece.
        komaImageShadow.enabled=chek;
        this.komaImage.enabled= chek;
    }

    public void SelectNodeEffect(bool set)//駒移動時エフェクト
    {
        // Each call restarts the animation from the beginning, stopping it first if it is already
        // playing.
        if (selectImageAnimation.isPlaying)
        {
            selectImageAnimation.Stop();
        }
        selectImageAnimation.Play();
    }

    public void GoAbleImageActiveChenge(bool set, bool enemy = false)//動かせるパネル演出
    {
        // A mark is shown only when movesMark is on and set is true, and then only the goAbleImage
        // at index goAbleMark. Enemy marks are mirrored with scale (-1,-1,1). goAble records set
        // even when no mark is shown, so whether a cell is movable does not depend on the display
        // setting.
        if (ShogiSingleton.instance.gameSetting.movesMark && set)//動かせるマーク
        {
            var index = ShogiSingleton.instance.gameSetting.goAbleMark;
            //マークの変更
            for (int i = 0; i < goAbleImage.Length; i++)
            {
                if (i == index)
                {
                    goAbleImage[i].gameObject.SetActive(true);
                    goAbleImage[i].gameObject.transform.localScale = enemy == false ? Vector3.one : new Vector3(-1, -1, 1);
                }
                else
                {
                    goAbleImage[i].gameObject.SetActive(false);
                }

            }
        }
        else
        {
            for (int i = 0; i < goAbleImage.Length; i++)
            {
                goAbleImage[i].gameObject.SetActive(false);
            }
        }

        goAble = set;
    }

    public void ShadowEffectActiveChenge(bool set)
    {
    }

    public void PosiReset()
    {
        komaImageShadow.gameObject.SetActive(false);//影を消す
        komaImage.transform.localPosition = Vector3.zero;
        komaAnimation.Stop();//上下アニメーションを停止する
    }

    //---------------------------------------------
    //駒を動かしている時のアニメーション
    public void FlyAnimation(bool set)
    {
        // SpriteUpdate disables the shadow when there is no piece sprite, so an empty cell has
        // nothing to lift.
        if (!komaImageShadow.enabled) { return; }

        // Acting only when the state changes keeps repeated calls from restarting the clip.
        if (fly != set)
        {
            fly = set;
            if (komaAnimation.isPlaying)
            {
                komaAnimation.Stop();
            }

            // Enemy pieces use the "G" clips and others use "S". When both players are human,
            // enemy pieces use "S" as well.
            var fff = GameProgram.IsEnemy(komaInf) ? "G" : "S";
            if (gmb.playerTypes[0] == PlayerType.Player && gmb.playerTypes[1] == PlayerType.Player && GameProgram.IsEnemy(komaInf))
            {
                fff = "S";
            }

            if (fly)
            {
                // Moving the cell to the last sibling draws the lifted piece above the other
                // cells.
                transform.SetAsLastSibling();
                komaAnimation.clip = komaAnimation.GetClip("KomaFly" + fff);
                komaAnimation.Play();
                // Any earlier colour loop is stopped before a new one starts, so only one runs at
                // a time.
                if (flyAnimationCoroutine != null)
                {
                    StopCoroutine(flyAnimationCoroutine);
                }
                flyAnimationCoroutine = StartCoroutine(FlyColorAnime());
            }
            else
            {
                komaAnimation.clip = komaAnimation.GetClip("KomaDown" + fff);
                komaAnimation.Play();
                // The colour is reset to white because the stopped loop may have left it partway
                // through a fade.
                komaImage.color = Color.white;
                if (flyAnimationCoroutine != null)
                {
                    StopCoroutine(flyAnimationCoroutine);
                }
            }
        }
    }
    /// <summary>
    /// Loops until stopped, fading from white to 80% grey over timeMax seconds and then back again.
    /// Lerp clamps t above 1, so the last frame of each half lands exactly on the target colour.
    /// The loop ends only through StopCoroutine or when the object is deactivated.
    /// </summary>
    IEnumerator FlyColorAnime()
    {
        komaImage.color = Color.white;
        float time = 0f;
        float timeMax = 1f;
        Color col = new Color(0.80f, 0.80f, 0.80f, 1f);
        while (true)
        {
            time = 0f;
            while (time < timeMax)
            {
                time += Time.deltaTime;
                komaImage.color = Color.Lerp(Color.white, col, time / timeMax);
                yield return null;
            }
            time = 0f;
            while (time < timeMax)
            {
                time += Time.deltaTime;
                komaImage.color = Color.Lerp(col, Color.white, (time / timeMax));
                yield return null;
            }
        }
    }

    public void SetNumberText(string text)
    {
        // Null or empty text hides the label. Otherwise, player 0 gets the label at offset (24.5,
        // -28.7), and any other player gets it mirrored at (-24.5, 28.7).
        if (string.IsNullOrEmpty(text))
        {
            numberText.gameObject.SetActive(false);
        }
        else
        {
            numberText.gameObject.SetActive(true);
            numberText.text = text;
            if(handPlayerIndex == 0)
            {
                numberText.transform.localScale = Vector3.one;
                numberText.transform.localPosition = new Vector3(24.5f, -28.7f, 0);
            }
            else
            {
                numberText.transform.localScale = new Vector3(-1, -1, 1);
                numberText.transform.localPosition = new Vector3(-24.5f, 28.7f, 0);
            }
        }

    }

    public void TutorialMarkChenge(bool b)
    {
        tutorialMarkImage.gameObject.SetActive(b);
    }

    public void HintMarkChenge(bool b)
    {
        hintMarkImage.gameObject.SetActive(b);
    }

    public void DenshoMarkChenge(bool b, bool useTe, GameProgram.Te te, bool isHand)
    {
        // The fade flag is cleared on every call and set again only for a recorded move that
        // captured a piece.
        denshoMark.gameObject.SetActive(b);
        komaFadeAnim.SetBool("On", false);
        if (b)
        {
            // The Y scale is reset to 1 first, so a flip left over from an earlier hand-piece call
            // does not persist.
            denshoMark.transform.localScale = new Vector3(denshoMark.transform.localScale.x, 1, denshoMark.transform.localScale.z);
            int index = 0;
            foreach (Transform i in this.gameObject.transform)
            {
                if (i.gameObject == komaAnimation.gameObject)
                {
                    break;
                }
                index++;
            }

            if (useTe)
            {
                var teInf = te.koma;
                var teProm = te.promote;
                // A promoted move shows the piece 8 values further on; for example, a te.koma of 2
                // shows sprite 10.
                if (teProm)
                {
                    teInf = teInf + 8;
                }
                if (Language.KomaLanguage == 0)//日本語
                {
                    denshoMark.SetKomaImage(gmb.komaSprite[(int)teInf], teProm, (int)teInf);
                }
                else
                {
                    denshoMark.SetKomaImage(gmb.enkomaSprite[(int)teInf], teProm, (int)teInf);
                }
                if (te.capure != KOMAINF.NONE)
                {
                    komaFadeAnim.SetBool("On", true);
                }
            }
            else
            {
                // With gameSengo 1, the mark shows te.koma and is flipped vertically for a hand
                // piece. Otherwise it shows this cell's own komaInf.
                if (gmb.gameProgram.gameSengo == 1)
                {
                    if (Language.KomaLanguage == 0)//日本語
                    {
                        denshoMark.SetKomaImage(gmb.komaSprite[(int)te.koma], false, (int)te.koma);
                    }
                    else
                    {
                        denshoMark.SetKomaImage(gmb.enkomaSprite[(int)te.koma], false, (int)te.koma);
                    }
                    if (isHand)//もし持ち駒なら
                    {
                        denshoMark.transform.localScale = new Vector3(denshoMark.transform.localScale.x, -1, denshoMark.transform.localScale.z);
                    }

                }
                else
                {
                    if (Language.KomaLanguage == 0)//日本語
                    {
                        denshoMark.SetKomaImage(gmb.komaSprite[(int)komaInf], false, (int)komaInf);
                    }
                    else
                    {
                        denshoMark.SetKomaImage(gmb.enkomaSprite[(int)komaInf], false, (int)komaInf);
                    }
                }
            }
        }
    }
}
