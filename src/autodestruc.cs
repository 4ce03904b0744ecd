using UnityEngine;
public class autodestruc : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Calls acaba by name after one second to remove this object.
        Invoke("acaba",1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void acaba()
    {

        Destroy(gameObject);

    }
}
