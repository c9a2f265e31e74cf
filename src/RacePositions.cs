using UnityEngine;
using System;

/// <summary>
/// Ranks the race's cars every frame, leader first by CarRaceControl1.CompareTo, and writes their
/// currentPosition from 1.
/// </summary>
public class RacePositions : MonoBehaviour {
    public CarRaceControl1[] cars;

    void Update() {
        Array.Sort(cars);
        for (int i = 0; i < cars.Length; i++)
            cars[i].currentPosition = i + 1;
    }
}
