/*
 * Follows the player's x within minX to MaxX at a fixed height, with an optional slide to MaxX and
 * a timed shake.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public static CameraControl Instance;
    public float minX;
    public float MaxX;
    public float speed;
    public CameraState cameraState;
    float timeShake;
    float oriY;

    public enum CameraState
    {
        idle, move
    }

    void Awake()
    {
        Instance = this;
        oriY = transform.position.y;
    }

    void Update()
    {
        if (PlayerControl.Instance == null)
        {
            return;
        }
        float x = Mathf.Clamp(PlayerControl.Instance.transform.position.x, minX, MaxX);
        // In move state the player is ignored and the camera slides to MaxX at speed, then returns
        // to following in idle.
        if (cameraState == CameraState.move)
        {
            x = Mathf.MoveTowards(transform.position.x, MaxX, speed * Time.deltaTime);
            if (x == MaxX)
            {
                cameraState = CameraState.idle;
            }
        }
        // Until the end time set by Shake passes, y jitters by up to 0.1 each frame.
        transform.position = new Vector3(x, oriY + (timeShake > Time.time ? Random.Range(-0.1f, 0.1f) : 0), transform.position.z);
    }

    public void Shake(float t)
    {
        timeShake = Time.time + t;
    }
}
