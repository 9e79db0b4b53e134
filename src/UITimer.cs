/*
 * Counts down from timeSet each time the object is enabled, shows the whole seconds left, and
 * deactivates the object when done.
 */
using TMPro;
using UnityEngine;

public class UITimer : MonoBehaviour
{
   public TMP_Text timeText;
   public float timeSet;
   private float _timerTime;

   void OnEnable()
   {
      _timerTime = timeSet;
   }
   private void LateUpdate()
   {
      // The object hides once less than a second remains. With timeSet 3, the label shows 2, 1,
      // then 0 briefly before closing.
      if (Mathf.Floor(_timerTime) <= 0f)
      {
         gameObject.SetActive(false);
         return;
      }
      _timerTime -= Time.deltaTime;
      timeText.text = Mathf.Floor(_timerTime).ToString();
   }
}
