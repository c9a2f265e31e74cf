/*
 * Drives the race HUD for the car this component sits on. Each frame it writes the lap counter and
 * race position from a CarRaceControl1 on the same object, and flashes "Wrong Way!" while that car
 * heads away from its next waypoint. Start stores the controller in one of two fields chosen by
 * multiplayer, and Update reads the matching field. In single-player the position total is a fixed
 * 2; in multiplayer it comes from the PlayerPrefs key "totalPlayer".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarGUI : MonoBehaviour
{
    public Text positionGUI;
    public Text lapGUI;
    public Text messagesGUI;
    Sprite carIcon;
    CarRaceControl1 carRaceControl;
    CarRaceControl1 carRaceControl1;
    public bool multiplayer;
    /// <summary>
    /// Seconds spent facing the wrong way; reset to zero on the first frame the car faces the right
    /// way again.
    /// </summary>
    float wrongWayTimer;
    bool blinktext;
    /// <summary>
    /// Set once the message has been cleared after recovering, so the clearing runs once per
    /// recovery rather than every frame.
    /// </summary>
    bool trigger;

    /// <summary>
    /// Update reads the field that matches multiplayer, so changing multiplayer after Start leaves
    /// Update reading an unassigned field.
    /// </summary>
    private void Start()
    {
        if(!multiplayer)
        carRaceControl1 = GetComponent<CarRaceControl1>();
        else
            carRaceControl = GetComponent<CarRaceControl1>();
    }

    void Update()
    {

        if (!multiplayer)
        {
            // lapsCompleted counts finished laps, so adding one shows the lap being driven: 0
            // completed of 2 displays "1/2 Lap".
            lapGUI.text = ((carRaceControl1.lapsCompleted) + 1) + "/" + carRaceControl1.totalLaps + " Lap";

            positionGUI.text = carRaceControl1.currentPosition.ToString() + "/" + "2" + " pos";
            // The warning is checked only after the first waypoint has been passed and stops once
            // the race is finished.
            if (carRaceControl1.waypointsPassed > 0 && carRaceControl1.state != RaceState.FINISHED)
            {
                if (carRaceControl1.WrongWay)
                {
                    trigger = false;
                    wrongWayTimer += Time.deltaTime;
                }
                // The timer keeps growing while the car stays wrong-way, so a new blink starts
                // each time the previous one ends.
                if (wrongWayTimer > 1f && blinktext == false)
                {
                    StartCoroutine(blinking());
                }
                if (carRaceControl1.WrongWay == false)
                {
                    if (trigger == false)
                    {
                        wrongWayTimer = 0;
                        messagesGUI.text = string.Empty;
                        trigger = true;
                    }
                }

            }
        }
        else
        {
            lapGUI.text = ((carRaceControl.lapsCompleted) + 1) + "/" + carRaceControl.totalLaps + " Lap";

            positionGUI.text = carRaceControl.currentPosition.ToString() + "/" + PlayerPrefs.GetInt("totalPlayer")  + " pos";

            if (carRaceControl.waypointsPassed > 0 && carRaceControl.state != RaceState.FINISHED)
            {
                if (carRaceControl.WrongWay)
                {
                    trigger = false;
                    wrongWayTimer += Time.deltaTime;
                }
                if (wrongWayTimer > 1f && blinktext == false)
                {
                    StartCoroutine(blinking());
                }
                if (carRaceControl.WrongWay == false)
                {
                    if (trigger == false)
                    {
                        wrongWayTimer = 0;
                        messagesGUI.text = string.Empty;
                        trigger = true;
                    }
                }

            }
        }
    }

    /// <summary>
    /// One blink takes one second, half shown and half blank. blinktext stays true for that whole
    /// second so Update cannot start overlapping blinks.
    /// </summary>
    IEnumerator blinking()
    {
        blinktext = true;
        messagesGUI.text = "Wrong Way!";
        yield return new WaitForSeconds(0.5f);
        messagesGUI.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        blinktext = false;
    }
}
