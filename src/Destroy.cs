/*
 * Deactivates its object five seconds after Start, spawns the wasted prefab at the first contact
 * point of each collision, and records whether the last trigger entered was named Target.
 */
using UnityEngine;
using UnityEngine.UI;

public class Destroy : MonoBehaviour {
    public bool isPizzaDeliverd;
    public GameObject WastedPrefab;
    void Start(){
        Invoke("SetActive", 5);
    }

    void SetActive(){
        gameObject.SetActive(false);
    }

    void OnCollisionEnter(Collision col){
        isPizzaDeliverd = false;
        Instantiate(WastedPrefab, col.contacts[0].point, Quaternion.identity);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Target")
        {
            isPizzaDeliverd = true;
        }
        else
        {
            isPizzaDeliverd = false;
        }
    }
}
