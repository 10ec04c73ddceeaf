using System;
using UnityEngine;
/// <summary>
/// LevelInfo is to keep the end point positions
/// </summary>
[Serializable]
public class LevelInfo
{
    /// <summary>
    /// GameManager reads this at level number minus one and activates it as the finish.
    /// </summary>
    [SerializeField]
    public Transform finalPosition; //For End Point TransForm
}
