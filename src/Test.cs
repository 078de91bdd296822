/*
 * On each left mouse press, logs the float field formatted with no decimals next to its rounded
 * integer.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public float value = 0;

	void Start ()
    {
	
	}
	
	void Update ()
    {
	    if (Input.GetMouseButtonDown(0))
        {
            Debug.Log(value.ToString("0") + "  " + Mathf.RoundToInt(value));
        }
	}
}
