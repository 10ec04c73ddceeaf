/*
 * Applies a texture and normal-map pair to the tyre renderer of the selected vehicle. Both the
 * button index and vehicleNumber start at 1, so button 1 uses element 0.
 */
using UnityEngine;

/* Used in Menu for Upgrading Vehicles */
public class VehicleUpGradeController : MonoBehaviour
{
    public Texture[] carTextures;
    public Texture[] carNormals;


    public MeshRenderer[] tyres;

    public void OnButtonClick(int index)
    {
        tyres[VehicleSelection.vehicleNumber - 1].material.SetTexture("_MainTex",carTextures[index-1]);
         tyres[VehicleSelection.vehicleNumber - 1].material.SetTexture("_BumpMap", carNormals[index - 1]);
    }
}
