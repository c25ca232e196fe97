/*
 * Regenerates fatigue by RegenRate per full ten minutes since a stored regen timestamp and shows
 * the countdown to the next point. OnFatigueChanged enables or disables the countdown and its
 * display depending on whether fatigue is at maximum. A regen time of 0 at Start fills fatigue to
 * max.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fatigue : MonoBehaviour {

    long DeltaTimeTicks;
    public GameObject Displayer;
    public Text Display;

    bool isRegenEnable;

    int RegenRate = 1;

    void Start()
    {
        System.TimeSpan regenTime = new System.TimeSpan(0,10,0);
        DeltaTimeTicks = regenTime.Ticks;

        DataManager.Instance.SetFatigueChangeHandler(OnFatigueChanged);
       

        if (DataManager.Instance.GetFatigueRegenTime() == 0)
        {
            DataManager.Instance.SetFatigue(DataManager.Instance.GetMaxFatigue());
            return;
        }

        System.DateTime currentTime = ServerInfo.GetNow();

        RegenProcess(currentTime.Ticks);
    }

    void Update()
    {
        if (isRegenEnable == false)
            return;

	    if( DataManager.Instance.GetFatigueRegenTime() + DeltaTimeTicks > ServerInfo.GetNow().Ticks )
        {
            System.DateTime remain = new System.DateTime((DataManager.Instance.GetFatigueRegenTime() + DeltaTimeTicks) - ServerInfo.GetNow().Ticks);
            
            // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds.
            int remainSec =(int)( remain.Ticks / 10000000 );

            Display.text = SceneManager.Instance().GetTimeString(remainSec);
        }else{

            RegenProcess(ServerInfo.GetNow().Ticks );
        }
	}

    void RegenProcess(long currentTick)
    {
        long deltaTick = (currentTick - DataManager.Instance.GetFatigueRegenTime());
        // Only whole intervals count: 25 minutes elapsed gives 2, adds 2 fatigue and advances the
        // timestamp by 20 minutes, carrying the remaining 5 minutes toward the next point.
        long calcTick = deltaTick / DeltaTimeTicks;

        long processedTick = calcTick * DeltaTimeTicks + DataManager.Instance.GetFatigueRegenTime();

        int generatedFatigue = (int)( calcTick * RegenRate );
        
        DataManager.Instance.SetFatigue(DataManager.Instance.GetCurrentFatigue() + generatedFatigue);

        DataManager.Instance.SetFatigueRegenTime(processedTick);
    }

    private void OnFatigueChanged( bool isMax)
    {
        if( isMax)
        {
            isRegenEnable = false;
            Displayer.SetActive(false);
        }
        else
        {
            isRegenEnable = true;
            Displayer.SetActive(true);
        }
    }
}
