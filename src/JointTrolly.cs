/*
 * When a collider tagged trolly enters this trigger, hides both objects and hands the collider's
 * parent to GamePlay.connectTrolly for towing.
 */
using UnityEngine;

public class JointTrolly : MonoBehaviour
{
    GamePlay player_State;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "trolly")
        {
            // The GamePlay instance is looked up again on each pickup.
            player_State = (GamePlay)FindObjectOfType(typeof(GamePlay));
            Debug.Log(collider.gameObject.name);
            collider.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
            player_State.connectTrolly(collider.gameObject.transform.parent.gameObject);
        }
    }
    public void abcd()
    {

    }
}
