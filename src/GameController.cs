/*
 * Holds one flag that says whether a run is in progress.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
    public bool isGameRunning;
}
