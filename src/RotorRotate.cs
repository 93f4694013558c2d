/*
 * Turns its object about the world forward axis every frame, with no check of game state. The
 * static powered flag is shared by every RotorRotate, so setting it speeds up all rotors at once.
 */
using UnityEngine;

//----------------------------------------------------------------------------------------------------------------
public class RotorRotate : MonoBehaviour {
    public float rotorspeed;
    public float rotorspeedpowerfactor;

    public static bool powered = false;

    //----------------------------------------------------------------------------------------------------------------
    void Start() {
    }

    //----------------------------------------------------------------------------------------------------------------
    void Update () {

        float rotorSpeedNow = rotorspeed;
        if (powered)
        {
            // For example, rotorspeed 360 and power factor 2 give 720 degrees per second while
            // powered.
            rotorSpeedNow *= rotorspeedpowerfactor;
        }
        transform.Rotate(Vector3.forward, Time.deltaTime * rotorSpeedNow, Space.World);
    }
}
