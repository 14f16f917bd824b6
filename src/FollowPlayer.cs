using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Camera sits 10 units back on z so the 2D scene stays in view.
        transform.position = player.transform.position + new Vector3(0,0,-10);
    }
}
