/*
 * When an object tagged "criminal" enters, hides it, makes Bus non-kinematic again and hides the
 * bus's child 8, reversing the freeze that ScendoryObj applies.
 */
using UnityEngine;

public class PassengerDestroy : MonoBehaviour
{

    public GameObject DestinationStand;
    public GameObject Bus;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "criminal")
        {
            other.gameObject.SetActive(false);
            Bus.GetComponent<Rigidbody>().isKinematic = false;
            Bus.transform.GetChild(8).gameObject.SetActive(false);
        }
    }
}
