using UnityEngine;

public class NURotator : MonoBehaviour 
{
	public Vector3 SpeedVector;

    private RectTransform rt;

	// Use this for initialization
	void Start () 
	{
        rt = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Euler degrees per second, around the local axes.
        rt.Rotate(SpeedVector * Time.deltaTime);
	}
}
