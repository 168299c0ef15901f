/*
 * Spins the target continuously about rotateVec, with speed clamped to 0.001 to 50 in OnValidate.
 * Every frame it applies rotateVec times 80 times speed times frame time as Euler degrees.
 */
using UnityEngine;

namespace EZ {
  public class EZRotate : MonoBehaviour {
    [SerializeField]
    [Header("----- Target -----")]
    private GameObject target = null;

    [SerializeField]
    [Header("----- Value -----")]
    private Vector3 rotateVec = Vector3.forward;

    [SerializeField]
    private float speed = 1;

    #region Contant定数
    private const float ValueMin = -9999, ValueMax = 9999;

    /// <summary>
    /// With speed 1 and the default forward axis, the target turns 80 degrees per second about its
    /// z axis.
    /// </summary>
    private const float SpeedMin = 0.001f, SpeedMax = 50, SpeedCorrect = 80;
    #endregion

    /// <summary>
    /// エディタでシリアライズ変数の数値が変更された時の呼出
    /// </summary>
    private void OnValidate() {
      if (target == null) {
        target = gameObject;
      }
      if (speed < SpeedMin) {
        speed = SpeedMin;
      }
      if (speed > SpeedMax) {
        speed = SpeedMax;
      }
    }

    /// <summary>
    /// 更新 : (毎フレーム)
    /// </summary>
    private void Update() {
      if (target == null) {
        return;
      }

      ValueSet();
    }

    /// <summary>
    /// Valueの値の更新
    /// </summary>
    private void ValueSet() {
      if (target != null) {
        // Transform.Rotate defaults to local space, so the axis follows the target's own
        // orientation.
        target.transform.Rotate(rotateVec * SpeedCorrect * speed * Time.deltaTime);
      }
    }
  }
}
