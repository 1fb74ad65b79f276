using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed;
    Transform trans;
    Vector3 rotation;
    // Use this for initialization
    void Start()
    {
        trans = transform;
        rotation = trans.localRotation.eulerAngles;
    }
    // Update is called once per frame
    void Update()
    {
        // Degrees per frame, so the spin rate follows frame rate.
        rotation.z -= speed;
        // Angles are kept locally rather than read back each frame.
        trans.localRotation = Quaternion.Euler(rotation);
    }
}
