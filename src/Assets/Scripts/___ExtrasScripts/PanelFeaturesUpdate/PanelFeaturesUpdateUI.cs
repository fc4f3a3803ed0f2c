/*
 * Shows an upgrade panel and pays out the time-trial score as money. Each frame it copies the
 * player's time-trial combo score, the money and four upgrade values from the FeaturesUpdate
 * singleton into text fields. Each time the panel is enabled, it spawns 20 ticket icons at the
 * score text, and they fly to the money icon. After the last ticket, it adds one unit of money for
 * each score point not yet paid and stores the paid count in the player profile. The buy buttons
 * forward to FeaturesUpdate with a callback that only logs the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NSFeaturesUpdates
{
    public class PanelFeaturesUpdateUI : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI textScoreTimeTrial;
        [SerializeField]
        private TextMeshProUGUI textMoney;
        [SerializeField]
        private TextMeshProUGUI textJoinSpeed;
        [SerializeField]
        private TextMeshProUGUI textGainScore;
        [SerializeField]
        private TextMeshProUGUI textGainTime;
        [SerializeField]
        private TextMeshProUGUI textBeginLevel;
        [SerializeField]
        private Image iconTickectMoney;

        /// <summary>
        /// Found by the "playerProfile" tag in Awake. UpdateValues and the payout both read it, so
        /// that tagged object must exist before this panel wakes.
        /// </summary>
        private NSPlayerProfile.clsPlayerProfile refPlayerProfile;

        [SerializeField]
        [SpaceAttribute(10), Header("TicketMoney")]
        private GameObject prefabTicketMoney;
        [SerializeField]
        private Transform transformCanvas;

        [SerializeField]
        private int relationTicketMoneyScore = 1;
        void Awake()
        {
            refPlayerProfile = GameObject.FindGameObjectWithTag("playerProfile").GetComponent<NSPlayerProfile.clsPlayerProfile>();
        }
        void OnEnable()
        {
            // Runs on every enable, so each reopening replays the tickets and resumes the payout;
            // Unity stops both coroutines when the object is deactivated.
            StartCoroutine(CouCreateTicketsMoney());
        }
        void Update()
        {
            UpdateValues();
        }
        void UpdateValues()
        {
            textScoreTimeTrial.text = refPlayerProfile._scoreComboModeTimeTrial.ToString();
            textMoney.text = "$" + NSSingleton.AbstractSingleton<FeaturesUpdate>._instance.__money.ToString();
            textJoinSpeed.text = "+" + NSSingleton.AbstractSingleton<FeaturesUpdate>._instance._joinSpeed.ToString();
            textGainScore.text = "+" + NSSingleton.AbstractSingleton<FeaturesUpdate>._instance._gainScore.ToString();
            textGainTime.text = "+" + NSSingleton.AbstractSingleton<FeaturesUpdate>._instance._gainTime.ToString();
            textBeginLevel.text = "LV. " + NSSingleton.AbstractSingleton<FeaturesUpdate>._instance._beginLevel.ToString();
        }
        //callback
        void UpdateFeatureFinishStatus(bool argBuyed)
        {
            if (argBuyed)
            {
                Debug.Log("UpdateFeatureBuyed");
            }
            else
            {
                Debug.Log("UpdateFeatureNoBuyed");
            }
        }
        public void OnButtonBuyJoinTime()
        {
            NSSingleton.AbstractSingleton<FeaturesUpdate>._instance.UpdateJoinSpeedIndexLevel(UpdateFeatureFinishStatus);
        }
        public void OnButtonBuyGainScore()
        {
            NSSingleton.AbstractSingleton<FeaturesUpdate>._instance.UpdateGainScoreIndexLevel(UpdateFeatureFinishStatus);
        }
        public void OnButtonBuyGainTime()
        {
            NSSingleton.AbstractSingleton<FeaturesUpdate>._instance.UpdateGainTimeIndexLevel(UpdateFeatureFinishStatus);
        }
        public void OnButtonBuyBeginLevel()
        {
            NSSingleton.AbstractSingleton<FeaturesUpdate>._instance.UpdateBeginLevelIndexLevel(UpdateFeatureFinishStatus);
        }
        IEnumerator CouCreateTicketsMoney()
        {
            int tmpTicketsMoneyCreated = 0;
            int tmpTicketsMoneyPendingCreating = 20;
            while (tmpTicketsMoneyCreated < tmpTicketsMoneyPendingCreating)
            {
                GameObject tmpTicketMoneyCreated = Instantiate(prefabTicketMoney, textScoreTimeTrial.transform.position, Quaternion.identity);
                // Keeping the world position leaves the ticket at the score text. The scale is
                // then reset because reparenting under the canvas with the world position kept can
                // change it.
                tmpTicketMoneyCreated.transform.SetParent(transformCanvas, true);
                tmpTicketMoneyCreated.transform.localScale = Vector3.one;
                // Set in the same frame as Instantiate, before the ticket's first Update reads it.
                tmpTicketMoneyCreated.GetComponent<TicketMoney>()._transformMoneyText = iconTickectMoney.transform;
                tmpTicketsMoneyCreated++;
                // Yields after every ticket, including the last, so 20 tickets take about 4
                // seconds before the payout starts.
                yield return new WaitForSeconds(.2f);
            }
            StartCoroutine(SumarMonedas());

        }
        IEnumerator SumarMonedas()
        {
            //sigue desde las monedas ya pagadas del score de esta partida, aunque el panel se vuelva a abrir
            int it = refPlayerProfile._coinsPaidModeTimeTrial + 1;

            // Spreads the whole score over about 5 seconds. A score of 50 gives 0.1 s per coin,
            // and with 10 already paid the remaining 40 coins take about 4 s.
            float tiempoEntresuma = 5f / refPlayerProfile._scoreComboModeTimeTrial;
            Debug.Log("holaaaaaaaaaaaaaaaaaaaaaaa" + tiempoEntresuma);
            // Stops once every score point up to the current score is paid; if all points are
            // already paid, the loop body never runs.
            while (refPlayerProfile._scoreComboModeTimeTrial >= it)
            {

                yield return new WaitForSeconds(tiempoEntresuma);

                NSSingleton.AbstractSingleton<FeaturesUpdate>._instance.__money++;
                refPlayerProfile._coinsPaidModeTimeTrial = it;
                it++;

            }

        }
    }
}
