using UnityEngine;

public class PointBihaviour : MonoBehaviour
{
    static int prevPoint = 0;
    RuneShower shower;
    public int number;
    // Start is called before the first frame update
    void Start()
    {
        shower = GetComponentInParent<RuneShower>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Points only forward events; RuneShower checks the order.
    /// </summary>
    public void OnEnter()
    {
        shower.EnterPoint(number);
    }

    public void OnUp()
    {
        shower.OnUp();
    }

    public void OnDown()
    {
        shower.OnDrag();
    }
}
