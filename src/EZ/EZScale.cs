/*
 * Scales the target uniformly back and forth between startValue and endValue. Update advances
 * nowValue by speed per second, then clamps and flips direction at each end, optionally pausing
 * for waitTime. ValueSet writes nowValue to all three scale axes. OnValidate fills the target with
 * this object, clamps the values to ±9999 and clamps speed to 0.001 to 1000.
 */
using UnityEngine;

namespace EZ {
  public class EZScale : MonoBehaviour {

    #region シリアライズ変数の宣言

    [Header("----- Target -----")]
    [SerializeField]
    private GameObject target = null;

    [Header("----- Value -----")]
    [SerializeField]
    private float startValue;

    [SerializeField]
    private float endValue = 1;

    [SerializeField]
    private float speed = 1;

    [Header("----- Option -----")]
    [SerializeField]
    private bool wait;

    [SerializeField]
    private float waitTime = 0.2f;

    #endregion

    #region Contant定数
    private const float ValueMin = -9999, ValueMax = 9999;

    /// <summary>
    /// A SpeedCorrect of 1 means speed is in scale units per second: speed 2 with endValue 1 grows
    /// from 0 to full size in half a second.
    /// </summary>
    private const float SpeedMin = 0.001f, SpeedMax = 1000, SpeedCorrect = 1;
    #endregion


    private bool reverse = false;
    private float nowValue = 0;
    private float waitTimer = 0;

    /// <summary>
    /// エディタでシリアライズ変数の数値が変更された時の呼出
    /// </summary>
    private void OnValidate() {
      if (target == null) {
        target = gameObject;
      }
      if (startValue < ValueMin) {
        startValue = ValueMin;
      }
      if (startValue > ValueMax) {
        startValue = ValueMax;
      }
      if (endValue < ValueMin) {
        endValue = ValueMin;
      }
      if (endValue > ValueMax) {
        endValue = ValueMax;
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
      // nowValue is applied at 0 here, so the target begins collapsed at scale 0 whatever
      // startValue is.
      nowValue = 0;
      waitTimer = 0;
      ValueSet();
    }

    /// <summary>
    /// 更新 : (毎フレーム)
    /// </summary>
    private void Update() {
      if (target == null) {
        return;
      }

      if (wait)
      {
        // Holds the scale while the timer armed at the last turning point is positive; the timer
        // is ignored when wait is off.
        waitTimer -= Time.deltaTime;
        if (waitTimer > 0)
        {
          return;
        }
      }
      if (!reverse) {
        nowValue += speed *  SpeedCorrect * Time.deltaTime;
        // Reaching an end clamps to it, reverses direction and arms the wait timer.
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

      float changeValue = nowValue;

      if (target != null) {
        target.transform.localScale = new Vector3(changeValue, changeValue, changeValue);
      }
    }
  }
}
