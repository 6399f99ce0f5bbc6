/*
 * Drives a spawned traffic car along the road each physics step and reacts when it hits the player
 * or other traffic. FixedUpdate picks the push direction and strength from the selected mode and
 * the car's lane. It parks cars far ahead of the player and removes cars left behind. A hit from
 * the player tilts the car, spawns an effect and flashes Child on and off before the car is
 * destroyed. The isCoroutineStarted flag lets only one such hit start the blinking and the timed
 * destroy.
 */
using System.Collections;
using UnityEngine;

public class MoveTraffic : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;
    private Transform Player;
    public GameObject Child;
    public GameObject BrakeLight;
    public GameObject HeadLight;
    private bool IsDestroy;
    private float range = 10;
    /// <summary>
    /// Set as soon as Blink starts, so later player hits do not restart the blinking or the destroy
    /// timer.
    /// </summary>
    private bool isCoroutineStarted;

    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindWithTag("Player").transform;

        if (MainMenu2.SelectedStage == "MainRoad_NightCity")
        {
            HeadLight.SetActive(true);
            BrakeLight.SetActive(false);
        }
        else
        {
            HeadLight.SetActive(false);
            BrakeLight.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        if (Player == null)
        {
            Player = GameObject.FindWithTag("Player").transform;
        }

        // The brake light shows while forward speed is under 2 either way, which includes a car
        // that is stopped or still kinematic.
        BrakeLight.SetActive(Mathf.Abs(this.rigidbody.velocity.z) < 2);

        if (Player != null)
        {
            // A car more than 200 ahead is held by heavy drag with no push, so it waits; for
            // example, with the player at z=100, a car at z=301 gets drag 10 and no force.
            if (this.transform.position.z > Player.transform.position.z + 200)
            {
                this.rigidbody.drag = 10;
                return;
            }
        }


        // A car that is still kinematic has physics turned on here on its first step inside range,
        // and its brake light is turned back off.
        if (this.rigidbody.isKinematic)
        {
            this.rigidbody.isKinematic = false;
            this.rigidbody.detectCollisions = true;
            this.rigidbody.useGravity = true;
            BrakeLight.SetActive(false);
        }
        this.rigidbody.drag = 0.1f;

        if (MainMenu2.SelectedMode == "OnWay" || MainMenu2.SelectedMode == "TimeAttack")
        {
            // The edge lanes at x of 6 or -6 get a smaller push than the inner lanes, so those
            // cars are slower.
            if (this.transform.position.x == 6 || this.transform.position.x == -6)
            {
                this.rigidbody.AddForce(Vector3.forward * 50);
            }
            else
            {
                this.rigidbody.AddForce(Vector3.forward * 150);
            }
        }
        else if (MainMenu2.SelectedMode == "TwoWay")
        {
            // In TwoWay, cars right of x=1 are pushed forward and the rest are pushed backward,
            // toward the player.
            if (this.transform.position.x > 1)
            {
                if (this.transform.position.x == 6 || this.transform.position.x == -6)
                {
                    this.rigidbody.AddForce(Vector3.forward * 100);
                }
                else
                {
                    this.rigidbody.AddForce(Vector3.forward * 150);
                }
            }
            else
            {
                if (this.transform.position.x == 6 || this.transform.position.x == -6)
                {
                    this.rigidbody.AddForce(-Vector3.forward * 70);
                }
                else
                {
                    this.rigidbody.AddForce(-Vector3.forward * 150);
                }
            }
        }
        else if (MainMenu2.SelectedMode == "WrongWay")
        {
            if (this.transform.position.x == 6 || this.transform.position.x == -6)
            {
                this.rigidbody.AddForce(-Vector3.forward * 75);
            }
            else
            {
                this.rigidbody.AddForce(-Vector3.forward * 150);
            }
        }

        // Keeps the car inside the road edges at x of -6.5 to 6.5.
        this.gameObject.transform.position = new Vector3(
            Mathf.Clamp(this.gameObject.transform.position.x, -6.5f, 6.5f),
            this.gameObject.transform.position.y,
            this.gameObject.transform.position.z);

        if (Player != null)
        {

            // Removes cars more than 30 behind the player; with the player at z=100, any car below
            // z=70 is destroyed.
            if (Player.position.z - 30 > this.transform.position.z)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Traffic")
        {
            // When this car is rear-ended by traffic behind it, the car behind is stopped so it
            // does not push through.
            if (col.gameObject.transform.position.z < this.transform.position.z)
            {
                col.gameObject.rigidbody.velocity = Vector3.zero;
            }
        }

        if (col.transform.tag == "Player")
        {
            rigidbody.constraints = RigidbodyConstraints.None;
            ContactPoint contact = col.contacts[0];
            Vector3 pos = contact.point;

            GameObject collisionFx = (GameObject)Instantiate(Resources.Load("FX/SideCollisionFx", typeof(GameObject)) as GameObject, pos, Quaternion.identity);
            Destroy(collisionFx, 0.5f);

            // The car tilts away from the side of the road where the contact happened.
            if (pos.x > 0)
            {
                iTween.RotateTo(this.gameObject, iTween.Hash("y", Random.Range(10, 30), "time", 0.2f, "easeType", "linear", "looptype", "none", "delay", 0f));
            }
            else
            {
                iTween.RotateTo(this.gameObject, iTween.Hash("y", Random.Range(-10, -30), "time", 0.2f, "easeType", "linear", "looptype", "none", "delay", 0f));
            }

            if (!isCoroutineStarted)
            {
                StartCoroutine(Blink());
                // The destroy comes just after Blink's six 0.1 second waits, which total 0.6
                // seconds.
                Destroy(this.gameObject, 0.61f);
            }
        }
    }

    IEnumerator Blink()
    {
        isCoroutineStarted = true;
        Child.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        Child.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        Child.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        Child.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        Child.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        Child.SetActive(true);
        yield return new WaitForSeconds(0.1f);
    }
}
