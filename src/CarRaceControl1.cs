/*
 * Tracks one car's race progress. It follows a chain of Checkpoint objects starting at "Waypoint
 * 0", counts waypoints and laps only when the car enters the checkpoint it expects next, and turns
 * that count into a distanceTraveled score every frame. CompareTo ranks cars by that score with
 * finished cars first, so sorting a list of these gives race order. WrongWay reports when the next
 * waypoint lies behind the car.
 */
using UnityEngine;
using System;

public class CarRaceControl1 : MonoBehaviour, IComparable<CarRaceControl1>{
    public RaceState state = RaceState.COUNTDOWN;
    public int lapsCompleted;
    public int totalLaps = 2;
    public int currentPosition = 5;
    public Checkpoint currentWaypoint;
    public float distanceTraveled;
    public float raceTime;
	public int waypointsPassed;
    public GameObject[]mycollection;
    public TextMesh playerNamePos;
    void Start()
    {
        currentWaypoint = GameObject.Find("Waypoint 0").GetComponent<Checkpoint>();
        playerNamePos = gameObject.GetComponentInChildren<TextMesh>();
    }

    public bool raceOver;
    void Update () {
        
        // Any position other than 1 is labelled "2nd".
        if (currentPosition == 1)
        {
            playerNamePos.text = "1st";
        }
        else

            playerNamePos.text = "2nd";
        
        

        UpdateDistanceTraveled ();
        if (state == RaceState.RACING) {
            raceTime += Time.deltaTime;
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Bullet") {
			return;
		}
        
        // Only the expected checkpoint counts. Any other trigger, including one without a
        // Checkpoint, is ignored, so a skipped checkpoint stalls progress until the car drives
        // back through it.
        Checkpoint checkpoint = other.GetComponent<Checkpoint>();
        if (checkpoint != currentWaypoint) {
            return;
        }
        waypointsPassed++;
        if (checkpoint.isStartFinish) {
            lapsCompleted++;
        }
        // The race ends on the crossing that brings lapsCompleted up to totalLaps. It also
        // deactivates every object in mycollection.
        if (lapsCompleted == totalLaps) {
            raceOver = true;
            RCC_MobileButtons.gameEnd = true;
            if (RCC_MobileButtons.gameEnd)
            {
                foreach (var item in mycollection)
                {
                    item.SetActive(false);
                }
                
            }
            state = RaceState.FINISHED;


        }
        currentWaypoint = checkpoint.next;
    }
    void UpdateDistanceTraveled() {
        Vector3 diff = transform.position - currentWaypoint.transform.position;

        // Each passed waypoint is worth 1000, less the straight-line distance still left to the
        // next one: 3 passed and 200 units away gives 3000 + 800 = 3800.
        distanceTraveled = 1000 * waypointsPassed + (1000 - diff.magnitude);
    }
    public bool WrongWay
    {
        get
        {
            
            Vector3 diff = currentWaypoint.transform.position - transform.position;
            // transform.forward has unit length, so the dot product is the distance to the
            // waypoint measured along the heading. Below -20 means the waypoint is more than 20
            // units behind the car.
            if (Vector3.Dot(transform.forward, diff) < -20f)
            {
                return true;
            }

            else return false;

        }
    }
    /// <summary>
    /// A negative result ranks this car ahead. Finished cars beat unfinished ones and are ordered
    /// by currentPosition among themselves. Unfinished cars are ordered by larger distanceTraveled.
    /// </summary>
    public int CompareTo(CarRaceControl1 other) {
        if (state == RaceState.FINISHED) {
            if (other.state != RaceState.FINISHED) {
                return -1;
            } else {
                return currentPosition.CompareTo(other.currentPosition);
            }
        }
        if (other.state == RaceState.FINISHED) {
            return 1;
        }
        if (distanceTraveled > other.distanceTraveled) {
            return -1;
        } else if (distanceTraveled < other.distanceTraveled) {
            return 1;
        } else {
            return 0;
        }
    }
}
