/*
 * Moves a pooled traffic car along the z axis on every physics step while build scene index 1 is
 * loaded. The direction comes from MainMenu2.SelectedMode, and in "TwoWay" it also depends on
 * which side of x = 0 the car is on. The speed depends on whether the car sits exactly on x = -5.5
 * or 5.5 and on how far ahead of the player it is, so cars far ahead nearly wait. A car is
 * returned to the "Traffic" pool once the player has passed it by more than 15 units, or when a
 * blocker behind it hits it. Touching the player spawns a short effect and swings the car sideways
 * with iTween.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System;

public class MoveTraffic2 : MonoBehaviour
{
    /// <summary>
    /// Cached player transform; FixedUpdate looks it up again by tag whenever it is null.
    /// </summary>
    Transform Player;

    public GameObject Child;
    public GameObject BrakeLight;
    public GameObject HeadLight;
    bool IsDestroy;

    bool isCoroutineStarted;

    float Speed;
    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindWithTag("Player").transform;
        HeadLight.SetActive(false);
        BrakeLight.SetActive(false);
        // Speed is a per-step distance, not time-scaled; at Unity's default 0.02 s fixed step, 0.1
        // is about 5 units per second.
        this.Speed = 0.1f;

    }

    void FixedUpdate()
    {
        // All movement and despawning happen only in the scene with build index 1; elsewhere the
        // car stays still.
        if (Application.loadedLevel == 1)
        {
            if (Player == null)
            {
                Player = GameObject.FindWithTag("Player").transform;
            }

            // Only cars placed at exactly x = -5.5 or 5.5 take this branch; any other x uses the
            // second speed set below.
            if (transform.position.x == -5.5f || transform.position.x == 5.5f)
            {
                if (Player != null)
                {
                    // Worked example: with the player at z = 100, a car at z = 260 is past 250 and
                    // moves 0.05 per step, while one at z = 240 moves 0.1.
                    if (this.transform.position.z > this.Player.transform.position.z + 150f)
                    {
                        this.Speed = 0.05f;
                    }
                    else
                    {
                        this.Speed = 0.1f;
                    }
                }
                else
                {
                    this.Speed = 0.1f;
                }

                // OnWay and TimeAttack move every car toward +z and WrongWay toward -z; TwoWay
                // sends the x = 5.5 car toward -z and the x = -5.5 car toward +z.
                if (MainMenu2.SelectedMode == "OnWay" || MainMenu2.SelectedMode == "TimeAttack")
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z + this.Speed);
                }
                else if (MainMenu2.SelectedMode == "WrongWay")
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - this.Speed);
                }
                else if (transform.position.x == 5.5f && MainMenu2.SelectedMode == "TwoWay")
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - this.Speed);

                }
                else if (transform.position.x == -5.5f && MainMenu2.SelectedMode == "TwoWay")
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z + this.Speed);
                }
            }
            else
            {
                if (Player != null)
                {
                    // With the player at z = 100, a car beyond z = 300 nearly halts at 0.01 until
                    // the player closes within 200 units.
                    if (this.transform.position.z > this.Player.transform.position.z + 200f)
                    {
                        this.Speed = 0.01f;
                    }
                    else
                    {
                        this.Speed = 0.15f;
                    }
                }
                else
                {
                    this.Speed = 0.15f;
                }

                if (MainMenu2.SelectedMode == "OnWay" || MainMenu2.SelectedMode == "TimeAttack")
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z + this.Speed);
                }
                else if (MainMenu2.SelectedMode == "WrongWay")
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - this.Speed);
                }
                else if (transform.position.x <= 0f && MainMenu2.SelectedMode == "TwoWay")
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z + this.Speed);

                }
                else if (transform.position.x > 0f && MainMenu2.SelectedMode == "TwoWay")
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - this.Speed);
                }
            }
            if (Player != null)
            {
                // Worked example: with the player at z = 50, the car is despawned once its z drops
                // below 35.
                if (Player.position.z - 15 > this.transform.position.z)
                {
                    PathologicalGames.PoolManager.Pools["Traffic"].Despawn(this.gameObject.transform);
                }
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Any exception raised while handling the contact is caught and ignored, so that collision
        // has no further effect.
        try
        {
            // A blocker with a smaller z than this car removes this car, not the blocker.
            if (col.transform.tag == "Blocker")
            {
                if (col.gameObject.transform.position.z < this.transform.position.z)
                {
                    PathologicalGames.PoolManager.Pools["Traffic"].Despawn(this.gameObject.transform);
                }
            }
            else if (col.transform.tag == "Traffic")
            {
                // Only the car with the smaller z is removed; if the other car runs this handler
                // too, it sees this car ahead and does nothing.
                if (col.gameObject.transform.position.z < this.transform.position.z && !isCoroutineStarted)
                {
                    PathologicalGames.PoolManager.Pools["Traffic"].Despawn(col.gameObject.transform);
                }
            }
            else if (col.transform.tag == "Player")
            {
                // The first contact point gives both the effect position and the side that decides
                // the turn direction.
                ContactPoint contact = col.contacts[0];
                var pos = contact.point;

                // The effect prefab is loaded from Resources each time and destroyed after half a
                // second.
                GameObject collisionFx = (GameObject)Instantiate(Resources.Load("FX/SideCollisionFx", typeof(GameObject)) as GameObject, pos, Quaternion.identity);
                Destroy(collisionFx, 0.5f);

                // A hit at positive x turns the car to a random yaw in the 10 to 30 range over 0.2
                // s; otherwise it turns to the mirrored negative range.
                if (pos.x > 0)
                {
                    iTween.RotateTo(this.gameObject, iTween.Hash("y", UnityEngine.Random.Range(10, 30), "time", 0.2f, "easeType", "linear", "looptype", "none", "delay", 0f));
                }
                else
                {
                    iTween.RotateTo(this.gameObject, iTween.Hash("y", UnityEngine.Random.Range(-10, -30), "time", 0.2f, "easeType", "linear", "looptype", "none", "delay", 0f));
                }
            }
        }
        catch (Exception) { }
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
        isCoroutineStarted = false;
        PathologicalGames.PoolManager.Pools["Traffic"].Despawn(this.gameObject.transform);
    }

}
