/*
 * Starts an Everyplay recording as a kill count nears a threshold and stops it after the count
 * passes it. A recording starts only after Everyplay reports it is ready and supported. Readiness
 * is heard through a static event that is subscribed in Start and removed in OnDestroy, so the
 * event keeps no hold on a destroyed object.
 */
using UnityEngine;

public class EveryPlayManager : MonoBehaviour {

    private bool isReadyForRecording;

    // Use this for initialization
    void Start () {
        Everyplay.ReadyForRecording += OnReadyForRecording;
    }

    void OnDestroy () {
        Everyplay.ReadyForRecording -= OnReadyForRecording;
    }

    private void SetUpRecording()
    {
        // Caps each recording at one minute, set once Everyplay is ready.
        Everyplay.SetMaxRecordingMinutesLength(1);
    }

    public void OnReadyForRecording(bool enabled)
    {
        if (enabled && Everyplay.IsSupported())
        {
            isReadyForRecording = true;
            SetUpRecording();
        }
    }

    private void startRecording()
    {
        if (isReadyForRecording)
        {
            // A recording already running is stopped first, so each start begins a fresh clip.
            if (Everyplay.IsRecording())
            {
                Everyplay.StopRecording();
            }
            Everyplay.StartRecording();
        }
    }

    /// <summary>
    /// Example: totalKillsRequiredToEnablePunch 10 starts recording at exactly 7 kills and stops at
    /// exactly 13. Only an exact match acts, so a count that jumps over 7 or 13 does nothing.
    /// </summary>
    public void enableAndDisableRecording(int numberOfKills, int totalKillsRequiredToEnablePunch) {
        int NUMBER_TO_MOD = 3;
        int KILLS_TO_START_RECORDING = totalKillsRequiredToEnablePunch - NUMBER_TO_MOD;
        int KILLS_TO_STOP_RECORDING = totalKillsRequiredToEnablePunch + NUMBER_TO_MOD;
        if (numberOfKills == KILLS_TO_START_RECORDING)
        {
            startRecording();
        }
        // Stop Recording
        else if (numberOfKills == KILLS_TO_STOP_RECORDING)
        {
            
            Everyplay.StopRecording();
        }
    }
}
