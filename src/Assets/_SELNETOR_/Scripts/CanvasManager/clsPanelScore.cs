/*
 * Result panel for the time trial, with three sub-panels: current best, new record and plain
 * score. Each score setter first hides all three, then shows the ones that fit and writes rounded
 * values into their text children.
 */
using UnityEngine;
using UnityEngine.UI;
using NSGamePlay;
using NSReward;
using NSUtilities;

namespace NSCanvasManager
{
    public class clsPanelScore : clsAbstractFindObject
    {
        [SerializeField] clsGameManagerModeTimeTrial refGameManagerModeTimeTrial;

        [SerializeField] GameObject panelActualHighScore;
        [SerializeField] GameObject panelScore;
        [SerializeField] GameObject panelHighScore;

        public void OnButtonRestartGame()
        {
            // Restarts the time trial first, then hides this panel.
            refGameManagerModeTimeTrial.mtdStartTimeTrial();

            gameObject.SetActive(false);
        }

        public void SetNewHighScore(float argScore)
        {
            
            Debug.Log("neuvo score");
            ActivateAllPanelsScore(false);

            panelHighScore.SetActive(true);
           
            // The record text sits in the second child of this panel's first child.
            panelHighScore.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "HIGH SCORE\n" + Mathf.Round(argScore).ToString();

            // The best-score text is updated as well, although that panel stays hidden here.
            panelActualHighScore.transform.GetChild(0).GetComponent<Text>().text = "HIGH SCORE\n" + Mathf.Round(argScore).ToString();
        }

        public void SetScore(float argScore, float argHighScore)
        {
            ActivateAllPanelsScore(false);
            panelActualHighScore.SetActive(true);
            panelActualHighScore.transform.GetChild(0).GetComponent<Text>().text = "HIGH SCORE\n" + Mathf.Round(argHighScore).ToString();
            panelScore.SetActive(true);
            panelScore.transform.GetChild(0).GetComponent<Text>().text = "SCORE\n" + Mathf.Round(argScore).ToString();

            // After the score is shown, the object tagged Reward is asked to run
            // VerificarSiActivaElPanelRecompensa.
            GameObject.FindGameObjectWithTag("Reward").GetComponent<clsReward>().VerificarSiActivaElPanelRecompensa();
        }

        public void ActivateAllPanelsScore(bool argActivate)
        {
            panelActualHighScore.SetActive(argActivate);
            panelHighScore.SetActive(argActivate);
            panelScore.SetActive(argActivate);
        }
    }
}
