/*
 * Drives a car with WheelColliders from the keyboard. FixedUpdate adds speed-scaled downforce,
 * brakes the front wheels on Space and gives the front pair motor torque and up to 17 degrees of
 * steering. It also spins all four wheel meshes from their colliders' rpm. Update turns the front
 * tire meshes to match the steering and switches one AudioSource between the engine-start,
 * drive-loop and brake clips. Start sets maxTorque from CarType, overriding the Inspector value.
 */
using UnityEngine;

public class PoliceCar : MonoBehaviour
{
    public enum Type
    {
        policeCar, sedan, sportsCar, scuter
    };

    public Type CarType;
    
    public Transform carSheet;
    public Transform outCar;
    public Transform tireTransformFL;
    public Transform tireTransformFR;
    public Transform tireTransformRL;
    public Transform tireTransformRR;

    public WheelCollider colliderFR;
    public WheelCollider colliderFL;
    public WheelCollider colliderRR;
    public WheelCollider colliderRL;

    private Rigidbody _rigidbody;

    public Transform wheelTransformFL;
    public Transform wheelTransformFR;
    public Transform wheelTransformRL;
    public Transform wheelTransformRR;

    public int maxTorque; // 육감적으로 1000 정도(후륜 기준)

    public float maxSpeed = 50;
    
    private float prevSteerAngle;

    public AudioClip engineSound;
    public AudioClip driveSound;
    public AudioClip breakSound;
    
    private AudioSource audioSource;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        switch (CarType)
        {
            case Type.policeCar:
                maxTorque = 1000;
                break;
            case Type.sedan: 
                maxTorque = 1200;
                break;
            case Type.sportsCar:
                maxTorque = 1500;
                break;
            case Type.scuter:
                maxTorque = 800;
                break;
        }

        // A centre of mass one unit below the body origin makes the car less prone to rolling in
        // turns.
        _rigidbody.centerOfMass = new Vector3(0, -1, 0); // 무게 중심 변경
    }

    private void FixedUpdate()
    {
        // Downforce grows with speed, e.g. 10 m/s pushes 1000 N along -transform.up.
        _rigidbody.AddForce(-transform.up * 100 * _rigidbody.velocity.magnitude); // down 방향으로 중력을 더해줌(빠를수록 강한 중력)
        
        if (Input.GetKey(KeyCode.Space))
        {
            // Brake torque is 2 × mass × maxSpeed, e.g. 100000 for a 1000 kg car with maxSpeed 50;
            // only the front wheels brake.
            colliderFR.brakeTorque = Mathf.Abs(-2) * _rigidbody.mass * maxSpeed;
            colliderFL.brakeTorque = Mathf.Abs(-2) * _rigidbody.mass * maxSpeed;
        }
        else
        {
            colliderFR.brakeTorque = 0;
            colliderFL.brakeTorque = 0;
        }
        
        // GetAxis is smoothed within [-1,1], so front torque ramps up to ±maxTorque, and negative
        // input reverses.
        colliderFR.motorTorque = maxTorque * Input.GetAxis("Vertical"); // 전진
        colliderFL.motorTorque = maxTorque * Input.GetAxis("Vertical");

        colliderFR.steerAngle = 17 * Input.GetAxis("Horizontal"); // 17도까지 회전 가능
        colliderFL.steerAngle = 17 * Input.GetAxis("Horizontal");

        // rpm/60 gives revolutions per second; times 360 and the step time gives the degrees
        // turned this step, e.g. 120 rpm at 0.02 s is 14.4 degrees.
        wheelTransformFL.Rotate(colliderFL.rpm / 60 * 360 * Time.fixedDeltaTime, 0, 0);
        wheelTransformFR.Rotate(colliderFR.rpm / 60 * 360 * Time.fixedDeltaTime, 0, 0);
        wheelTransformRL.Rotate(colliderRL.rpm / 60 * 360 * Time.fixedDeltaTime, 0, 0);
        wheelTransformRR.Rotate(colliderRR.rpm / 60 * 360 * Time.fixedDeltaTime, 0, 0);
    }

    private void Update()
    {
        // Rotating by the change since last frame keeps each mesh at the current angle; one stored
        // angle serves both sides because both colliders get the same steer value.
        tireTransformFL.Rotate(Vector3.up, colliderFL.steerAngle - prevSteerAngle);
        tireTransformFR.Rotate(Vector3.up, colliderFR.steerAngle - prevSteerAngle);
        
        prevSteerAngle = colliderFR.steerAngle;
        
        
        
        if (Input.GetKeyDown(KeyCode.W))
        {
            audioSource.clip = engineSound;
            audioSource.loop = false; // 시동 걸렸을 때만 음악이 나오게(누르는 동안 재생되지 않고 최초로 한 번에만 재생됨)
            audioSource.Play();
        }

        if (Input.GetKeyUp(KeyCode.W))
        {
            audioSource.Stop();
        }
        
        // 앞으로 가면 소리
        if (Input.GetKey(KeyCode.W))
        {
           // Speed/50 maps 0–50 m/s onto each Lerp, clamped above, e.g. 25 m/s gives volume 0.3
           // and pitch 0.7.
           audioSource.volume = Mathf.Lerp(0.1f, 0.5f, _rigidbody.velocity.magnitude/50); // 차 키고 앞으로 가면 마법처럼 소리가 커짐
           audioSource.pitch = Mathf.Lerp(0.2f, 1.2f, _rigidbody.velocity.magnitude/50);

           // The drive clip takes over once the engine start clip, or the brake clip, has ended.
           if (!audioSource.isPlaying)
           {
               audioSource.clip = driveSound;
               audioSource.loop = true;
               audioSource.Play();
           }
        }
        
        
        // Releasing W also clears loop, so the drive loop does not carry over to the next clip.
        if (Input.GetKeyUp(KeyCode.W))
        {
            audioSource.loop = false;
            audioSource.Stop();
        }
        
        // 브레이크 사운드
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Started once per press, so the brake clip plays through while Space is held.
            audioSource.clip = breakSound;
            audioSource.Play();
        }

        // Releasing Space stops whatever is playing; if W is still held, the next frame finds
        // nothing playing and restarts the drive loop.
        if (Input.GetKeyUp(KeyCode.Space))
        {
            audioSource.loop = false;
            audioSource.Stop();
        }
    }
}
