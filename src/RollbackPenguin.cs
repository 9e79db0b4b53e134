using UnityEngine;

public class RollbackPenguin : MonoBehaviour
{
    public Transform rollPos;
    
    /// <summary>
    /// Any rigidbody that enters is moved here; one without a Rigidbody makes this throw.
    /// </summary>
    private void OnTriggerEnter(Collider other) // 플레이어가 들어오면 특정 스폰 지역으로 이동
    {
        Rigidbody imsi = other.GetComponent<Rigidbody>();
        imsi.velocity = Vector3.zero; // 속도 0으로 만들어줌(관성 제거)
        imsi.angularVelocity = Vector3.zero; // 뱅그르르르 회전하는 운동 제거 
        // Turned to face -180 degrees about Y so the player respawns facing one fixed way.
        other.transform.rotation = Quaternion.Euler(0, -180, 0); 
        other.transform.position = rollPos.position;
    }
}
