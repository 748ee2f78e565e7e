using UnityEngine;

/// <summary>
/// Holds only a damage amount; nothing in this class reads or uses it.
/// </summary>
public class AsteroidDamage : MonoBehaviour {
    public int damageValue;
    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }
}
