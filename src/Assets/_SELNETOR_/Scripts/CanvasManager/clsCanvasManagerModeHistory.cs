/*
 * Canvas for the adventure mode: at Start it finds its level label and the game manager, and then
 * every frame it eases the combo text toward the profile's adventure score.
 */
using UnityEngine;
using UnityEngine.UI;
using NSGamePlay;

namespace NSCanvasManager
{
    public class clsCanvasManagerModeHistory : clsAbstractCanvasManager
    {
        private GameObject refTextLvl;

        private void Start()
        {
            refTextLvl = transform.Find("textLvl").gameObject;
            refGameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<clsGameManagerModeHistory>();
            mtdSetTextLvl();
        }

        private void Update()
        {
            mtdAnimationScore();
        }

        public void mtdSetTextLvl()
        {
            // The index is zero-based, so index 0 shows LEVEL 1.
            refTextLvl.GetComponent<Text>().text = "LEVEL \n" + (refPlayerProfile._levelIndexModeAventure + 1);
        }

        public override void mtdAddScore(int argScore, bool argAnimation)
        {
            refPlayerProfile._scoreComboModeAventure += argScore;
            if (!argAnimation)
            {
                // Without animation the shown value jumps to argScore itself, and easing carries
                // on from there toward the total.
                scoreComboTextAnimation = argScore;
            }
        }

        protected override void mtdAnimationScore()
        {
            // Moves 10% of the gap per frame: going from 0 toward 50 it shows 5, then 9.5, which
            // rounds to 10.
            scoreComboTextAnimation = Mathf.Lerp(scoreComboTextAnimation, refPlayerProfile._scoreComboModeAventure, 0.1f);
            refTextScore.GetComponent<Text>().text = "COMBO \n" + Mathf.Round(scoreComboTextAnimation);
        }

    }
}
