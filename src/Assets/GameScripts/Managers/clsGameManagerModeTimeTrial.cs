/*
 * Runs the time-trial mode. Start resets the profile's time-trial counters, finds the canvas and
 * node selector by tag, and calls mtdStartTimeTrial, which resets the round and starts a per-frame
 * timer coroutine. That coroutine loads the level, adds to the total play time and, while
 * discountTime is above zero, drains the clock and redraws the circular time bar. Each scoring
 * join adds seconds through the clamped _lvlTimeActual property. A level counts as cleared when a
 * check 0.25 s later finds one nodeColor object left. At zero time the loss is reported, input
 * stops and an ad is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NSCanvasManager;
using NSGoogleAds;
using NSSingleton;
using NSFeaturesUpdates;
using UnityEngine.UI;

namespace NSGamePlay
{
    public class clsGameManagerModeTimeTrial : clsAbstractGameManager
    {
        //variables pertinentes al feature de tiempo extra o nuevo nodo gratis
        private float lvlTimeActual = 30;

        //variable que maneja el tiempo total de juego
        private float tiempoTotalDeJuego;

        [SerializeField]
        public GameObject prefabTextSeconds;
        [SerializeField]
        public GameObject textTimeActual;
        [SerializeField]
        public GameObject textScoreActual;
        [SerializeField]
        public GameObject buttonReturnLastPlay;
        [SerializeField]
        public GameObject buttonRestartGame;


        //referencias a scripts
        [SerializeField]
        private AdsFrequencyController refAdsFrequencyController;
        [SerializeField]
        private clsScheduler scheduler;
        [SerializeField]
        private Animator refAnimatorButtonReturnLastPlay;
        [SerializeField]
        private Image imageTimeBar;
        [SerializeField]
        private Image imageSeguirReloj;

        /*
        Esta variable indica que es un descuento en tiempo sobre el contador de los 30 segundos 
        generales ocacionados por hacer juntas seguidas en un tiempo inferior a 2 segundos, su valor es 1 o 0
        */
        private ushort discountTime;

        /// <summary>
        /// No range check here; any value above zero lets the timer loop drain the clock.
        /// </summary>
        public ushort _discountTime
        {
            get
            {
                return discountTime;
            }
            set
            {
                discountTime = value;
            }
        }


        void Start()
        {
            mtdInitAbstract();

            refPlayerProfile._levelIndexModeTimeTrial = 0;
            refPlayerProfile._scoreComboModeTimeTrial = 0;

            // The lookups must come before mtdStartTimeTrial, which uses refCanvasManager directly
            // and refNodeSelector through the timer coroutine.
            refCanvasManager = this.mtdFindTagComponent<clsCanvasManagerModeTimeTrial>("canvas");
            refNodeSelector = this.mtdFindTagComponent<clsNodeSelector>("nodeSelector");

            refCanvasManager.mtdEnableButtonReloadLastPlay();

            mtdStartTimeTrial();
        }

        public void mtdStartTimeTrial()
        {
            refLevelsManager.CheckTutorialLevel();

            // Stops any earlier timer or pending level check on this component, so a restart never
            // leaves two loops draining the clock.
            StopAllCoroutines();

            refPlayerProfile._levelIndexModeTimeTrial = 0;
            refPlayerProfile._levelIndexModeAventure = 0;

            refPlayerProfile._scoreComboModeTimeTrial = 0;
            refPlayerProfile._coinsPaidModeTimeTrial = 0;

            StartCoroutine(CouTimeLvlActualCalculate());

            refCanvasManager.mtdButtonReturnLastPlayActive(true);
            refCanvasManager.mtdButtonHomeActive(true);

            refCanvasManager.mtdResetScore();

            // Written straight to the field, so the 0..30 clamp is skipped. The clock starts at 31
            // and the bar ratio stays above 1 until time drains below 30.
            lvlTimeActual = 31;

            countReloadLastPlay = 0;

            buttonRestartGame.SetActive(true);
            buttonReturnLastPlay.SetActive(true);
            textScoreActual.SetActive(true);

            // Zero keeps the countdown paused until _discountTime is raised.
            discountTime = 0;
            
        }

        #region IEnumerators

        IEnumerator CouTimeLvlActualCalculate()
        {
            // The level to load is the time-trial index offset by the begin-level upgrade. For
            // example, index 0 with _beginLevelReal 5 loads level 5.
            refLevelsManager.mtdLoadLevelIndex(refPlayerProfile._levelIndexModeTimeTrial + FeaturesUpdate._instance._beginLevelReal);

            // Waits one frame after loading, so node selection is only enabled on the next frame.
            yield return null;
            refNodeSelector.mtdSetEnable(true);


            while (true)
            {
                tiempoTotalDeJuego += Time.deltaTime;

                // The clock, its text and the bar change only while discountTime is above zero.
                // The loss check below still runs every frame.
                if (discountTime > 0)
                {
                    lvlTimeActual -= Time.deltaTime; //decremento del tiempo total de la partida

                    ((clsCanvasManagerModeTimeTrial)refCanvasManager).mtdSetTextTime(lvlTimeActual);

                    SetTimeBarValues();
                }
                

                if (lvlTimeActual <= 0)
                {
                    // The loss handler runs once and the loop exits, which ends this coroutine.
                    mtdPlayerLostForTime();
                    break;
                }

                yield return null;
            }

            // Runs after mtdPlayerLostForTime and overwrites the 30 it set, so the clock text
            // reads 0.
            lvlTimeActual = 0;

            ((clsCanvasManagerModeTimeTrial)refCanvasManager).mtdSetTextTime(lvlTimeActual);
        }

        /// <summary>
        /// Maps the remaining time onto the circular bar. The fill is time/30. The marker is placed
        /// on a circle of radius 800 at the end of the fill, measured from the top (+90 degrees),
        /// then clamped to a 535-unit square. Example: 15 s gives fill 0.5 and an angle of 270
        /// degrees, so the marker goes to (0, -800) and is clamped to (0, -535).
        /// </summary>
        private void SetTimeBarValues()
        {
            float tempFillAmount = lvlTimeActual / 30f;

            imageTimeBar.fillAmount = tempFillAmount;

            float tempZRotation = 360f * imageTimeBar.fillAmount;

            float xPosition = Mathf.Cos((tempZRotation + 90) * Mathf.Deg2Rad);
            float yPosition = Mathf.Sin((tempZRotation + 90) * Mathf.Deg2Rad);

            imageSeguirReloj.GetComponent<RectTransform>().anchoredPosition = new Vector2(xPosition, yPosition) * 800;

            imageSeguirReloj.GetComponent<RectTransform>().anchoredPosition = new Vector2(Mathf.Clamp(imageSeguirReloj.GetComponent<RectTransform>().anchoredPosition[0],-535f,535f),
                                                                                         Mathf.Clamp(imageSeguirReloj.GetComponent<RectTransform>().anchoredPosition[1],-535f,535f));
           

            Color tempColor;

            // Three color bands: fill up to 0.25 (7.5 s or less), up to 0.5 (15 s or less), and
            // above 0.5.
            if (tempFillAmount <= 0.25f)
            {
                ColorUtility.TryParseHtmlString("#D62D2D", out tempColor);
                imageTimeBar.color = tempColor;
            }
            else if (tempFillAmount <= 0.50f)
            {
                ColorUtility.TryParseHtmlString("#FDAA5E", out tempColor);
                imageTimeBar.color = tempColor;
            }
            else
            {
                ColorUtility.TryParseHtmlString("#B2D7B0", out tempColor);
                imageTimeBar.color = tempColor;
            }

            
        }

        /// <summary>
        /// Loss sequence. It sends the level reached (e.g. "Level5" for index 0 with begin level 5)
        /// and the total play time to the scheduler. It then shows the high-score panel, blocks
        /// node selection, hides the return and home buttons, adds one to the "tutorialShowed"
        /// PlayerPrefs counter and calls for a full-screen ad.
        /// </summary>
        void mtdPlayerLostForTime()
        {
            Debug.Log("lo envie");
            scheduler.MtdSetDatosGameOver("NivelMaximo", "Level" + (refPlayerProfile._levelIndexModeTimeTrial + FeaturesUpdate._instance._beginLevelReal));
            scheduler.MtdSetDatosGameOver("TiempoTotalDePartida", tiempoTotalDeJuego);
            scheduler.EnviarDatosGameOver();

            ((clsCanvasManagerModeTimeTrial)refCanvasManager).mtdPanelHighScoreActive(true);
            refNodeSelector.mtdSetEnable(false);

            refCanvasManager.mtdButtonReturnLastPlayActive(false);
            refCanvasManager.mtdButtonHomeActive(false);

            lvlTimeActual = 30;

            PlayerPrefs.SetInt("tutorialShowed", PlayerPrefs.GetInt("tutorialShowed") + 1);

            refAdsFrequencyController.ShowAdFullScreen();
        }
        #endregion

        //cada union suma tiempo al reloj
        public override void mtdAddScore(int argScore)
        {
            base.mtdAddScore(argScore);

            // Goes through the property, so the bonus is capped at 30. For example, 29.5 s plus
            // 0.75 plus a 0.25 gain-time upgrade makes 30.5, which is stored as 30.
            _lvlTimeActual += 0.75f + FeaturesUpdate._instance._gainTimeReal;
        }

        #region Next Level
        /// <summary>
        /// Advances the time-trial level index; level loading and the loss report both add
        /// _beginLevelReal to it.
        /// </summary>
        protected override void eventOnNextLvl()
        {
            refPlayerProfile._levelIndexModeTimeTrial++;
        }

        /// <summary>
        /// After 0.25 s, exactly one remaining nodeColor-tagged object counts as a cleared level;
        /// any other count does nothing.
        /// </summary>
        protected override IEnumerator CouCheckNextLvl()
        {
            yield return new WaitForSeconds(0.25f);

            GameObject[] tempNodeColorCount = GameObject.FindGameObjectsWithTag("nodeColor");

            if (tempNodeColorCount.Length == 1)
            {
                #region Variables reset

                // Pauses the countdown again for the new level.
                discountTime = 0;
                #endregion

                print("canShowNextLvl");

                delegateExeOnLvlNext();
                refLevelsManager.mtdNextLvlModeTimeTrial();

                refCanvasManager.mtdSetTextCountReturnLastPlay();

                // countReloadLastPlay grows by one per cleared level and is capped at 10. The text
                // refresh above runs before this increment.
                countReloadLastPlay++;
                // Restarts the "Rebote" state from normalized time 0 on layer -1, so the return
                // button replays it on every clear.
                refAnimatorButtonReturnLastPlay.Play("Rebote", -1, 0);

                if (countReloadLastPlay > 10)
                {
                    countReloadLastPlay = 10;
                }
            }
        }
        #endregion

        public float _lvlTimeActual
        {
            get
            {
                return lvlTimeActual;
            }
            set
            {
                // Only this setter clamps; the getter returns the raw field, which reads 31 right
                // after mtdStartTimeTrial.
                lvlTimeActual = Mathf.Clamp(value, 0, 30);
            }
        }
    }
}
