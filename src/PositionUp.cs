using UnityEngine;

/// <summary>
/// Other code sets the static status to 1 to stop the Animator and move toward target at speed
/// units per second.
/// </summary>
public class PositionUp : MonoBehaviour
{
    public Transform target;
    public float speed;
    public static int status = 0;
    // Use this for initialization
    void Awake () {
		// Reset in Awake because the static value outlives scene loads.
		status = 0;

    }
	
	// Update is called once per frame
	void Update () {

        if (status == 1)
        {
            gameObject.GetComponent<Animator>().enabled = false;
            float step = speed * Time.deltaTime; // calculate distance to move
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        }
        
    }
}
