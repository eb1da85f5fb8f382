/*
 * Drives the player's car by sliding it along its own forward and right axes rather than turning
 * it, while leaning the visual body, camera and steering wheel and moving two dashboard needles.
 * Move is the entry point for each call: it feeds steering, boost or pedal input into speed,
 * clamps speed, moves the transform, then runs CalculateRevs (which first refreshes m_GearFactor),
 * GearChanging and SetPointerAngle in that order. GameMgr's over flag switches Move to a slow
 * crash roll, and hitting an AI car too fast sets that flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LineCarControl : MonoBehaviour
{


    [HideInInspector]
	public LineCarAudio lineCarAudio;
    // 车
    public Transform Body;
    public Material bodyMaterial;
    public GameObject cameraObj;
    public GameObject backCamera;

    [SerializeField]
    private Transform steeringWheel;                // 方向盘       
    public float maxSteerAngle = 45f;
    public float steery;
    public Transform speedPointer;
    public Transform gearPointer;
    public AudioSource fullAudioSource;
    public GameObject handObj;
    [HideInInspector]
    public float Brake;
    [HideInInspector]
    public float Acc;
    [HideInInspector]
    public float Fuel;
    [HideInInspector]
    public float MaxSpeed;
    [HideInInspector]
    public bool start;
    public float CurrentSpeed { get { return speed * 3.6f; } }

    private float speed;
    private Vector3 targetSteering = Vector3.zero;

    public int m_GearNum;
    private float m_GearFactor;
    public float Revs;
    private static int NoOfGears = 5;

    private float overZ;
    [HideInInspector]
    public bool useFull;
    public float bodyRotationY;
    public float bodyRotationX;
    public float bodyRotationZ;
    public float bodyRotationSpeed;
    public float pitch;
    public float camerZ;
    private float pedal;

    private Quaternion target;
    private Quaternion target2;
    private Quaternion wheelTarget;
    public bool wheelControl;


    Vector3 v1 = new Vector3(0, 0, 0.01f);
    Vector3 v2 = new Vector3(0, 0, -0.01f);
    float gear1AngleZ = 96.5f;
    float gear2AngleZ = 62.5f;
    float gear3AngleZ = 28.5f;
    float gear4AngleZ = -4.5f;
    float gear5AngleZ = -38.5f;
    private float speedPointerAngleZ;
    private float gearPointerAngleZ;

    void Awake()
    {        
        // In the scene named Garage, the car's camera and hand objects are turned off; in any
        // other scene the hand object is shown.
        if (SceneManager.GetActiveScene().name == "Garage")
        {
            cameraObj.SetActive(false);
            handObj.SetActive(false);
        }
        else
        {
        handObj.SetActive(true);
        }
        lineCarAudio = GetComponent<LineCarAudio>();
        // The needle's starting z angle becomes the zero-speed mark that SetPointerAngle subtracts
        // from.
        speedPointerAngleZ = speedPointer.localEulerAngles.z;
        // This replaces any AudioSource assigned in the Inspector with a new one on this object,
        // and Start then gives it its clip.
        fullAudioSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        fullAudioSource.clip = ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + "/dq") as AudioClip;
        Body.transform.localPosition = Vector3.zero;
    }

    public void Move(float steer, float accel, int brake)
    {
        // Steer is limited to -1..1 and accel to 0..1, but brake is not clamped.
        steer = Mathf.Clamp(steer, -1f, 1f);
        accel = Mathf.Clamp(accel, 0f, 1f);
                
        if (!wheelControl)
        {            
            targetSteering = steeringWheel.localEulerAngles;
            // localEulerAngles gives 0..360, so y is shifted into -180..180 first; otherwise
            // easing from 350 toward 0 would sweep the long way round. With steer 1 and
            // maxSteerAngle 45 the wheel aims at 13.5 degrees and closes 10% of the gap per call.
            if (targetSteering.y > 180) targetSteering.y -= 360;
            targetSteering.y = Mathf.Lerp(targetSteering.y, steer * maxSteerAngle * 0.3f, 0.1f);
            steeringWheel.localEulerAngles = targetSteering;
        }
        else {
            wheelTarget = transform.rotation * Quaternion.Euler(0, 0, steer * maxSteerAngle * -1);
            steeringWheel.rotation = Quaternion.Lerp(steeringWheel.rotation, wheelTarget, 0.1f);
        }

        if (useFull)
        {
            // While the boost runs, speed gains 10 per second whatever the pedals are doing, and
            // Fuel drains by one per second; when Fuel reaches zero the boost ends and its sound
            // stops.
            speed += Time.deltaTime * 10;
            Fuel -= Time.deltaTime;
            bodyRotationX = -Mathf.Abs(bodyRotationX);
            camerZ = Mathf.Abs(camerZ);
            if (Fuel <= 0)
            {
                useFull = false;
                fullAudioSource.Stop();
            }

        }
        else
        {

            // A branch matches only the exact 0/1 combinations of accel and brake, so a value such
            // as accel 0.5 leaves speed and the tilt signs unchanged for this call. The sign given
            // to bodyRotationX sets which way the body pitches, and the sign of camerZ sets which
            // way the camera slides.
            if (accel == 1 && brake == 0)
            {
                speed += Time.deltaTime * Acc * 2;
                bodyRotationX = -Mathf.Abs(bodyRotationX);
                lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, pitch, Time.deltaTime * 10);
                camerZ = Mathf.Abs(camerZ);
            }
            else if(accel == 0 && brake ==1)
            {
                speed -= Time.deltaTime * Brake;
                bodyRotationX = Mathf.Abs(bodyRotationX);
                lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
                camerZ = -Mathf.Abs(camerZ);
            }
            else if(accel == 0 && brake == 0)
            {
                speed -= Time.deltaTime * 3;
                bodyRotationX = -Mathf.Abs(bodyRotationX);
                lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
                camerZ = -Mathf.Abs(camerZ);
            }
            else if(accel ==1 && brake == 1)
            {
                speed -= Time.deltaTime * Brake;
                bodyRotationX = Mathf.Abs(bodyRotationX);
                lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
                camerZ = Mathf.Abs(camerZ);
            }

        }
        // pedal scales the body's pitch, so pressing either pedal gives full tilt and pressing
        // neither gives none.
        pedal = accel + brake;
        pedal = Mathf.Clamp(pedal, 0, 1);
        if (GameMgr.Instance.over)
        {
            // After a crash, the body slides back 5 units per second in local z while speed eases
            // toward 2 and the car keeps rolling straight ahead.
            overZ += Time.deltaTime * 5;
            Body.localPosition = Vector3.zero - new Vector3(0, 0, overZ);
            speed = Mathf.Lerp(speed, 2f, Time.deltaTime * 5);
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        }
        else
        {
            // MaxSpeed is in CurrentSpeed's units (speed times 3.6), so MaxSpeed*10/36 converts it
            // back; for example, MaxSpeed 180 caps speed at 50.
            if(speed * 3.6f >= MaxSpeed)
            {
                speed = MaxSpeed * 10/36;
            }
            // Speed is held at 7.77778 or more, which CurrentSpeed shows as 28, so the car keeps
            // moving even while braking.
            if (speed < 0.777778 * 10)
            {
                speed = 0.777778f * 10;
            }
            // The car itself never rotates. It moves by the cosine and sine of bodyRotationY*steer
            // degrees, using 3.14 for pi. With bodyRotationY 20 and steer 0.5 the angle is 10
            // degrees, which gives about 98% of speed forward and 17% sideways.
            transform.Translate(Vector3.forward * Time.deltaTime * speed * Mathf.Cos((2 * 3.14f) * (bodyRotationY * steer / 360)));
            transform.Translate(Vector3.right * Time.deltaTime * speed * Mathf.Sin((2 * 3.14f) * (bodyRotationY * steer / 360)));

            // This lean is visual only. The camera yaws by the same 40% of bodyRotationY*steer and
            // slides toward camerZ.
            target = Quaternion.Euler(bodyRotationX * pedal, bodyRotationY * 0.4f *  steer, bodyRotationZ * steer);
            
            Body.rotation = Quaternion.Lerp(Body.rotation, target, Time.deltaTime * bodyRotationSpeed);
            Vector3 target1 = new Vector3(0, 0, camerZ);
            target2 = Quaternion.Euler(0, bodyRotationY * 0.4f * steer, 0);
            cameraObj.transform.localPosition = Vector3.Lerp(cameraObj.transform.localPosition, target1, Time.deltaTime * 10);
            cameraObj.transform.rotation = Quaternion.Lerp(cameraObj.transform.rotation, target2, Time.deltaTime * bodyRotationSpeed);
        }
       
        // The order matters: revs and gear factor are refreshed before GearChanging may change
        // gear, and SetPointerAngle then draws both.
        CalculateRevs();
        GearChanging();
        SetPointerAngle();
    }

    void SetPointerAngle()
    {
        //速度指针
        speedPointer.localEulerAngles = new Vector3(speedPointer.localEulerAngles.x, speedPointer.localEulerAngles.y, speedPointerAngleZ - CurrentSpeed / MaxSpeed * 180);

        //档位指针
        if (m_GearNum == 0)
        {
            // Each gear sweeps from its own start angle toward -70 as m_GearFactor goes from 0 to
            // 1. Gear 0 runs the other way, from -70 at factor 0 to 131 at factor 1. The speed
            // needle above turns 180 degrees from its starting angle when CurrentSpeed reaches
            // MaxSpeed.
            gearPointerAngleZ = Mathf.Lerp(131, -70, 1 - m_GearFactor);
        }
        else if (m_GearNum == 1)
        {
            gearPointerAngleZ = Mathf.Lerp(gear1AngleZ, -70, m_GearFactor);
        }
        else if (m_GearNum == 2)
        {
            gearPointerAngleZ = Mathf.Lerp(gear2AngleZ, -70, m_GearFactor);
        }
        else if (m_GearNum == 3)
        {
            gearPointerAngleZ = Mathf.Lerp(gear3AngleZ, -70, m_GearFactor);
        }
        else if (m_GearNum == 4)
        {
            gearPointerAngleZ = Mathf.Lerp(gear4AngleZ, -70, m_GearFactor);
        }
        else if (m_GearNum == 5)
        {
            gearPointerAngleZ = Mathf.Lerp(gear5AngleZ, -70, m_GearFactor);
        }
        gearPointer.transform.localEulerAngles = new Vector3(0, 0, gearPointerAngleZ);
    }

    private float timer;

    /// <summary>
    /// Changes gear according to current speed
    /// </summary>
    public void GearChanging()
    {
        // f is speed as a share of MaxSpeed, and each gear owns a one-fifth band, so gear 1 covers
        // 0.2..0.4. At f 0.45 in gear 1, the upper limit of 0.4 is exceeded and the car moves to
        // gear 2. Each call shifts at most one step down and one step up, and gears stay within
        // 0..4.
        float f = Mathf.Abs(CurrentSpeed / MaxSpeed);
        float upGearLimit = (1 / (float)NoOfGears) * (m_GearNum + 1);
        float downGearLimit = (1 / (float)NoOfGears) * (m_GearNum);

        if (m_GearNum > 0 && f < downGearLimit)
        {
            m_GearNum--;
        }

        if (m_GearNum < (NoOfGears - 1) && f > upGearLimit)
        {
            m_GearNum++;
        }
    }

    /// <summary>
    /// simple function to add a curved bias towards 1 for a value in the 0-1 range
    /// </summary>
    private static float CurveFactor(float factor)
    {
        // For example, 0.4 gives 1 - 0.36 = 0.64.
        return 1 - (1 - factor) * (1 - factor);
    }

    /// <summary>
    /// unclamped version of Lerp, to allow value to exceed the from-to range
    /// </summary>
    public static float ULerp(float from, float to, float value)
    {
        return (1.0f - value) * from + value * to;
    }

    /// <summary>
    /// calculate how close the car is to top speed
    /// as a number from zero to one
    /// </summary>
    private void CalculateGearFactor()
    {
        // The 0.2 steps equal 1/NoOfGears. InverseLerp clamps the position inside the current
        // gear's band to 0..1, and m_GearFactor then eases toward it by Time.deltaTime*5 on each
        // call.
        float f = Mathf.InverseLerp(0.2f * m_GearNum, 0.2f * (m_GearNum + 1), Mathf.Abs(CurrentSpeed / MaxSpeed));
        m_GearFactor = Mathf.Lerp(m_GearFactor, f, Time.deltaTime * 5f);
    }

    private void CalculateRevs()
    {
        // calculate engine revs (for display / sound)
        // (this is done in retrospect - revs are not used in force/power calculations)
        CalculateGearFactor();
        // revsRangeMax is always 1, so Revs rises from a floor that depends on the gear up to 1.
        // In gear 2 the floor is CurveFactor(0.4) = 0.64, giving Revs = 0.64 + 0.36 *
        // m_GearFactor.
        float gearNumFactor = m_GearNum / (float)NoOfGears;
        float revsRangeMin = ULerp(0f, 1f, CurveFactor(gearNumFactor));
        float revsRangeMax = ULerp(1f, 1f, gearNumFactor);
        Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "AI")
        {
            SoundManager.Instance.PlayAudio("ZQ",transform.position);
            // The car crashes only when it is faster than the AI car's speed by more than 5; a
            // slower hit, like any wall contact, just plays a sound.
            float f = col.gameObject.GetComponent<CarAI>().speed;
            if (speed - f > 5)
            {
                SoundManager.Instance.PlayAudio("Collsion", transform.position);
                GameMgr.Instance.over = true;
                GameMgr.Instance.CarCollision();
            }
        }
        if (col.gameObject.tag == "Wall")
        {
            SoundManager.Instance.PlayAudio("ZQ", transform.position);
        }
    }

    void OnCollisionStay(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            // While the car touches a wall, the sound repeats every 10/speed seconds, which at
            // speed 10 is once per second. Subtracting the interval, rather than resetting the
            // timer, keeps the leftover time.
            timer += Time.deltaTime;
            if (timer > 10 / speed)
            {
                SoundManager.Instance.PlayAudio("ZQ", transform.position);
                timer -= 10f / speed;
            }
        }
    }


    public void OpenAudioSource(bool b)
    {
        // Disabling only turns off the LineCarAudio component and does not stop its source here;
        // enabling also starts the source if it is not already playing.
        lineCarAudio.enabled = b;
        if (b&&!lineCarAudio.source.isPlaying)
        {
            lineCarAudio.source.Play();
        }
    }

}
