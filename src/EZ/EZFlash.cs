/*
 * Fades the alpha of any assigned Image, Text, CanvasGroup and SpriteRenderer back and forth
 * between two values on a 0 to 255 scale. Update moves nowValue toward the current end and flips
 * direction at each end. When wait is on, it also pauses for waitTime at each end. ValueSet maps
 * nowValue to a 0 to 1 alpha and writes it to every assigned target. OnValidate fills missing
 * targets from the same object and clamps the inspector values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EZ {
  public class EZFlash : MonoBehaviour {

    #region シリアライズ変数の宣言

    [Header("----- Target -----")]
    [SerializeField]
    private Image targetImage;

    [SerializeField]
    private Text targetText;

    [SerializeField]
    private CanvasGroup targetCanvasGroup;

    [SerializeField]
    private SpriteRenderer targetSpriteRenderer;

    [Header("----- Value -----")]
    [SerializeField]
    private float startValue;

    [SerializeField]
    private float endValue = 255;

    [SerializeField]
    private float speed = 1;

    [Header("----- Option -----")]
    [SerializeField]
    private bool wait;

    [SerializeField]
    private float waitTime = 0.2f;

    #endregion

    #region Contant定数
    /// <summary>
    /// Alpha scale: ValueSet divides by ValueMax, so 255 maps to full opacity.
    /// </summary>
    private const float ValueMin = 0, ValueMax = 255;

    /// <summary>
    /// SpeedCorrect turns speed into units per second. At speed 1 the alpha moves 300 per second,
    /// so a full 0 to 255 sweep takes 0.85 seconds.
    /// </summary>
    private const float SpeedMin = 0.001f, SpeedMax = 1000, SpeedCorrect = 300;
    #endregion

    /// <summary>
    /// Direction flag: false rises toward endValue, true falls toward startValue.
    /// </summary>
    private bool reverse = false;
    private float nowValue = 0;
    private float waitTimer = 0;

    /// <summary>
    /// エディタでシリアライズ変数の数値が変更された時の呼出
    /// </summary>
    private void OnValidate() {
      if (targetImage == null) {
        targetImage = gameObject.GetComponent<Image>();
      }
      if (targetText == null) {
        targetText = gameObject.GetComponent<Text>();
      }
      if (targetCanvasGroup == null) {
        targetCanvasGroup = gameObject.GetComponent<CanvasGroup>();
      }
      if (targetSpriteRenderer == null) {
        targetSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
      }
      if (startValue < 0) {
        startValue = 0;
      }
      if (startValue > 255) {
        startValue = 255;
      }
      if (endValue < 0) {
        endValue = 0;
      }
      if (endValue > 255) {
        endValue = 255;
      }
      if (speed < SpeedMin) {
        speed = SpeedMin;
      }
      if (speed > SpeedMax) {
        speed = SpeedMax;
      }
    }

    /// <summary>
    /// 初期化 : (初回のみ)
    /// </summary>
    private void Start() {
      reverse = false;
      // The first rise starts from 0, not from startValue.
      nowValue = 0;
      waitTimer = 0;
      ValueSet();
    }

    /// <summary>
    /// 更新 : (毎フレーム)
    /// </summary>
    private void Update() {
      // With no target assigned there is nothing to fade, so the cycle does not advance.
      if (targetImage == null &&
      targetText == null &&
      targetCanvasGroup == null &&
      targetSpriteRenderer == null
      ) {
        return;
      }

      if (wait)
      {
        // waitTimer is armed at each turning point, and the value holds while it stays positive.
        // When wait is off, the timer is ignored.
        waitTimer -= Time.deltaTime;
        if (waitTimer > 0)
        {
          return;
        }
      }
      if (!reverse) {
        nowValue += speed * SpeedCorrect * Time.deltaTime;
        // Clamping to the end value stops overshoot when a large frame step passes it.
        if (nowValue >= endValue) {
          nowValue = endValue;
          reverse = !reverse;
          waitTimer = waitTime;
        }
      } else {
        nowValue -= speed * SpeedCorrect * Time.deltaTime;
        if (nowValue <= startValue) {
          nowValue = startValue;
          reverse = !reverse;
          waitTimer = waitTime;
        }
      }

      ValueSet();
    }

    /// <summary>
    /// Valueの値の更新
    /// </summary>
    private void ValueSet() {

      // Example: nowValue 127.5 gives alpha 0.5.
      float changeValue = nowValue == 0 ? 0 : nowValue / ValueMax;

      if (targetImage != null) {
        Color nowColor = targetImage.color;
        // The colour channels are kept and only alpha is replaced; the Text and SpriteRenderer
        // branches do the same.
        targetImage.color = new Color(nowColor.r, nowColor.g, nowColor.b, changeValue);
      }

      if (targetText != null) {
        Color nowColor = targetText.color;
        targetText.color = new Color(nowColor.r, nowColor.g, nowColor.b, changeValue);
      }

      if (targetCanvasGroup != null) {
        targetCanvasGroup.alpha = changeValue;
      }
      if (targetSpriteRenderer != null) {
        Color nowColor = targetSpriteRenderer.color;
        targetSpriteRenderer.color = new Color(nowColor.r, nowColor.g, nowColor.b, changeValue);
      }

    }
  }
}
