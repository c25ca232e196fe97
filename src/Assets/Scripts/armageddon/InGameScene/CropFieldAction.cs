/*
 * Shows one of three growth-stage objects for a crop field from a count of elapsed seconds, with
 * stage thresholds set at one, two and three quarters of CropTimeSec in Start. TestInit replays
 * the stages by calling SetNowTime once a second, and TestOut ends that replay.
 */
using UnityEngine;

public class CropFieldAction : MonoBehaviour {

    public BuildingPivot _pivot;

    public GameObject Step1;
    public GameObject Step2;
    public GameObject Step3;

    public int CropTimeSec; // seconds

    [HideInInspector]
    public int SecStep1;
    [HideInInspector]
    public int SecStep2;
    [HideInInspector]
    public int SecStep3;

    private bool isTest;
    private int nTestSec;

	// Use this for initialization
	void Start () {
        InitStepSec();
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void TestOut() {
        isTest = false;
        nTestSec = 0;
    }

    public void TestInit() {
        isTest = true;
        nTestSec = 0;
        Invoke("TestCrop", 1.0f);
        InitStepSec();
    }

    private void TestCrop() {
        // Runs seconds 0 through CropTimeSec - 1 and then stops rescheduling; a cleared isTest
        // also makes the next pending call do nothing.
        if (isTest && nTestSec < CropTimeSec) {
            SetNowTime(nTestSec++);
            Invoke("TestCrop", 1.0f);
        }
    }

    /// <summary>
    /// Integer division: CropTimeSec 100 gives 25, 50 and 75. Any value below 4 gives all zeros, so
    /// every non-negative second shows Step3.
    /// </summary>
    private void InitStepSec() {
        this.SecStep1 = (this.CropTimeSec / 4);
        this.SecStep2 = (this.CropTimeSec / 4) + SecStep1;
        this.SecStep3 = (this.CropTimeSec / 4) + SecStep2;
    }

    public void SetNowTime(int sec) {
        if (sec >= 0 && sec < SecStep1) {
            Step1.SetActive(false);
            Step2.SetActive(false);
            Step3.SetActive(false);
        }
        else if (sec >= SecStep1 && sec < SecStep2) {
            Step1.SetActive(true);
            Step2.SetActive(false);
            Step3.SetActive(false);
        }
        else if (sec >= SecStep2 && sec < SecStep3) {
            Step1.SetActive(false);
            Step2.SetActive(true);
            Step3.SetActive(false);
        }
        else {
            Step1.SetActive(false);
            Step2.SetActive(false);
            Step3.SetActive(true);
        }
    }
}
