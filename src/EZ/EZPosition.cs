/*
 * Moves this object's own local position back and forth between startVec and endVec, first heading
 * to endVec from wherever it starts. Each frame Update picks the current goal, flips it once
 * within 0.1 units, and steps toward it with MoveTowards. With wait on, it holds for waitTime
 * after each flip. target only gates the movement.
 */
using UnityEngine;

namespace EZ {
  public class EZPosition : MonoBehaviour {
    [SerializeField]
    [Header("----- Target -----")]
    private GameObject target = null;

    [SerializeField]
    [Header("----- Value -----")]
    private Vector3 startVec = Vector3.zero;

    [SerializeField]
    private Vector3 endVec = new Vector3(0, 10, 0);

    [SerializeField]
    private float speed = 1;

    [Header("----- Option -----")]
    [SerializeField]
    private bool wait;

    [SerializeField]
    private float waitTime = 0.2f;

    #region Contant定数
    /// <summary>
    /// The step is speed times 100 times frame time, halved at the move, so speed 1 covers 50 units
    /// per second.
    /// </summary>
    private const float SpeedMin = 0.001f, SpeedMax = 1000, SpeedCorrect = 100;
    #endregion

    private bool reverse = false;
    private float waitTimer = 0;
    private Vector3 targetVec = Vector3.zero;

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
    /// 初期化 : (初回のみ)
    /// </summary>
    private void Start() {
      reverse = false;
      waitTimer = 0;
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
        waitTimer -= Time.deltaTime;
        if (waitTimer > 0)
        {
          return;
        }
      }
      if (!reverse) {
        targetVec = endVec;
      } else {
        targetVec = startVec;
      }

      // The flip is checked before moving, so the frame that arrives within range already steps
      // toward the other end unless the wait holds it.
      if (Vector3.Distance(transform.localPosition, targetVec) <= 0.1f) {
        reverse = !reverse;
        waitTimer = waitTime;
      }

      float nowValue = speed * SpeedCorrect * Time.deltaTime;
      // MoveTowards never passes targetVec, so no clamp is needed.
      transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetVec,  0.5f * nowValue);
    }
  }
}
