/*
 * Canvas for the time-trial mode: every frame it eases the combo text toward the profile's
 * time-trial score and refreshes the return-last-play count and whether that button can be
 * pressed. It formats the clock as minutes and seconds. When the high-score panel opens, it picks
 * either the new-record view or the plain score view.
 */
using UnityEngine;
using UnityEngine.UI;
using NSGamePlay;
using NSAnalyticsManager;

namespace NSCanvasManager
{
    public class clsCanvasManagerModeTimeTrial : clsAbstractCanvasManager
    {
        [SerializeField] GameObject refPanelScore;
        [SerializeField] GameObject refTextTime;

        private void Start()
        {
            mtdPanelHighScoreActive(false);
        }

        private void Update()
        {
            mtdAnimationScore();

            // Both run every frame, so the button follows the count and any JoinLine-tagged object
            // appearing or going away.
            mtdSetTextCountReturnLastPlay();
            ButtonReturnLastPlayIsInteractuable();
        }

        public void mtdSetTextTime(float argTimeActual)
        {
            float tempRemainderSeconds;
            tempRemainderSeconds = Mathf.Floor(argTimeActual % 60);
            // Seconds are zero-padded: 125.7 gives 2 minutes and 5 seconds, shown as 2:05.
            refTextTime.GetComponent<Text>().text = "TIME \n" + Mathf.Floor(argTimeActual / 60) + ":" + (tempRemainderSeconds < 10 ? "0" + tempRemainderSeconds : tempRemainderSeconds.ToString());
        }

        public void mtdPanelHighScoreActive(bool argActive)
        {   
            refPanelScore.SetActive(argActive);

            if(argActive)
            {
                // A score equal to the stored maximum is treated as a new record; any other value
                // is shown as score against best.
                if(refPlayerProfile._scoreComboModeTimeTrial == refPlayerProfile._scoreComboModeTimeTrialMax)
                {
                    refPanelScore.GetComponent<clsPanelScore>().SetNewHighScore(refPlayerProfile._scoreComboModeTimeTrial);
                }
                else
                {
                    refPanelScore.GetComponent<clsPanelScore>().SetScore(refPlayerProfile._scoreComboModeTimeTrial, refPlayerProfile._scoreComboModeTimeTrialMax);
                }
            }
        }

        public override void mtdAddScore(int argScore, bool argAnimation)
        {
            refPlayerProfile._scoreComboModeTimeTrial += argScore;
            if (!argAnimation)
            {
                scoreComboTextAnimation = argScore;
            }
        }

        protected override void mtdAnimationScore()
        {
            scoreComboTextAnimation = Mathf.Lerp(scoreComboTextAnimation, refPlayerProfile._scoreComboModeTimeTrial, 0.1f);
            refTextScore.GetComponent<Text>().text = "COMBO \n" + Mathf.Round(scoreComboTextAnimation);
        }

        
    }
}
