/*
 * Holds a penguin weapon's stats and its timed behaviour. Range objects destroy themselves 1.5
 * seconds after being enabled, or on entering a Floor or Wall trigger. Melee weapons play their
 * sound and open the BoxCollider hitbox for 0.3 seconds, starting 0.1 seconds after Use.
 */
using System.Collections;
using UnityEngine;

public class PenguinWeapon : MonoBehaviour
{
  public enum Type { Melee, Range, Hand };

  public Type type;
  public int damage;
  public float attackSpeed;
  
  public int maxAmmo;
  public int curAmmo;
  
  public BoxCollider meleeArea;
  public Transform bulletPos;
  public GameObject bullet;
  public Transform bulletCasePos;
  public GameObject bulletCase;
  private AudioSource _audio;

  private void Start()
  {
    _audio = GetComponent<AudioSource>();
    
  }

  private void OnEnable()
  {
    if (type.Equals(Type.Range))
    {
      StartCoroutine(UnspawnInSeconds());
    }
    
  }

  /// <summary>
  /// Stops the pending timeout so a disabled bullet is not destroyed while inactive, and closes a
  /// melee hitbox that a stopped swing left open.
  /// </summary>
  private void OnDisable()
  {
    StopAllCoroutines();
    if (type.Equals(Type.Melee)) meleeArea.enabled = false;
  }

  IEnumerator UnspawnInSeconds()
  {
    yield return new WaitForSeconds(1.5f);
    Destroy(gameObject);
  }

  private void OnTriggerEnter(Collider other)
  {
    
    if (type.Equals(Type.Range))
    {
      if (other.gameObject.CompareTag("Floor") || other.gameObject.CompareTag("Wall"))
      {
        Destroy(gameObject);
      }
    }
  }

  public void Use()
  {
    // Range and Hand types do nothing here.
    if(type.Equals(Type.Melee))
    {
      // Stopping by name first restarts a swing already in progress, so a quick second Use does
      // not leave two coroutines toggling the hitbox.
      StopCoroutine("Swing");
      StartCoroutine("Swing");
    }
  }

  IEnumerator Swing()
  {
    yield return new WaitForSeconds(0.1f);
    _audio.Play();
    meleeArea.enabled = true;
    yield return new WaitForSeconds(0.3f);
    meleeArea.enabled = false;
  }
}
