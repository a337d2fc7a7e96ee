/*
 * Unity component holding only public state fields, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisionDetector : MonoBehaviour
{
    public bool EnergyState;
    public int TotalNodes;
    public int ConnectedNodes;
    public bool IamBattery;
    public string tag;
    public int fila;
    public int columna;
    /// <summary>
    /// Starts with four entries, all false.
    /// </summary>
    public bool[] sidevalues=new bool[4];

}
