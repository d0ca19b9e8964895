using UnityEngine;

public class ADStart : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Resets the viewer's forward heading once, when this object starts.
        GvrViewer.Instance.Recenter();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
