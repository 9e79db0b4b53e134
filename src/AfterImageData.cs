using System;
using UnityEngine;

[Serializable]
public class AfterImageData
{
    /// <summary>
    /// Inspector slider range only; values assigned from code are not clamped.
    /// </summary>
    [Range(0.1f, 2f)]
    [Tooltip("잔상 지속 시간")]
    public float duration = 1;
    public string shaderColorName = "_Color";
    public string shaderAlphaName = "_Alpha";

    /// <summary>
    /// 화면에 생성된 잔상이 들고 있을 자신의 Material 주소
    /// </summary>
    public Material Mat { get; set; }
}
