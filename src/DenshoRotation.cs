/*
 * Spins the object around its Y axis every frame while On is set. After Off, it turns the object
 * back to the local rotation it had at Start, spread over offRotaTime seconds.
 */
using UnityEngine;

public class DenshoRotation : MonoBehaviour
{
    private bool on;
    [SerializeField]
    private float rotaSpeed = 1;

    private Quaternion startRota = new Quaternion();

    private bool offMove;
    [SerializeField]
    private float offRotaTime = 0.5f;

    float offRotaTimer;
    private Vector3 offStartRota = new Vector3();
    private Vector3 offTargetRota = new Vector3();
    private float subRota;

    // Use this for initialization
    void Start()
    {
        startRota = gameObject.transform.localRotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (on)
        {
            // rotaSpeed is in degrees per frame, so the spin rate follows the frame rate.
            gameObject.transform.Rotate(new Vector3(0, rotaSpeed, 0));
            if (gameObject.transform.localRotation.eulerAngles.y < -360)
            {
                gameObject.transform.localRotation = Quaternion.Euler(gameObject.transform.localRotation.eulerAngles + new Vector3(0, 360, 0));
            }
        }
        if (offMove)
        {
            if (offRotaTimer <= offRotaTime)
            {
                offRotaTimer += Time.deltaTime;
                // Clamping makes the last step land exactly on the target with t equal to 1, and
                // then ends the return move.
                if (offRotaTimer >= offRotaTime)
                {
                    offRotaTimer = offRotaTime;
                }
                var t = offRotaTimer / offRotaTime;
                gameObject.transform.localRotation = Quaternion.Euler(offStartRota + new Vector3(0, subRota * t, 0));
                if (offRotaTimer >= offRotaTime)
                {
                    offMove = false;
                }
            }
        }
    }

    public void On()
    {
        on = true;
    }

    public void Off()
    {
        on = false;
        offMove = true;
        offStartRota = gameObject.transform.localRotation.eulerAngles;
        offTargetRota = startRota.eulerAngles;
        // subRota is the plain difference of two 0 to 360 Euler Y values, so start 10 and current
        // 350 give -340 and the object turns back 340 degrees.
        subRota = offTargetRota.y - offStartRota.y;
        offRotaTimer = 0;
    }
}
