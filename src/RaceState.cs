/*
 * Names the phases of a race, from pre-start to finished, plus a Default value.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public enum RaceState
{
    PRE_START,
    COUNTDOWN,
    RACING,
    FINISHED,
    /// <summary>
    /// default(RaceState) is PRE_START (value 0), not Default, which has value 4.
    /// </summary>
    Default
}
