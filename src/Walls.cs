using UnityEngine;

public class Walls : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }

    /// <summary>
    /// Unity accepts this message without its Collider2D parameter. It only logs.
    /// </summary>
    void OnTriggerEnter2D() {
        Debug.Log("On trigger enter");
    }
}
