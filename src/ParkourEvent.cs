using System.Collections;
using UnityEngine;
using UnityEngine.Windows;
using Random = UnityEngine.Random;

public class ParkourEvent : MonoBehaviour
{
    private Rigidbody _rigidbody;
    private CapsuleCollider _capsuleCollider;
    private Animator _animator;

    private bool goPark;
    // Start is called before the first frame update
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _capsuleCollider = GetComponent<CapsuleCollider>();
        _animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Once started, a 10-unit impulse is added every physics step, so the runner keeps speeding up
    /// to the right.
    /// </summary>
    void FixedUpdate()
    {
        if (goPark) // 파쿠르를 시작 했을 때
        {
            _rigidbody.AddForce(Vector3.right * 10, ForceMode.Impulse); // 파쿠르 ㄱㄱㄱㄱ
        }
    }

    public void winParkour()
    {
        DataManager.instance._playerData.PlayerMoney += 150000;
    }

    public void GoParkourMaster()
    {
        goPark = true;
        _animator.SetBool("isRun", true);
        // Launch upward at the start; landing on a Floor-tagged collider then counts as failure.
        _rigidbody.AddForce(Vector3.up * 300, ForceMode.Impulse); // 시작 버튼을 누르면 하늘로 떠오른다
    }

    private void OnCollisionEnter(Collision collision) // 맵 밖으로 벗어 날 경우를 대비
    {
        if (collision.gameObject.CompareTag("Floor"))
        {
            // Every new Floor contact starts another coroutine, but Destroy on an
            // already-destroyed object does nothing.
            StartCoroutine(failedPark());
        }
    }

    IEnumerator failedPark() // 실패 할 경우 1.5초 뒤 사라짐
    {
        _animator.SetTrigger("isDie");
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);

    }

    /// <summary>
    /// The progression key guards the reward, so the achievement unlocks and the save is written
    /// only once.
    /// </summary>
    public void ParkourAC() // 성공하고 업적
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Parkour Master"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("Parkour Master",1);
            SteamManager.instance.UnlockAchievements("Parkour Master");
            DataManager.instance.DataSaving();
        }
    }
}
