/*
 * Holds six-slot per-level arrays and, on wake, copies shadowDistance, a byte limited to 0–255,
 * into the global quality settings.
 */
using UnityEngine;

public class modification : MonoBehaviour
{
    public bool[] isHandBur=new bool[6];
    public byte positionCount;
    public Vector3[] levelPosition=new Vector3[6];
    public float[] levelRotation=new float[6];
    public GameObject[] minSucDot=new GameObject[6];
    public GameObject[] maxSucDot=new GameObject[6];

    public byte shadowDistance;
    void Awake(){
        QualitySettings.shadowDistance=shadowDistance;
    }
}
