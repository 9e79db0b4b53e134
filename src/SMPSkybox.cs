/*
 * Swaps the scene skybox for skyboxMat while this component is enabled, and puts the previous
 * skybox back on disable if one was recorded.
 */
using UnityEngine;

public class SMPSkybox : MonoBehaviour
{
   public Material skyboxMat;
   private Material _originMat;
   private void OnEnable()
   {
      this._originMat = RenderSettings.skybox;
      RenderSettings.skybox = skyboxMat;
   }

   private void OnDisable()
   {
      if (this._originMat != null)
      {
         RenderSettings.skybox = this._originMat;
      }
   }
}
