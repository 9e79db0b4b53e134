/*
 * Slides a UI panel from hiddenPos up to visiblePos, holds it there for waitTime seconds, then
 * slides it back down. Each call to showOnUse restarts this cycle.
 */
using System.Collections;
using UnityEngine;

public class InventoryPanel : MonoBehaviour
{
    /// <summary>
    /// Progress units per second; a value of 1 gives a one-second slide.
    /// </summary>
    public float riseSpeed = 1f;
    public float waitTime = 2f;
    public float fallSpeed = 1f;
    
    private RectTransform rectTransform;
    public Vector2 visiblePos;
    public Vector2 hiddenPos;
    
    private bool _rising = true;
    private float _progress = 0f;
    
    private void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        rectTransform.anchoredPosition = hiddenPos;
    }

    public void showOnUse()
    {
        // Stopping all coroutines also cancels a fall that is waiting or under way.
        StopAllCoroutines();
        if (!_rising)
        {
            // During a fall, progress is mirrored so the rise starts where the panel is: a fall
            // 30% done (0.3) resumes rising at 0.7, and a finished fall (1) restarts from 0.
            _progress = 1 - _progress;
        }
        _rising = true;
        StartCoroutine(Rise());
    }
    

    IEnumerator Rise()
    {
        while (_progress < 1)
        {
            rectTransform.anchoredPosition = Vector2.Lerp(hiddenPos, visiblePos, _progress);
            _progress += Time.deltaTime * riseSpeed;
            yield return null;
        }
        StartCoroutine(FallAfterDelay());
    }

    IEnumerator FallAfterDelay()
    {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(Fall());
    }

    IEnumerator Fall()
    {
        _rising = false;
        // The fall always starts from the fully visible position.
        _progress = 0;
        
        while (_progress < 1)
        {
            rectTransform.anchoredPosition = Vector2.Lerp(visiblePos, hiddenPos, _progress);
            _progress += Time.deltaTime * fallSpeed;
            yield return null;
        }
    }
    
    
}
